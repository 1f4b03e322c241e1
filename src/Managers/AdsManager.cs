/*
 * Wraps the Appodeal SDK as a scene singleton. Awake sets up banner, interstitial and rewarded
 * video with keyAndroid and registers this object for banner callbacks, so a banner is shown as
 * soon as one loads. Each show method checks that an ad is loaded and otherwise does nothing.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

namespace Game.Managers
{
	public class AdsManager : MonoBehaviour, IBannerAdListener
	{
		#region Properties
		/// <summary>
		/// Lazily found with FindObjectOfType on first access; it stays null if no AdsManager is in
		/// the scene.
		/// </summary>
		public static AdsManager Instance
		{
			get
			{
				if(_instance == null)
				{
					_instance = FindObjectOfType(typeof(AdsManager)) as AdsManager;
				}
				return _instance;
			}
		}
		#endregion

		#region Fields
		public string keyAndroid;

		private static AdsManager _instance;
		#endregion

		#region System methods
		private void Awake()
		{
            // The location permission check is turned off before initialize is called.
            Appodeal.disableLocationPermissionCheck();
            Appodeal.initialize(keyAndroid, Appodeal.BANNER | Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);
			Appodeal.setBannerCallbacks(this);
		}
		#endregion

		#region Public methods

        public void ShowInterstitial()
        {
			if(Appodeal.isLoaded(Appodeal.INTERSTITIAL)){
            	Appodeal.show(Appodeal.INTERSTITIAL);
			}
        }

        /// <summary>
        /// Lets callers find out whether a rewarded video is ready, since ShowRewardedVideo does
        /// nothing when none is loaded.
        /// </summary>
        public bool IsRewardedVideoLoaded()
        {
            return Appodeal.isLoaded(Appodeal.REWARDED_VIDEO);
        }

        public void ShowRewardedVideo() {
			if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO)){
				Appodeal.show(Appodeal.REWARDED_VIDEO);
			}
        }

		#endregion


        #region Callback methods

        void IBannerAdListener.onBannerLoaded()
        {
            // The only banner callback with behaviour; the other three are empty.
            Appodeal.show(Appodeal.BANNER);
        }

        void IBannerAdListener.onBannerFailedToLoad()
        {
        }

        void IBannerAdListener.onBannerShown()
        {
        }

        void IBannerAdListener.onBannerClicked()
        {
        }
        #endregion
    }
}
