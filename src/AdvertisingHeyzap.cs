/*
 * Adapts the Heyzap SDK's interstitial and incentivized video ads to IAdvertising,
 * IAdvertisingInterstitial and IAdvertisingVideo. Initializate can take the app id from config; it
 * then starts the SDK, installs two display listeners and fetches each enabled format. The
 * listeners translate SDK state strings such as "show", "hide" and "available" into EventResult
 * values for the stored event holders. The listeners, holders, finished flags and last-show time
 * are static, so the delegates reach the component only through Instance. Interstitials are shown
 * at most once every two minutes, counted from the last "show" state.
 */
using UnityEngine;
using System;
using Heyzap;

namespace Plugin{
	
	[RequireComponent(typeof(Advertising))]
    public class AdvertisingHeyzap : SingletonDontDestroy<AdvertisingHeyzap>, IAdvertising, IAdvertisingInterstitial, IAdvertisingVideo
    {
		[Header("Configuration Advertising HeyZap:")]
		[Header(" * La activación del Test Mode se realiza desde la web.")]
		public bool actived = false;
		public bool disabledAutomaticFetchInterstitial = false;
		public bool disabledAutomaticFetchVideo = false;
		
		[Header("Configuration Advertising Enabled:")]
		[Space(10)]
		public bool enabledInterstitial = false;
		public bool enabledVideo = false;
		
		/// <summary>
		/// Static copies exist because the listener delegates can only read static state.
		/// Initializate overwrites them from the inspector fields, so a value set through the
		/// properties before Initializate is replaced.
		/// </summary>
		private static bool s_disabledAutomaticFetchInterstitial=false;
		private static bool s_disabledAutomaticFetchVideo=false;
		private bool m_initializer=false;
        /// <summary>
        /// Starts two minutes in the past, so the first interstitial passes the cooldown check in
        /// ShowInterstitial immediately.
        /// </summary>
        private static DateTime m_time=DateTime.Now.AddMinutes(-2);
        /// <summary>
        /// Set by a click (and, for video, by a completed result) and cleared on "hide"; they
        /// decide whether Skipped is reported before Closed.
        /// </summary>
        private static bool m_finishedInterstitial=false;
        private static bool m_finishedVideo=false;
		
		/// <summary>
		/// Receives FetchSuccess only from the interstitial listener's "available" state.
		/// </summary>
		private static AdvertisingEvent m_eventAdvertising=null;
		private static AdvertisingEvent m_eventInterstitial=null;
		private static AdvertisingEvent m_eventVideo=null;

		private int id = Advertising.HEYZAP;
		public string HeyZapId="xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx";
		
		public int Id
		{
        	get{return id;}
      	}
      	public string Key
      	{
        	get{return "Heyzap";}
      	}
		public bool Actived
		{
        	get{return actived;}
			set{actived = value;}
      	}
		public bool DisabledAutomaticFetchInterstitial
		{
        	get{return s_disabledAutomaticFetchInterstitial;}
			set{s_disabledAutomaticFetchInterstitial = value;}
      	}
		public bool DisabledAutomaticFetchVideo
		{
        	get{return s_disabledAutomaticFetchVideo;}
			set{s_disabledAutomaticFetchVideo = value;}
      	}
		
		public bool EnabledInterstitial
		{
        	get{return enabledInterstitial;}
			set{enabledInterstitial = value;}
      	}
		public bool EnabledVideo
		{
        	get{return enabledVideo;}
			set{enabledVideo = value;}
      	}
		
		
        /// <summary>
        /// The "AppID" key overrides HeyZapId before the SDK is started with it; a missing key or
        /// null config keeps the current id.
        /// </summary>
        public void Initializate(AdvertisingEvent e, System.Collections.Generic.Dictionary<string, object> config)
        {
	       	Debug.Log("AdvertisingHeyzap::Initializate(config)");
	       	
	       	if (config != null) {					
			    HeyZapId = config.ContainsKey("AppID") ? config["AppID"].ToString() : HeyZapId;
			}
			
	       	this.Initializate(e);	       		
        }
		
