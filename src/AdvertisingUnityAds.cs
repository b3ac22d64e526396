using UnityEngine;
using System.Collections.Generic;

namespace Plugin {
	/// <summary>
	/// Instancia de la publicidad UnityAds.
	/// </summary>
	[RequireComponent (typeof (Advertising))]
	public class AdvertisingUnityAds : SingletonDontDestroy<AdvertisingUnityAds>, IAdvertising, IAdvertisingInterstitial, IAdvertisingVideo
	{
		[HeaderAttribute("Configuration Advertising UnityAds:")]
		public bool actived;
		public bool disabledAutomaticFetchInterstitial;
		public bool disabledAutomaticFetchVideo;

		[SpaceAttribute(10)]
		[HeaderAttribute("Configuration Advertising Enabled:")]
		public bool enabledInterstitial;
		public bool enabledVideo;

		[SpaceAttribute(10)]
		[HeaderAttribute("Configuration Test Device:")]
		public bool testMode;

		private int id 						= Advertising.UNITYADS;
		public string UnityAdsGameId		= "xxxxxxxx";
		public string UnityAdsZone			= "NameZone";
		public string UnityAdsVideoZone		= "NameZone";
		public string UnityAdsRewardedVideoZone = "NameZone";
		
		private bool m_initializer;
		private AdvertisingEvent m_eventAdvertising;
		private AdvertisingEvent m_eventInterestitial;
		private AdvertisingEvent m_eventVideo;

		/// <summary>
		/// Gets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public int Id {
			get {
				return id;
			}
		}

