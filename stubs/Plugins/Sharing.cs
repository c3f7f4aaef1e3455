// Stand-in for the Facebook, Twitter and RateUs sharing plugins: they print what they would post or open.
using System;
using UnityEngine;

public static class Facebook
{
    public static event Action onPostedEvent;
    static string appId;

    public static void Init(string id)
    {
        appId = id;
    }

    public static void PostMessage(string text)
    {
        Debug.Log("Facebook: posted \"" + text + "\" (app " + appId + ")");
        if (onPostedEvent != null)
            onPostedEvent();
    }
}

public class Twitter
{
    public static event Action onPostedEvent;

    public void PostMessage(string text, bool flag)
    {
        Debug.Log("Twitter: posted \"" + text + "\"");
        if (onPostedEvent != null)
            onPostedEvent();
    }
}

public static class RateUs
{
    public static event Action onPostedEvent;
    static string link;

    public static void Init(string pageLink)
    {
        link = pageLink;
    }

    /// <summary>Opens the store page; only a rating asked with a reward reports back.</summary>
    public static void Rate(bool reward)
    {
        Debug.Log("RateUs: opened " + link);
        if (reward && onPostedEvent != null)
            onPostedEvent();
    }
}
