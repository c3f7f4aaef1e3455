// Stand-in for the AdColony plugin: configured zones always have a video; showing one prints it and reports back.
using System.Collections.Generic;
using UnityEngine;

public static class AdColony
{
    public delegate void VideoFinishedDelegate(bool ad_was_shown);
    public delegate void V4VCResultDelegate(bool success, string name, int amount);

    public static VideoFinishedDelegate OnVideoFinished;
    public static V4VCResultDelegate OnV4VCResult;

    /// <summary>The reward a shown reward video gives.</summary>
    const int RewardAmount = 10;

    const string RewardName = "coins";
    static readonly List<string> zones = new List<string>();

    /// <summary>
    /// Here appId and version are ignored, and each configured zone always has a video; in
    /// AdColony, availability waits on a loaded ad.
    /// </summary>
    public static void Configure(string version, string appId, params string[] zoneIds)
    {
        foreach (string zone in zoneIds)
            if (!zones.Contains(zone))
                zones.Add(zone);
    }

    public static bool IsVideoAvailable(string zoneId)
    {
        return zones.Contains(zoneId);
    }

    public static bool IsV4VCAvailable(string zoneId)
    {
        return zones.Contains(zoneId);
    }

    public static bool ShowVideoAd(string zoneId)
    {
        if (!zones.Contains(zoneId))
            return false;
        Debug.Log("AdColony: video ad (zone " + zoneId + ")");
        if (OnVideoFinished != null)
            OnVideoFinished(true);
        return true;
    }

    /// <summary>Asks first; the stand-in's user always accepts and watches.</summary>
    public static bool OfferV4VC(bool postPopup, string zoneId)
    {
        if (!zones.Contains(zoneId))
            return false;
        Debug.Log("AdColony: offer: watch a video to earn " + RewardAmount + " " + RewardName + "?");
        return ShowV4VC(postPopup, zoneId);
    }

    public static bool ShowV4VC(bool postPopup, string zoneId)
    {
        if (!zones.Contains(zoneId))
            return false;
        Debug.Log("AdColony: reward video (zone " + zoneId + ")");
        if (postPopup)
            Debug.Log("AdColony: you earned " + RewardAmount + " " + RewardName);
        // Here the results arrive before this returns; AdColony sends them after the video ends.
        if (OnV4VCResult != null)
            OnV4VCResult(true, RewardName, RewardAmount);
        if (OnVideoFinished != null)
            OnVideoFinished(true);
        return true;
    }
}