		/// <summary>
		/// Gets the key.
		/// </summary>
		/// <value>The key.</value>
		public string Key {
			get {
				return "Unity";
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Plugin.AdvertisingUnityAds"/> is actived.
		/// </summary>
		/// <value><c>true</c> if actived; otherwise, <c>false</c>.</value>
		public bool Actived {
			get {
				return actived;
			}
			set {
				actived = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Plugin.AdvertisingUnityAds"/> disabled automatic fetch interstitial.
		/// </summary>
		/// <value><c>true</c> if disabled automatic fetch interstitial; otherwise, <c>false</c>.</value>
		public bool DisabledAutomaticFetchInterstitial {
			get {
				return disabledAutomaticFetchInterstitial;
			}
			set {
				disabledAutomaticFetchInterstitial = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Plugin.AdvertisingUnityAds"/> disabled automatic fetch video.
		/// </summary>
		/// <value><c>true</c> if disabled automatic fetch video; otherwise, <c>false</c>.</value>
		public bool DisabledAutomaticFetchVideo {
			get {
				return disabledAutomaticFetchVideo;
			}
			set {
				disabledAutomaticFetchVideo = value;
			}
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Plugin.AdvertisingUnityAds"/> enabled interstitial.
		/// </summary>
		/// <value><c>true</c> if enabled interstitial; otherwise, <c>false</c>.</value>
		public bool EnabledInterstitial {
			get {
				return enabledInterstitial;
			}
			set {
				enabledInterstitial = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Plugin.AdvertisingUnityAds"/> enabled video.
		/// </summary>
		/// <value><c>true</c> if enabled video; otherwise, <c>false</c>.</value>
		public bool EnabledVideo {
			get {
				return enabledVideo;
			}
			set {
				enabledVideo = value;
			}
		}

		/// <summary>
		/// Initializate the specified e and config.
		/// </summary>
		/// <param name="e">Event.</param>
		/// <param name="config">Config.</param>
		public void Initializate (AdvertisingEvent e, Dictionary<string, object> config)
		{
			Debug.Log ("AdvertisingUnityAds::Initializate(config)");
			if (config != null) {
				UnityAdsGameId = config.ContainsKey("AppID") ? config["AppID"].ToString() : UnityAdsGameId;
			}
			this.Initializate (e);
		}
		
		/// <summary>
		/// Initializate the specified e.
		/// </summary>
		/// <param name="e">Event.</param>
		public void Initializate(AdvertisingEvent e)
		{
			m_eventAdvertising = e;
			if (actived) {
				Debug.Log ("AdvertisingUnityAds::Initializate()");
				if (UnityEngine.Advertisements.Advertisement.isSupported) {
					// Precaching is turned on before Initialize so ads load ahead of Show.
					UnityEngine.Advertisements.Advertisement.allowPrecache = true;
					// testMode is passed at init, so changing it later has no effect until the
					// next Initialize.
					UnityEngine.Advertisements.Advertisement.Initialize (UnityAdsGameId, testMode);
					m_initializer = true;
				} else {
					Debug.Log ("AdvertisingUnityAds::Initializate() > Platform not supported");
				}
			}
		}

		/// <summary>
		/// Determines whether this instance is initializer.
		/// </summary>
		/// <returns><c>true</c> if this instance is initializer; otherwise, <c>false</c>.</returns>
		public bool isInitializer()
		{
			return m_initializer;
		}

		/// <summary>
		/// Shows the interstitial.
		/// </summary>
		/// <param name="e">Event.</param>
		public bool ShowInterstitial(AdvertisingEvent e = null)
		{
			if (e != null) m_eventInterestitial = e;
			if (this.isAvailableInterstitial()){
				// pause = true pauses the game while the interstitial plays.
				UnityEngine.Advertisements.Advertisement.Show (UnityAdsZone, new UnityEngine.Advertisements.ShowOptions () { pause = true, resultCallback = (UnityEngine.Advertisements.ShowResult result) => {
						// The listener is read when the ad finishes, so a later ShowInterstitial
						// call with a new listener takes over this result.
						if (m_eventInterestitial != null && m_eventInterestitial.CallbackResult != null) {
							switch (result) {
								case UnityEngine.Advertisements.ShowResult.Failed:
									m_eventInterestitial.CallbackResult (new EventResult (EventTypes.Failed, this));
									break;
								case UnityEngine.Advertisements.ShowResult.Finished:
									m_eventInterestitial.CallbackResult (new EventResult (EventTypes.Finished, this));
									break;
								case UnityEngine.Advertisements.ShowResult.Skipped:
									m_eventInterestitial.CallbackResult (new EventResult (EventTypes.Skipped, this));
									break;
							}
						}
					}
					});
				return true;
			}
			if (m_eventInterestitial != null && m_eventInterestitial.CallbackResult != null) {
				m_eventInterestitial.CallbackResult(new EventResult(EventTypes.Failed, this));
			}
			return false;
		}
		
		/// <summary>
		/// Fetchs the interstitial.
		/// </summary>
		/// <param name="e">Event.</param>
		public void FetchInterstitial(AdvertisingEvent e = null)
		{
			if (e != null) m_eventInterestitial = e;
			// When not ready, no FetchFailed is sent; the listener hears nothing.
			if (m_initializer && m_eventInterestitial != null && m_eventInterestitial.CallbackResult != null && isAvailableInterstitial()) {
				m_eventInterestitial.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
			}
		}
		
		/// <summary>
		/// Are the available interstitial.
		/// </summary>
		/// <returns><c>true</c>, if available interstitial was ared, <c>false</c> otherwise.</returns>
		public bool isAvailableInterstitial()
		{
			// All three conditions must hold; isReady checks the interstitial zone.
			return m_initializer && UnityEngine.Advertisements.Advertisement.isInitialized && UnityEngine.Advertisements.Advertisement.isReady (UnityAdsZone);
		}
		

		/// <summary>
		/// Shows the video.
		/// </summary>
		/// <param name="e">Event.</param>
		public bool ShowVideo(AdvertisingEvent e = null)
		{
			if (e != null) m_eventVideo = e;
			if (this.isAvailableVideo()) {
				// The rewarded zone is shown with pause = false, so the game keeps running under
				// the video.
				UnityEngine.Advertisements.Advertisement.Show (UnityAdsRewardedVideoZone, new UnityEngine.Advertisements.ShowOptions () { pause = false, resultCallback = (UnityEngine.Advertisements.ShowResult result) => {
						if (m_eventVideo != null && m_eventVideo.CallbackResult != null) {
							switch (result) {
							case UnityEngine.Advertisements.ShowResult.Failed:
								m_eventVideo.CallbackResult (new EventResult (EventTypes.Failed, this));
								break;
							case UnityEngine.Advertisements.ShowResult.Finished:
								m_eventVideo.CallbackResult (new EventResult (EventTypes.Finished, this));
								break;
							case UnityEngine.Advertisements.ShowResult.Skipped:
								m_eventVideo.CallbackResult (new EventResult (EventTypes.Skipped, this));
								break;
							}
						}
					}
					});
				return true;
			}
			if (m_eventVideo != null && m_eventVideo.CallbackResult != null) {
				m_eventVideo.CallbackResult(new EventResult(EventTypes.Failed, this));
			}
			return false;
		}
		
		/// <summary>
		/// Fetchs the video.
		/// </summary>
		/// <param name="e">Event.</param>
		public void FetchVideo(AdvertisingEvent e = null)
		{
			if (e != null) m_eventVideo = e;
			// Unlike FetchInterstitial, there is no m_initializer check here, but isAvailableVideo
			// already includes it.
			if (m_eventVideo != null && m_eventVideo.CallbackResult != null && isAvailableVideo()) {
				m_eventVideo.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
			}
		}
		
		/// <summary>
		/// Are the available video.
		/// </summary>
		/// <returns><c>true</c>, if available video was ared, <c>false</c> otherwise.</returns>
		public bool isAvailableVideo()
		{
			// Readiness is checked on the rewarded zone that ShowVideo plays.
			return m_initializer && UnityEngine.Advertisements.Advertisement.isInitialized && UnityEngine.Advertisements.Advertisement.isReady (UnityAdsRewardedVideoZone);
		}
	}
}
