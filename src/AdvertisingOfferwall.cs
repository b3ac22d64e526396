/*
 * Offerwall ad provider that satisfies IAdvertising and IAdvertisingInterstitial but never loads
 * or shows anything. Initializate only stores the event and logs when actived. m_initializer stays
 * false, ShowInterstitial returns false, and isAvailableInterstitial returns false. The public On*
 * methods are the only way results reach the caller: each forwards one EventTypes value to the
 * stored event when it has a callback.
 */
using UnityEngine;

namespace Plugin{
	[RequireComponent(typeof(Advertising))]
    public class AdvertisingOfferwall : SingletonDontDestroy<AdvertisingOfferwall>, IAdvertising, IAdvertisingInterstitial
    {
		[Header("Configuration Advertising Offerwall:")]
		public bool actived = false;
		public bool disabledAutomaticFetchInterstitial = false;
		
		private bool m_initializer=false;
		private AdvertisingEvent m_eventOfferwall=null;
		
		private int id = Advertising.OFFERWALL;
		private Offerwall m_offerwall=null;
		
		public int Id
		{
        	get{return id;}
      	}
      	public string Key
      	{
        	get{return "offerwall";}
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
		/// Shares the actived field, so interstitials are enabled exactly when the provider is
		/// actived.
		/// </summary>
		public bool EnabledInterstitial
		{
        	get{return actived;}
			set{actived = value;}
      	}
		
		
        /// <summary>
        /// The config dictionary is ignored; only the event is passed on.
        /// </summary>
        public void Initializate(AdvertisingEvent e, System.Collections.Generic.Dictionary<string, object> config)
        {
	       	Debug.Log("AdvertisingOfferwall::Initializate(config)");
	       	this.Initializate(e);	       		
        }
		
		public void Initializate(AdvertisingEvent e)
        {
        	// Stored even when not actived, so the On* methods can still report to it.
        	m_eventOfferwall = e;
	       	if (this.actived)
	       	{
		       	Debug.Log("AdvertisingOfferwall::Initializate()");		       	
		       	Debug.Log("AdvertisingOfferwall DISABLED MACRO");
	       	}		       		       		
        }
		
		public bool isInitializer()
        {
			return m_initializer;
        }
		
		/// <summary>
		/// Only updates the listener; no Failed callback is sent, so the caller learns the outcome
		/// from the false return alone.
		/// </summary>
		public bool ShowInterstitial(AdvertisingEvent e=null)
		{
			if(e!=null) m_eventOfferwall = e;
			return false;
		}
		
		/// <summary>
		/// Stores the listener without fetching or reporting anything.
		/// </summary>
		public void FetchInterstitial(AdvertisingEvent e=null)
		{
			if(e!=null) m_eventOfferwall = e;
		}
		
		public bool isAvailableInterstitial()
		{
            return false;
		}
		
		/// <summary>
		/// Not called within this class. Each of these methods sends one result type to the stored
		/// listener, if that listener has a callback.
		/// </summary>
		public void OnFetchFailed(){
			if (m_eventOfferwall!=null && m_eventOfferwall.CallbackResult!=null) m_eventOfferwall.CallbackResult(new EventResult(EventTypes.FetchFailed, this));
		}		
		public void OnFetchSuccess(){
			if (m_eventOfferwall!=null && m_eventOfferwall.CallbackResult!=null) m_eventOfferwall.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
		}		
		public void OnFailed(){
			if (m_eventOfferwall!=null && m_eventOfferwall.CallbackResult!=null) m_eventOfferwall.CallbackResult(new EventResult(EventTypes.Failed, this));
		}
		public void OnOpened(){
			if (m_eventOfferwall!=null && m_eventOfferwall.CallbackResult!=null) m_eventOfferwall.CallbackResult(new EventResult(EventTypes.Opened, this));
		}
		public void OnFinished(){
			if (m_eventOfferwall!=null && m_eventOfferwall.CallbackResult!=null) m_eventOfferwall.CallbackResult(new EventResult(EventTypes.Finished, this));
		}
		public void OnSkipped(){
			if (m_eventOfferwall!=null && m_eventOfferwall.CallbackResult!=null) m_eventOfferwall.CallbackResult(new EventResult(EventTypes.Skipped, this));
		}
		public void OnClosed(){
			if (m_eventOfferwall!=null && m_eventOfferwall.CallbackResult!=null) m_eventOfferwall.CallbackResult(new EventResult(EventTypes.Closed, this));
		}
	}
}