		public void Initializate(AdvertisingEvent e)
        {
        	m_eventAdvertising = e;
	       	if (this.actived)
	       	{
		       	Debug.Log("AdvertisingHeyzap::Initializate()");		       	
		       	// Copies the inspector settings into the static fields the listeners read.
		       	s_disabledAutomaticFetchInterstitial=disabledAutomaticFetchInterstitial;
		       	s_disabledAutomaticFetchVideo=disabledAutomaticFetchVideo;
		       	HeyzapAds.Start (HeyZapId, 9);
				// Listeners are installed before any fetch, so the first "available" or
				// "fetch_failed" state reaches them.
				HZInterstitialAd.SetDisplayListener(listenerInterstitial);
				HZIncentivizedAd.SetDisplayListener(listenerIncentivized);
				m_initializer=true;
				
				// Automatic fetching needs both conditions: auto-fetch not disabled and the format
				// enabled.
				if(!s_disabledAutomaticFetchInterstitial && enabledInterstitial) this.FetchInterstitial();		
				if(!s_disabledAutomaticFetchVideo && enabledVideo) this.FetchVideo();
	       	}
        } 
		
		public bool isInitializer()
        {
			return m_initializer;
        }
		
		/// <summary>
		/// Example: after a "show" at 10:00, a call at 10:01 gives TotalMinutes 1, so Failed is
		/// reported and false returned; a call at 10:02 shows the ad. True is returned as soon as
		/// Show is called, before any SDK state arrives.
		/// </summary>
		public bool ShowInterstitial(AdvertisingEvent e=null)
		{
			if(e!=null) m_eventInterstitial = e;
			
            if (this.isAvailableInterstitial())
            {
            	TimeSpan subtract = DateTime.Now.Subtract(m_time);
            	if(subtract.TotalMinutes >= 2){
	              	HZInterstitialAd.Show();
	              	return true;
	            } else if (m_eventInterstitial!=null && m_eventInterstitial.CallbackResult!=null) m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Failed, this));    	
            }
            else if (m_eventInterstitial!=null && m_eventInterstitial.CallbackResult!=null) m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Failed, this));
            return false;
		}
		
		/// <summary>
		/// Fetches whenever no interstitial is available, including before initialization, since
		/// availability is false then. FetchSuccess is reported directly only when an ad is already
		/// available.
		/// </summary>
		public void FetchInterstitial(AdvertisingEvent e=null)
		{
			if(e!=null) m_eventInterstitial = e;
			
			if (!this.isAvailableInterstitial())
            {				
              	HZInterstitialAd.Fetch();
            }
            else if(m_initializer && m_eventInterstitial!=null && m_eventInterstitial.CallbackResult!=null) m_eventInterstitial.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
		}
		
		public bool isAvailableInterstitial()
		{
            return (m_initializer && HZInterstitialAd.IsAvailable());
		}
		
		
		/// <summary>
		/// Video has no cooldown; only availability is checked.
		/// </summary>
		public bool ShowVideo(AdvertisingEvent e)
		{
			if(e!=null) m_eventVideo = e;
			
			if (this.isAvailableVideo())
            {
              	HZIncentivizedAd.Show();
              	return true;
            }
            else if (m_eventVideo!=null && m_eventVideo.CallbackResult!=null) m_eventVideo.CallbackResult(new EventResult(EventTypes.Failed, this));
            return false;
		}
		
		public void FetchVideo(AdvertisingEvent e=null)
		{
			if(e!=null) m_eventVideo = e;
			
			if (!this.isAvailableVideo())
            {				
              	HZIncentivizedAd.Fetch();
            }
            else if(m_initializer && m_eventVideo!=null && m_eventVideo.CallbackResult!=null) m_eventVideo.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
		}
		
		public bool isAvailableVideo()
		{
            return (m_initializer && HZIncentivizedAd.IsAvailable());
		}
		
		
		/// <summary>
		/// An instance field initializer cannot use this, so the delegate works through the static
		/// fields and Instance.
		/// </summary>
		private Heyzap.HZInterstitialAd.AdDisplayListener listenerInterstitial = delegate(string adState, string adTag) {
			if (adState.Equals("show")){ 
              	// Records the display time used by the two-minute check in ShowInterstitial.
              	m_time=DateTime.Now;
              	if (m_eventInterstitial!=null && m_eventInterstitial.CallbackResult!=null) m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Opened, Instance));
            }
            if (adState.Equals("hide"))
            {
				// Refetches after every close unless automatic fetching is disabled;
				// enabledInterstitial is not consulted here.
				if(!s_disabledAutomaticFetchInterstitial) HZInterstitialAd.Fetch();
				
              	if (m_eventInterstitial!=null && m_eventInterstitial.CallbackResult!=null)
              	{
              		// Without a prior click, Skipped is sent before Closed.
              		if(!m_finishedInterstitial) m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Skipped, Instance));
					m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Closed, Instance));
				}
              	m_finishedInterstitial = false;
            }
			if (adState.Equals("click") && m_eventInterstitial!=null && m_eventInterstitial.CallbackResult!=null){
              	m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Finished, Instance));
              	m_finishedInterstitial=true;
			}            
            if (adState.Equals("failed") && m_eventInterstitial!=null && m_eventInterstitial.CallbackResult!=null) m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Failed, Instance));            
            // Availability goes to both the initialization listener and the interstitial listener.
            if (adState.Equals("available")){
              	if (m_eventAdvertising!=null && m_eventAdvertising.CallbackResult!=null) m_eventAdvertising.CallbackResult(new EventResult(EventTypes.FetchSuccess, Instance));
				if (m_eventInterstitial!=null && m_eventInterstitial.CallbackResult!=null) m_eventInterstitial.CallbackResult(new EventResult(EventTypes.FetchSuccess, Instance));            	
            }            
            if (adState.Equals("fetch_failed") && m_eventInterstitial!=null && m_eventInterstitial.CallbackResult!=null) m_eventInterstitial.CallbackResult(new EventResult(EventTypes.FetchFailed, Instance));
		};
		
		/// <summary>
		/// Same state handling as the interstitial listener, with no cooldown timestamp. Here
		/// "available" is sent only to the video listener.
		/// </summary>
		private Heyzap.HZIncentivizedAd.AdDisplayListener listenerIncentivized = delegate(string adState, string adTag) {
			if (adState.Equals("show") && m_eventVideo!=null && m_eventVideo.CallbackResult!=null) m_eventVideo.CallbackResult(new EventResult(EventTypes.Opened, Instance));
			if (adState.Equals("hide"))
            {
				if(!s_disabledAutomaticFetchVideo) HZIncentivizedAd.Fetch();

				if (m_eventVideo!=null && m_eventVideo.CallbackResult!=null)
				{
					if(!m_finishedVideo) m_eventVideo.CallbackResult(new EventResult(EventTypes.Skipped, Instance));
					m_eventVideo.CallbackResult(new EventResult(EventTypes.Closed, Instance));
				}
				m_finishedVideo = false;	
            }
            if (adState.Equals("click") && m_eventVideo!=null && m_eventVideo.CallbackResult!=null){
              	m_finishedVideo=true;
              	m_eventVideo.CallbackResult(new EventResult(EventTypes.Finished, Instance));
            }            
            if (adState.Equals("failed") && m_eventVideo!=null && m_eventVideo.CallbackResult!=null) m_eventVideo.CallbackResult(new EventResult(EventTypes.Failed, Instance));            
            if (adState.Equals("available") && m_eventVideo!=null && m_eventVideo.CallbackResult!=null) m_eventVideo.CallbackResult(new EventResult(EventTypes.FetchSuccess, Instance));            
            if (adState.Equals("fetch_failed") && m_eventVideo!=null && m_eventVideo.CallbackResult!=null) m_eventVideo.CallbackResult(new EventResult(EventTypes.FetchFailed, Instance));            
            // A completed reward counts as Finished, so a following "hide" sends only Closed; an
            // incomplete one is reported as Failed.
            if (adState.Equals("incentivized_result_complete") && m_eventVideo!=null && m_eventVideo.CallbackResult!=null){
				m_eventVideo.CallbackResult(new EventResult(EventTypes.Finished, Instance));
				m_finishedVideo=true;
			}
            if (adState.Equals("incentivized_result_incomplete") && m_eventVideo!=null && m_eventVideo.CallbackResult!=null) m_eventVideo.CallbackResult(new EventResult(EventTypes.Failed, Instance));			
		};
	}
}
