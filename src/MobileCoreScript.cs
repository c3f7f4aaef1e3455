/*
 * On Android, creates one shared MobileCore interstitial client in Awake and keeps it in a static
 * field so later instances reuse it. Start shows the interstitial, and Update passes Escape
 * presses to the client. Every Escape press, and each of the six interstitial responses handled
 * here, ends in ButtonsHandlerScript.CloseMobileCore. On other platforms no client is created and
 * Start shows nothing.
 */
using UnityEngine;

using UnityAndroid;

public class MobileCoreScript : MonoBehaviour, UnityAndroid.MobilecoreCallbackListener {
	
	public static UnityAndroid.MobilecoreAndroid mMobilecoreAndroid;
	private static readonly string MOBILECORE_KEY_INTERSTITIAL_ANDROID = "YOUR_MOBILECORE_DEV_HASH";
	
	void Awake() {
		
		if (Application.platform == RuntimePlatform.Android) {
			// Only the first Android instance constructs the client; later ones keep the existing
			// static one.
			if(mMobilecoreAndroid == null) {
				mMobilecoreAndroid = new UnityAndroid.MobilecoreAndroid( MOBILECORE_KEY_INTERSTITIAL_ANDROID , 1, this.gameObject, new string[] { "ALL_UNITS" });
			}
		}
	}
	
	
	// Use this for initialization
	void Start () {
		if (Application.platform == RuntimePlatform.Android) {
			// This depends on Awake having already created the client on Android.
			mMobilecoreAndroid.ShowInterstitial();
		}
	}
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			if (Application.platform == RuntimePlatform.Android) {
				// Both branches close the same way, but OnBackPressed still runs so the client
				// receives the back press.
				if(mMobilecoreAndroid.OnBackPressed ()) {
					GameObject.FindGameObjectWithTag("ButtonsHandler").GetComponent<ButtonsHandlerScript>().CloseMobileCore();
				} else {
					GameObject.FindGameObjectWithTag("ButtonsHandler").GetComponent<ButtonsHandlerScript>().CloseMobileCore();	
				}
			} else {
				GameObject.FindGameObjectWithTag("ButtonsHandler").GetComponent<ButtonsHandlerScript>().CloseMobileCore();
			}
		}
	}
	/// <summary>
	/// A response string that matches none of these cases falls through with no action.
	/// </summary>
	public void OnConfirmation(string responseString) {
		//Parse the response
		switch(responseString){
		case ResponseTypeAndroid.INTERSTITIAL_BACK:
			GameObject.FindGameObjectWithTag("ButtonsHandler").GetComponent<ButtonsHandlerScript>().CloseMobileCore();
			break;
		case ResponseTypeAndroid.INTERSTITIAL_NO_CONNECTION:
			GameObject.FindGameObjectWithTag("ButtonsHandler").GetComponent<ButtonsHandlerScript>().CloseMobileCore();
			break;	
		case ResponseTypeAndroid.INTERSTITIAL_QUIT:
			GameObject.FindGameObjectWithTag("ButtonsHandler").GetComponent<ButtonsHandlerScript>().CloseMobileCore();
			break;
		case ResponseTypeAndroid.INTERSTITIAL_NOT_READY:
			GameObject.FindGameObjectWithTag("ButtonsHandler").GetComponent<ButtonsHandlerScript>().CloseMobileCore();
			break;	
		case ResponseTypeAndroid.INTERSTITIAL_ALREADY_SHOWING:
			GameObject.FindGameObjectWithTag("ButtonsHandler").GetComponent<ButtonsHandlerScript>().CloseMobileCore();
			break;
		case ResponseTypeAndroid.INTERSTITIAL_SHOW_ERROR:
			GameObject.FindGameObjectWithTag("ButtonsHandler").GetComponent<ButtonsHandlerScript>().CloseMobileCore();
			break;
		}
	}
}
