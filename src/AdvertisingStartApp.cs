using UnityEngine;
using System.Collections.Generic;

namespace Plugin {
	/// <summary>
	/// Instancia de la publicidad StartApp.
	/// </summary>
	[RequireComponent (typeof (Advertising))]
	public class AdvertisingStartApp : SingletonDontDestroy<AdvertisingStartApp>, IAdvertising, IAdvertisingInterstitial, StartApp.StartAppWrapper.AdEventListener, StartApp.StartAppWrapper.AdDisplayListener
	{
		[HeaderAttribute("Configuration Advertising StartApp:")]
		[HeaderAttribute(" * La activación del Test Mode se realiza desde la web.")]
		public bool actived;
		public bool disabledAutomaticFetchInterstitial;
		
		/// <summary>
		/// Assigned at field initialization from the shared constant, and no setter exists, so the
		/// value is fixed per instance.
		/// </summary>
		private int id 						= Advertising.STARTAPP;
		public string StarteAppDeveloperId 	= "nnnnnnnnn";
		public string StarteAppApplicationId= "nnnnnnnnn";
	
		private bool m_available;
		private bool m_initializer;
		private bool m_finished;
		private AdvertisingEvent m_eventAdvertising;
		private AdvertisingEvent m_event;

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
				return "Startapp";
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Plugin.AdvertisingStartApp"/> is actived.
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
		/// Gets or sets a value indicating whether this <see cref="Plugin.AdvertisingStartApp"/> disabled automatic fetch interstitial.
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
		/// Gets or sets a value indicating whether this <see cref="Plugin.AdvertisingStartApp"/> enabled interstitial.
		/// </summary>
		/// <value><c>true</c> if enabled interstitial; otherwise, <c>false</c>.</value>
		public bool EnabledInterstitial {
			get {
				return actived;
			}
			set {
				actived = value;
			}
		}

		/// <summary>
		/// Initializate the specified e and config.
		/// </summary>
		/// <param name="e">Event.</param>
		/// <param name="config">Config.</param>
		public void Initializate (AdvertisingEvent e, Dictionary<string, object> config)
		{
			Debug.Log ("AdvertisingStartApp::Initializate(config)");
			if (config != null) {
				// Config keys override inspector values only when present; a missing key keeps the
				// serialized default.
				StarteAppDeveloperId = config.ContainsKey("AccountID") ? config["AccountID"].ToString() : StarteAppDeveloperId;
				StarteAppApplicationId = config.ContainsKey("AppID") ? config["AppID"].ToString() : StarteAppApplicationId;
			}
			// Runs after the config overrides so that init uses the updated ids.
			this.Initializate (e);
		}
		
		/// <summary>
		/// Initializate the specified e.
		/// </summary>
		/// <param name="e">Event.</param>
		public void Initializate(AdvertisingEvent e)
		{
			// Stored even when inactive, so later fetch callbacks can still report to this
			// listener.
			m_eventAdvertising = e;
			if (actived) {
				Debug.Log ("AdvertisingStartApp::Initializate()");
				// Both ids must be set on the wrapper before init, because init runs with whatever
				// values are set at that moment.
				StartApp.StartAppWrapper.applicatonId = StarteAppApplicationId;
				StartApp.StartAppWrapper.developerId = StarteAppDeveloperId;
				StartApp.StartAppWrapper.init ();
				// Set before the automatic fetch, because FetchInterstitial and
				// isAvailableInterstitial both check it.
				m_initializer = true;
				if (!disabledAutomaticFetchInterstitial) {
					this.FetchInterstitial();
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
			// A null argument keeps the previous listener, so results go to the last caller that
			// passed one.
			if (e != null) m_event = e;
			if (this.isAvailableInterstitial()){
				StartApp.StartAppWrapper.showAd (this);
				return true;
			}
			// When no ad is ready, Failed is reported at once and no show is attempted.
			if (m_event != null && m_event.CallbackResult != null) {
				m_event.CallbackResult(new EventResult(EventTypes.Failed, this));
			}
			return false;
		}
		
		/// <summary>
		/// Fetchs the interstitial.
		/// </summary>
		/// <param name="e">Event.</param>
		public void FetchInterstitial(AdvertisingEvent e = null)
		{
			if (e != null) m_event = e;
			// When an ad is already cached no new load starts; FetchSuccess is reported straight
			// away.
			if (!this.isAvailableInterstitial()) {
				StartApp.StartAppWrapper.loadAd (this);
			} else if (m_initializer && m_event != null && m_event.CallbackResult != null) {
				m_event.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
			}
		}
		
		/// <summary>
		/// Are the available interstitial.
		/// </summary>
		/// <returns><c>true</c>, if available interstitial was ared, <c>false</c> otherwise.</returns>
		public bool isAvailableInterstitial()
		{
			// Ready only after init and a received ad; adDisplayed clears m_available, so each ad
			// shows once.
			return m_initializer && m_available;
		}

		/// <summary>
		/// Raises the receive ad event.
		/// </summary>
		public void onReceiveAd()
		{
			m_available = true;
			if (m_eventAdvertising != null && m_eventAdvertising.CallbackResult != null) {
				// The init listener is told too, so the caller of Initializate learns of the first
				// fetch.
				m_eventAdvertising.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
			}
			if (m_event != null && m_event.CallbackResult != null) {
				m_event.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
			}
		}

		/// <summary>
		/// Raises the failed to receive ad event.
		/// </summary>
		public void onFailedToReceiveAd()
		{
			m_available = false;
			if (m_event != null && m_event.CallbackResult != null) {
				m_event.CallbackResult(new EventResult(EventTypes.FetchFailed, this));
			}
		}

		/// <summary>
		/// Ad the hidden.
		/// </summary>
		public void adHidden()
		{
			// Reloads before the close events are sent, so a listener that reacts to Closed finds
			// a fetch already under way.
			if (!disabledAutomaticFetchInterstitial) {
				this.FetchInterstitial();
			}
			if (m_event != null && m_event.CallbackResult != null) {
				// Without a prior adClicked, the close is reported as Skipped before Closed.
				if (!m_finished) {
					m_event.CallbackResult(new EventResult(EventTypes.Skipped, this));
				}
				m_event.CallbackResult(new EventResult(EventTypes.Closed, this));
			}
			// Reset so the next ad starts out as not finished.
			m_finished = false;
		}

		/// <summary>
		/// Ad the displayed.
		/// </summary>
		public void adDisplayed()
		{
			m_available = false;
			if (m_event != null && m_event.CallbackResult != null) {
				m_event.CallbackResult(new EventResult(EventTypes.Opened, this));
			}
		}

		/// <summary>
		/// Ad the clicked.
		/// </summary>
		public void adClicked()
		{
			Debug.Log ("AdvertisingStartApp::adClicked() > event received");
			if (m_event != null && m_event.CallbackResult != null) {
				// A click counts as Finished; m_finished is set only when a listener exists.
				m_event.CallbackResult(new EventResult(EventTypes.Finished, this));
				m_finished = true;
			}
		}
		
	}
}
