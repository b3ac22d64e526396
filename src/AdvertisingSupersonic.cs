using UnityEngine;
using System.Collections.Generic;

namespace Plugin {
	/// <summary>
	/// Instancia de la publicidad Supersonic.
	/// </summary>
	[RequireComponent (typeof (Advertising))]
	public class AdvertisingSupersonic : SingletonDontDestroy<AdvertisingSupersonic>, IAdvertising, IAdvertisingTracking
	{
		[HeaderAttribute("Configuration Advertising Supersonic:")]
		[HeaderAttribute(" * Supersonic se activa según el WebService.")]
		protected bool actived;

		private int id 						= Advertising.SUPERSONIC;
		public string SupersonicUserId		= "xxxxxxxxxxxxxxxxxxxxxxxx";
		public string SupersonicAppKey		= "xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx";
		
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
				return "SuperSonic";
			}
		}

		/// <summary>
		/// Gets the tracking code.
		/// </summary>
		/// <value>The tracking code.</value>
		public string TrackingCode {
			get {
				return "SS2";
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Plugin.AdvertisingSupersonic"/> is actived.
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
		/// Initializate the specified e and config.
		/// </summary>
		/// <param name="e">Event.</param>
		/// <param name="config">Config.</param>
		public void Initializate (AdvertisingEvent e, Dictionary<string, object> config)
		{
			Debug.Log ("AdvertisingSupersonic::Initializate(config)");
			if (config != null) {
				// AppID maps to the app key and AccountID to the user id, the reverse of the
				// StartApp mapping.
				SupersonicAppKey = config.ContainsKey("AppID") ? config["AppID"].ToString() : SupersonicAppKey;
				SupersonicUserId = config.ContainsKey("AccountID") ? config["AccountID"].ToString() : SupersonicUserId;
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
			// While inactive, nothing starts and m_initializer stays false.
			if (actived) {
				Debug.Log ("AdvertisingSupersonic::Initializate()");
				Supersonic.Agent.start();
				Supersonic.Agent.initInterstitial(SupersonicAppKey, SupersonicUserId);
				m_initializer = true;
			}
		}
		
		/// <summary>
		/// Initializates the tracking.
		/// </summary>
		/// <param name="tracking">Tracking.</param>
		/// <param name="config">Config.</param>
		public void InitializateTracking (Tracking tracking, Dictionary<string, object> config)
		{
			Debug.Log ("AdvertisingSupersonic::InitializateTracking(config)");
			// Passing null replaces any stored init listener.
			this.Initializate (null, config);
			this.InitializateTracking (tracking);
		}

		/// <summary>
		/// Initializates the tracking.
		/// </summary>
		/// <param name="tracking">Tracking.</param>
		public void InitializateTracking (Tracking tracking)
		{
			// IsTracking also records the request as done, so a true result occurs only once per
			// device unless forced.
			if (tracking.IsTracking (this)) {
				if (!this.isInitializer ()) {
					// Tracking may start the agent itself; this depends on actived being true.
					this.Initializate (null);	
				}
				Debug.Log ("AdvertisingSupersonic::InitializateTracking()");
				SupersonicWrapper.Traking();
				// The query flags mark this network alone (is=1) in the install-tracking request.
				RequestInitializateTracking request = new RequestInitializateTracking (
					"ic=0&is=1&it=0",
					new RequestListener(
						this.RequestSucces, 
						this.RequestFailed
					)
				);
				request.execute();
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
		/// Requests the supersonic succes.
		/// </summary>
		/// <param name="json">Json.</param>
		protected void RequestSucces(string json)
		{
			Debug.Log ("WebService::RequestSupersonicSucces() > " + json);
		}
		
		/// <summary>
		/// Requests the supersonic failed.
		/// </summary>
		protected void RequestFailed(int code)
		{
			Debug.Log ("WebService::RequestSupersonicFailed() > http web service error : " + code);
		}
	}
}
