/*
 * Wraps one interstitial placement from the Plugin.AudienceNetwork SDK as an ad provider behind
 * IAdvertising and IAdvertisingInterstitial. Initializate can take the placement id from a config
 * dictionary. When actived, it registers test devices, builds m_interstitial, hooks the five SDK
 * callbacks and, unless automatic fetching is disabled, starts a load. ShowInterstitial and
 * FetchInterstitial store the caller's AdvertisingEvent in m_event. The SDK callbacks then report
 * Opened, Finished, Skipped, Closed, Failed and FetchSuccess through it. Nothing is fetched or
 * shown until Initializate has run with actived set.
 */
using UnityEngine;


namespace Plugin{
	[RequireComponent(typeof(Advertising))]
    public class AdvertisingAudienceNetwork : SingletonDontDestroy<AdvertisingAudienceNetwork>, IAdvertising, IAdvertisingInterstitial
    {
		[Header("Configuration Advertising AudienceNetwork:")]
		public bool actived = false;
		public bool disabledAutomaticFetchInterstitial = false;
		
		[Header("Configuration Test Device:")]
		[Header(" * Get device hashed id : 'adb logcat -s AdSettings'")]
		public bool enabledTestDevice = false;
		public string[] hashedsIdDevices;
		
		private bool m_initializer=false;		
		/// <summary>
		/// Set by a click, read and cleared on dismissal: a dismissal after a click reports only
		/// Closed, otherwise Skipped and then Closed.
		/// </summary>
		private bool m_finishedInterstinal=false;
		
		/// <summary>
		/// Receives only FetchSuccess from OnAdLoaded; set on every Initializate call, even when
		/// the provider is not actived.
		/// </summary>
		private AdvertisingEvent m_eventAdvertising=null;
		/// <summary>
		/// Per-request listener, replaced only when a non-null event is passed, so a null argument
		/// keeps the previous listener.
		/// </summary>
		private AdvertisingEvent m_event=null;
		
		private global::Plugin.AudienceNetwork.InterstitialAd m_interstitial;
		
		
		private int id = Advertising.FACEBOOK;
		public string AudienceNetworkPlacementId="xxxxxxxxxxxxxxx_xxxxxxxxxxxxxxx";
		
		public int Id
		{
        	get{return id;}
      	}
      	public string Key
      	{
        	get{return "Facebook";}
      	}
		public bool Actived
		{
        	get{return actived;}
			set{actived = value;}
      	}
		public bool DisabledAutomaticFetchInterstitial
		{
        	get{return disabledAutomaticFetchInterstitial;}
			set{disabledAutomaticFetchInterstitial = value;}
      	}
		
		/// <summary>
		/// Shares the actived field, so turning interstitials off here turns off the whole
		/// provider, and the reverse.
		/// </summary>
		public bool EnabledInterstitial
		{
        	get{return actived;}
			set{actived = value;}
      	}
		
		
        /// <summary>
        /// The "Interstitial" key overrides the placement id; a null config or a missing key keeps
        /// the current value. This must happen before Initializate(e), because that call passes the
        /// id to the InterstitialAd constructor.
        /// </summary>
        public void Initializate(AdvertisingEvent e, System.Collections.Generic.Dictionary<string, object> config)
        {
	       	Debug.Log("AdvertisingAudienceNetwork::Initializate(config)");
	       	
	       	if (config != null) {
		       	AudienceNetworkPlacementId = config.ContainsKey("Interstitial") ? config["Interstitial"].ToString() : AudienceNetworkPlacementId;
			}
			
	       	this.Initializate(e);
        }
		
