// Stand-in for the MobileCore plugin (UnityAndroid): an interstitial that prints when shown and answers its listener.
using System.Linq;
using UnityEngine;

namespace UnityAndroid
{
    public interface MobilecoreCallbackListener
    {
        void OnConfirmation(string responseString);
    }

    public static class ResponseTypeAndroid
    {
        public const string INTERSTITIAL_BACK = "INTERSTITIAL_BACK";
        public const string INTERSTITIAL_NO_CONNECTION = "INTERSTITIAL_NO_CONNECTION";
        public const string INTERSTITIAL_QUIT = "INTERSTITIAL_QUIT";
        public const string INTERSTITIAL_NOT_READY = "INTERSTITIAL_NOT_READY";
        public const string INTERSTITIAL_ALREADY_SHOWING = "INTERSTITIAL_ALREADY_SHOWING";
        public const string INTERSTITIAL_SHOW_ERROR = "INTERSTITIAL_SHOW_ERROR";
    }

    public class MobilecoreAndroid
    {
        readonly string listenerName;
        bool showing;

        public MobilecoreAndroid(string devHash, int logLevel, GameObject listener, string[] units)
        {
            listenerName = listener.name;
        }

        public void ShowInterstitial()
        {
            Debug.Log("MobileCore: interstitial shown");
            showing = true;
        }

        /// <summary>True, closing it, when an interstitial is showing.</summary>
        public bool OnBackPressed()
        {
            if (!showing)
                return false;
            showing = false;
            Debug.Log("MobileCore: interstitial closed");
            return true;
        }

        /// <summary>
        /// What the device's SDK does when the interstitial ends: closes it and, like UnitySendMessage,
        /// sends OnConfirmation to the active object named as the listener was (a later scene's copy).
        /// </summary>
        public void Respond(string response)
        {
            showing = false;
            Debug.Log("MobileCore: " + response);
            GameObject listener = Engine.SceneObjects.FirstOrDefault(g => g.name == listenerName && g.activeInHierarchy);
            if (listener != null)
                listener.SendMessage("OnConfirmation", response);
        }
    }
}
