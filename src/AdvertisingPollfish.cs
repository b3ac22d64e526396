/*
 * Pollfish ad provider that implements both the interstitial and video interfaces but does no ad
 * work. Initializate stores the listener and logs when actived. The Show methods log and return
 * false, the Fetch methods only store a listener, and both availability checks return false.
 * Separate listeners are kept for initialization, interstitials and video. Each is replaced only
 * when a non-null event is passed.
 */
using UnityEngine;


namespace Plugin{
	[RequireComponent(typeof(Advertising))]
    public class AdvertisingPollfish : SingletonDontDestroy<AdvertisingPollfish>, IAdvertising, IAdvertisingInterstitial, IAdvertisingVideo
    {
    	[Header("Configuration Advertising Pollfish:")]
		public bool actived = false;
		public bool disabledAutomaticFetchInterstitial = false;
		public bool disabledAutomaticFetchVideo = false;
		
		[Space(10)]
		[Header("Configuration Advertising Enabled:")]
		public bool enabledInterstitial = false;
		public bool enabledVideo = false;
		
		public int pollfishPadding=0;
		
		/// <summary>
		/// Read only by the ShowVideo log line.
		/// </summary>
		public int showInterstitial=0;
		
		[Header("Configuration Debug:")]
		public bool enabledDebug = false;
		
		private bool m_initializer=false;
		private bool m_available=false;
		
		private bool m_finishedInterstitial=false;
		private bool m_finishedVideo=false;
		
		private AdvertisingEvent m_eventAdvertising=null;
		private AdvertisingEvent m_eventInterstitial=null;
		private AdvertisingEvent m_eventVideo=null;
		
		private int id = Advertising.POLLFISH;
		public string AppDeveloperKey ="xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx";
		
		public int Id
		{
        	get{return id;}
      	}
      	public string Key
      	{
        	get{return "pollfish";}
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
		public bool DisabledAutomaticFetchVideo
		{
        	get{return disabledAutomaticFetchVideo;}
			set{disabledAutomaticFetchVideo = value;}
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
		
		
        public void Initializate(AdvertisingEvent e, System.Collections.Generic.Dictionary<string, object> config)
        {
	       	Debug.Log("AdvertisingPollfish::Initializate(config)");
	       	
	       	if (config != null) {		       	
			    AppDeveloperKey = config.ContainsKey("") ? config[""].ToString() : AppDeveloperKey;
			}
			
	       	this.Initializate(e);
        }
		
		/// <summary>
		/// m_initializer is never set, whether or not actived is true, so isInitializer stays
		/// false.
		/// </summary>
		public void Initializate(AdvertisingEvent e)
        {
	       	m_eventAdvertising = e;
	       	if (this.actived)
	       	{
		       	Debug.Log("AdvertisingPollfish::Initializate()");		       	
			    Debug.Log ("AdvertisingPollfish DISABLED MACRO"); 
       		}
        } 
		
		public bool isInitializer()
        {
			return m_initializer;
        }
		
		/// <summary>
		/// Returns false without sending a Failed callback to the stored listener.
		/// </summary>
		public bool ShowInterstitial(AdvertisingEvent e=null)
		{
			if(e!=null) m_eventInterstitial = e;
			
			Debug.Log("AdvertisingPollfish::ShowInterstitial()");
			
			return false;
		}
		
		/// <summary>
		/// Only stores the listener; no fetch happens and no callback fires.
		/// </summary>
		public void FetchInterstitial(AdvertisingEvent e=null)
		{
			if(e!=null) m_eventInterstitial = e;
		}
		
		public bool isAvailableInterstitial()
		{
            return false;
		}
		
		
		public bool ShowVideo(AdvertisingEvent e)
		{			
			if(e!=null) m_eventVideo = e;
			
			// The log includes isAvailableVideo, which returns false, and the showInterstitial
			// setting; false is returned without any callback.
			Debug.Log("AdvertisingPollfish::ShowVideo() >> [ available: "+isAvailableVideo()+", type: "+showInterstitial+"]");
			return false;
		}
		
		/// <summary>
		/// Only stores the listener for later use.
		/// </summary>
		public void FetchVideo(AdvertisingEvent e=null)
		{
			if(e!=null) m_eventVideo = e;
		}
		
		public bool isAvailableVideo()
		{
            return false;
		}
	}
}