		/// <summary>
		/// When actived is false nothing is created and m_initializer stays false. Every later
		/// availability check then returns false, and FetchInterstitial does nothing.
		/// </summary>
		public void Initializate(AdvertisingEvent e)
        {
	       	m_eventAdvertising = e;
	       	if (this.actived)
	       	{
		       	Debug.Log("AdvertisingAudienceNetwork::Initializate()");
		        // Test Device audience network
		        if(this.enabledTestDevice){
			  		// Test devices are registered before the ad object is created and loaded, so
			  		// that first load already runs with them.
			  		foreach(string hashedId in hashedsIdDevices){
			  			global::Plugin.AudienceNetwork.AdSetting.addTestDevice(hashedId);
			  		}
			  	}
			  					    
			    m_interstitial = new global::Plugin.AudienceNetwork.InterstitialAd(AudienceNetworkPlacementId);
			    m_interstitial.OnError += OnError;
			    m_interstitial.OnAdClicked += OnAdClicked;
			    m_interstitial.OnAdLoaded += OnAdLoaded;
			    m_interstitial.OnInterstitialDismissed += OnInterstitialDismissed;
			    m_interstitial.OnInterstitialDisplayed += OnInterstitialDisplayed;			    
				
				// Set before the first load starts, so FetchInterstitial treats the provider as
				// ready while that load is still pending.
				m_initializer=true;
				if(!this.disabledAutomaticFetchInterstitial) m_interstitial.LoadInterstitiaAd();		
	       	}
        } 
		
		public bool isInitializer()
        {
			return m_initializer;
        }
		
		/// <summary>
		/// When an ad is loaded, returns whatever the SDK's show call returns. Otherwise it reports
		/// Failed to m_event, if that has a callback, and returns false.
		/// </summary>
		public bool ShowInterstitial(AdvertisingEvent e=null)
		{
			if(e!=null) m_event = e;
			
			if (this.isAvailableInterstitial())
            {
              	return m_interstitial.ShowInterstitiaAd();              	
            }else if (m_event!=null && m_event.CallbackResult!=null) m_event.CallbackResult(new EventResult(EventTypes.Failed, this));
            return false;
		}
		
		public void FetchInterstitial(AdvertisingEvent e=null)
		{
			if(e!=null) m_event = e;
			
			// Starts a load only when initialized and nothing is loaded; its result arrives later
			// through OnAdLoaded or OnError. If an ad is already loaded, FetchSuccess is reported
			// at once. Before initialization neither branch runs, so no callback fires.
			if (m_initializer && !this.isAvailableInterstitial())
            {				
				// Loads only once Initializate has created m_interstitial.
				m_interstitial.LoadInterstitiaAd();
            } else if(m_initializer && m_event!=null && m_event.CallbackResult!=null) m_event.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
		}
		
		public bool isAvailableInterstitial()
		{
            // The && short-circuits, so m_interstitial is dereferenced only after Initializate has
            // created it.
            return (m_initializer && m_interstitial.isAdLoaded());
		}
		
		
		
		private void OnError(global::Plugin.AudienceNetwork.AdError error)
		{
			 Debug.Log("AdvertisingAudienceNetwork::Interstitial::OnError() > event received");
			 Debug.Log(" code: " + error.getErrorCode());
			 Debug.Log(" message: " + error.getErrorMessage());
			// Load and show errors both arrive here and go only to m_event as Failed;
			// m_eventAdvertising is not told.
			if (m_event!=null && m_event.CallbackResult!=null) m_event.CallbackResult(new EventResult(EventTypes.Failed, this));
		}
		
		void OnAdLoaded() {
          // Both holders are notified. If the same AdvertisingEvent was passed to Initializate and
          // to a fetch, it receives FetchSuccess twice.
          if (m_eventAdvertising!=null && m_eventAdvertising.CallbackResult!=null) m_eventAdvertising.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
          if (m_event!=null && m_event.CallbackResult!=null) m_event.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
        }
        
        /// <summary>
        /// A click counts as finishing the ad, but the flag is set only when a listener exists.
        /// </summary>
        void OnAdClicked() {
        	if (m_event!=null && m_event.CallbackResult!=null) {
        		m_finishedInterstinal=true;
	          	m_event.CallbackResult(new EventResult(EventTypes.Finished, this));
	        }
        }
        
        void OnInterstitialDisplayed() {
        	if (m_event!=null && m_event.CallbackResult!=null) m_event.CallbackResult(new EventResult(EventTypes.Opened, this));
        }
        
        /// <summary>
        /// The flag is cleared even without a listener, so the next display starts unfinished.
        /// </summary>
        void OnInterstitialDismissed() {
        	if (m_event!=null && m_event.CallbackResult!=null) 
			{
				if(!m_finishedInterstinal) m_event.CallbackResult(new EventResult(EventTypes.Skipped, this));
				m_event.CallbackResult(new EventResult(EventTypes.Closed, this));
			}
			m_finishedInterstinal=false;          	
        }
	}
}
