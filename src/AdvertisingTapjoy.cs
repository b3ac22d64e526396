using UnityEngine;
using System.Collections.Generic;

namespace Plugin {
	/// <summary>
	/// Instancia de la publicidad Tapjoy.
	/// </summary>
	[RequireComponent (typeof (Advertising))]
	public class AdvertisingTapjoy : SingletonDontDestroy<AdvertisingTapjoy>, IAdvertising, IAdvertisingTracking
	{
		[HideInInspector]
		[HeaderAttribute("Configuration Advertising Tapjoy:")]
		public bool actived;
		
		/// <summary>
		/// Set from the shared constant; the only way to read it is Id.
		/// </summary>
		private int id 						= Advertising.TAPJOY;
		public string TapjoySdkKey			= "xxxxxxxxxxxxxxxxxxxxxxxx";
		
		private bool m_initializer;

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
				return "Tapjoy";
			}
		}

		/// <summary>
		/// Gets the tracking code.
		/// </summary>
		/// <value>The tracking code.</value>
		public string TrackingCode {
			get {
				return "TJ";
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Plugin.AdvertisingTapjoy"/> is actived.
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
			Debug.Log ("AdvertisingTapjoy::Initializate(config)");
			if (config != null) {
				// Only AppID is read; an AccountID key is ignored for this network.
				TapjoySdkKey = config.ContainsKey("AppID") ? config["AppID"].ToString() : TapjoySdkKey;
			}
			this.Initializate (e);
		}
		
		/// <summary>
		/// Initializate the specified e.
		/// </summary>
		/// <param name="e">Event.</param>
		public void Initializate(AdvertisingEvent e)
		{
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
		/// Initializates the tracking.
		/// </summary>
		/// <param name="tracking">Tracking.</param>
		/// <param name="config">Config.</param>
		public void InitializateTracking (Tracking tracking, Dictionary<string, object> config)
		{
			Debug.Log ("AdvertisingTapjoy::InitializateTracking(config)");
			this.Initializate (null, config);
			this.InitializateTracking (tracking);
		}

		/// <summary>
		/// Initializates the tracking.
		/// </summary>
		/// <param name="tracking">Tracking.</param>
		public void InitializateTracking (Tracking tracking)
		{
			Debug.Log ("AdvertisingTapjoy DISABLED MACRO");
		}
		
		/// <summary>
		/// Requests the tapjoy success.
		/// </summary>
		/// <param name="json">Json.</param>
		protected void RequestSucces(string json)
		{
			Debug.Log ("AdvertisingTapjoy::RequestTapjoySuccess() > " + json);
			RequestInitializateTracking request = new RequestInitializateTracking (
				"ic=0&is=0&it=1",
				new RequestListener (
					this.RequestSucces, 
					this.RequestFailed
				)
			);
			request.execute ();
		}
		
		/// <summary>
		/// Requests the tapjoy failed.
		/// </summary>
		protected void RequestFailed(int code)
		{
			Debug.Log ("AdvertisingTapjoy::RequestTapjoyFailed() > http web service error : " + code);
		}
	}
}
