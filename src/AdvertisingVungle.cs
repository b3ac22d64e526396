using UnityEngine;
using System.Collections.Generic;

namespace Plugin {
	/// <summary>
	/// Instancia de la publicidad Vungle.
	/// </summary>
	[RequireComponent (typeof (Advertising))]
	public class AdvertisingVungle : SingletonDontDestroy<AdvertisingVungle>, IAdvertising, IAdvertisingVideo
	{
		[HeaderAttribute(" * La activación del Test Mode se realiza desde la web.")]
		[HeaderAttribute("Configuration Advertising Vungle:")]
		public bool actived;
		
		private int id 						= Advertising.VUNGLE;
		public string VungleId				= "xxxxxxxxxxxxxxxxxxxxxxxx";
		
		private bool m_initializer;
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
				return "vungler";
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Plugin.AdvertisingVungle"/> is actived.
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
		/// Gets or sets a value indicating whether this <see cref="Plugin.AdvertisingVungle"/> disabled automatic fetch video.
		/// </summary>
		/// <value><c>true</c> if disabled automatic fetch video; otherwise, <c>false</c>.</value>
		public bool DisabledAutomaticFetchVideo {
			get {
				// Always reports true and ignores writes, so automatic video fetch can't be turned
				// on.
				return true;
			}
			set {
				
			}
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Plugin.AdvertisingVungle"/> enabled video.
		/// </summary>
		/// <value><c>true</c> if enabled video; otherwise, <c>false</c>.</value>
		public bool EnabledVideo {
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
			Debug.Log ("AdvertisingVungle::Initializate(config)");
			if (config != null) {
				// The lookup key is string.Empty, so VungleId changes only for a config entry
				// under that key.
				VungleId = config.ContainsKey(string.Empty) ? config[string.Empty].ToString() : VungleId;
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
			// Even when actived, no SDK call is made and m_initializer stays false.
			if (actived) {
				Debug.Log ("AdvertisingVungle::Initializate()");
				Debug.Log ("AdvertisingVungle DISABLED MACRO");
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
		/// Shows the video.
		/// </summary>
		/// <param name="e">Event.</param>
		public bool ShowVideo(AdvertisingEvent e = null)
		{
			if (e != null) m_event = e;
			// Stores the listener but never shows an ad or reports Failed.
			return false;
		}
		
		/// <summary>
		/// Fetchs the video.
		/// </summary>
		/// <param name="e">Event.</param>
		public void FetchVideo(AdvertisingEvent e = null)
		{
			if (e != null) m_event = e;
		}

		/// <summary>
		/// Are the available video.
		/// </summary>
		/// <returns><c>true</c>, if available video was ared, <c>false</c> otherwise.</returns>
		public bool isAvailableVideo()
		{
			return false;
		}
			
		/// <summary>
		/// Raises the ad started event event.
		/// </summary>
		public void onAdStartedEvent() 
		{
			if (m_event != null && m_event.CallbackResult != null) {
				m_event.CallbackResult(new EventResult(EventTypes.Opened, this));
			}
		}
		
		/// <summary>
		/// Raises the ad ended event event.
		/// </summary>
		public void onAdEndedEvent() 
		{
			if (m_event != null && m_event.CallbackResult != null) {
				m_event.CallbackResult(new EventResult(EventTypes.Closed, this));
			}
		}
		
		/// <summary>
		/// Raises the cached ad available event event.
		/// </summary>
		public void onCachedAdAvailableEvent() 
		{
			if (m_event != null && m_event.CallbackResult != null) {
				m_event.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
			}
		}
		
		/// <summary>
		/// Raises the ad viewed event event.
		/// </summary>
		public void onAdViewedEvent (double init, double total) 
		{
			if (m_event != null && m_event.CallbackResult != null) {
				// Finished when the viewed time reaches the total length; any shorter view counts
				// as Skipped.
				if (init >= total) {
					m_event.CallbackResult(new EventResult(EventTypes.Finished, this));
				} else {
					m_event.CallbackResult(new EventResult(EventTypes.Skipped, this));
				}
			}
		}

	}
}
