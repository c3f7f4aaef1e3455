/*
 * Keeps one AdManager that sets up the AdColony video SDK when it is constructed and sends video
 * and reward-video requests to it. The constructor registers the finish and reward callbacks,
 * configures the SDK and stores the default zone id. Each play method first checks that an ad is
 * available and quietly does nothing if not. A successful reward result adds the granted amount to
 * the "FullMoney" value stored through AntiCheat.
 */
using UnityEngine;

public class AdManager  {
	
	public string ZoneID;
	
	private static readonly string AD_MOB_KEY_INTERSTITIAL_ANDROID = string.Empty;
	private static readonly string AD_MOB_KEY_INTERSTITIAL_IOS = string.Empty;
	private static readonly string AD_MOB_KEY_INTERSTITIAL_WP = string.Empty;
	
	private static readonly string AD_MOB_KEY_BANNER_ANDROID = string.Empty;	
	private static readonly string AD_MOB_KEY_BANNER_IOS = string.Empty;	
	private static readonly string AD_MOB_KEY_BANNER_WP = string.Empty;	
	

	
	
	private static readonly string MOBILECORE_KEY_INTERSTITIAL_ANDROID = "YOUR_MOBILECORE_DEV_HASH";
	
	
	
	


	 static AdManager instance;
	

		public AdManager()
		{
			 instance = this;
			
			
			// The handlers are assigned before Configure, so they are already in place for any
			// callback that follows configuration.
			AdColony.OnVideoFinished = OnVideoFinished;
			AdColony.OnV4VCResult = OnV4VCResult;
			
			
		    // Call configure before interacting with the rest of the AdColony API.
        	AdColony.Configure(
				// version number of client app.
				"version:1.0,store:google", 
				// app id
				"YOUR_ADCOLONY_APP_ID",
				// List of all the video zone ids that you have created for your app.
				new string[] {"YOUR_ADCOLONY_ZONE_ID"}
			);

			
			// The parameterless PlayAVideo plays this zone, which matches the single zone id given
			// to Configure above.
			ZoneID = "YOUR_ADCOLONY_ZONE_ID";

		}
		
		
		/// <summary>
		/// The constructor writes itself into instance, so the object built on the first call is
		/// the one returned by every later call.
		/// </summary>
		public static AdManager GetInstance()
		{
			if (instance == null)
				return new AdManager ();
			
			return instance;
			
		}
		

	
	public void ShowInterstitial ()
	{	

			LoadInt();
	}
	
	public void LoadInt ()
	{
	}
	
	
	public void CreateBanner ()
	{
		
		string BannerAppId;
		
		if (Application.platform == RuntimePlatform.Android) {
			BannerAppId = AD_MOB_KEY_BANNER_ANDROID;
		} else {
			BannerAppId = AD_MOB_KEY_BANNER_IOS;
		}
		
	}
	
	
	public void HideBanner ()
	{
	}
	
	void OnVideoFinished(bool ad_was_shown) {
		
	}
	
	
	/// <summary>
	/// When no video is available for the zone, the call ends without a retry or any callback.
	/// </summary>
	public void PlayAVideo(string zoneID)
	{
		if (AdColony.IsVideoAvailable(zoneID)) {
		AdColony.ShowVideoAd(zoneID);
		}
	}
	
	public void PlayAVideo()
	{
		if (AdColony.IsVideoAvailable(ZoneID)) {
		AdColony.ShowVideoAd(ZoneID);
		}
	}
	
	/// <summary>
	/// prePopup chooses OfferV4VC over ShowV4VC, and postPopup is passed to whichever one runs.
	/// Nothing happens when the zone has no reward video ready.
	/// </summary>
	public void PlayV4VCAd(string zoneID, bool prePopup = false, bool postPopup = false)
	{
		if (AdColony.IsV4VCAvailable(zoneID)) {
			if(prePopup){
				AdColony.OfferV4VC(postPopup, zoneID);
            } else {
				AdColony.ShowV4VC(postPopup, zoneID);
            }
		}
		
		
		
		
	}
	
	
	 /// <summary>
	 /// This reads, adds and writes back: a stored 120 plus an amount of 30 saves 150. A failed
	 /// result leaves the balance unchanged, and name is not used.
	 /// </summary>
	 void OnV4VCResult(bool success, string name, int amount) {
        if (success) {
			
			int currentFullMoney = AntiCheat.GetInt("FullMoney", 0);
			currentFullMoney+=amount;
			AntiCheat.SetInt("FullMoney", currentFullMoney);
			
        }
    }

	
	
	
}
