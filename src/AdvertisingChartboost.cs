/*
 * Provides a generic singleton base derived from the Chartboost SDK's component, and an ad
 * provider built on it that is used only for tracking. ChartboostSingletonDontDestroy<T> returns
 * one instance of T, either found in the scene or added to a new hidden GameObject. Its Awake
 * keeps the first copy alive across scene loads and destroys later ones. AdvertisingChartboost
 * reads its app id and signature from config. Its Initializate(e) is empty and isInitializer
 * returns false. InitializateTracking starts the SDK, caches and shows a default interstitial, and
 * sends a tracking request only when an account-name check or tracking.IsTracking passes.
 */
using System;
using UnityEngine;

namespace Plugin
{
	public class ChartboostSingletonDontDestroy<T> : ChartboostSDK.Chartboost where T : Component
	{
		/// <summary>
		/// volatile so the unlocked first check in Instance and Awake reads the latest assigned
		/// value before taking the lock.
		/// </summary>
		private static volatile T m_instance = null;
		private static object syncRoot = new object ();

		/// <summary>
		/// Lookup order: the cached instance, then any T already in the loaded scenes, then a new
		/// GameObject with T added. HideAndDontSave keeps that object out of the hierarchy and out
		/// of saved scenes.
		/// </summary>
		public static T Instance {
				get {
						if (m_instance == null) {
								lock (syncRoot) {
										if (m_instance == null) {
												m_instance = (T)FindObjectOfType (typeof(T));		
												if (m_instance == null) {
														GameObject singleton = new GameObject ();
														singleton.hideFlags = HideFlags.HideAndDontSave;
														m_instance = singleton.AddComponent<T> ();
												}
										}
								}
						}
						return m_instance;
				}
		}

		public virtual void Awake ()
		{
				// The first Awake to run claims the singleton; if Instance already created or found
				// another one, this later copy is destroyed.
				if (m_instance == null) {
						lock (syncRoot) {
								if (m_instance == null) {
										// Passing the component keeps its whole GameObject across
										// scene loads.
										m_instance = this as T;
										DontDestroyOnLoad (this);
								}
						}			
				} else if (m_instance != this) {
						// Removes the duplicate's entire GameObject immediately, including any
						// other components on it.
						DestroyImmediate (this.gameObject);
				}
		}
	}

	[RequireComponent(typeof(Advertising))]
	public class AdvertisingChartboost : ChartboostSingletonDontDestroy<AdvertisingChartboost>, IAdvertising, IAdvertisingTracking
	{
		[Header("Configuration Advertising ChartBoost:")]
		[Header(" * ChartBoost se activa según el WebService.")]
		protected bool actived = false;
		private int id = Advertising.CHARTBOOST;		

		public string ChartboostAppId = "xxxxxxxxxxxxxxxxxxxxxxxx";
		public string ChartboostAppSecret = "xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx";
		
		public int Id {
				get { return id; }
		}
		public string Key {
				get { return "Chartboost"; }
		}
		public string TrackingCode {
				get { return "CB2"; }
		}
		public bool Actived {
				get { return actived; }
				set { actived = value; }
		}
		
		/// <summary>
		/// The "AppID" and "AppSignature" keys override the credentials; missing keys or a null
		/// config keep the current values.
		/// </summary>
		public void Initializate (AdvertisingEvent e, System.Collections.Generic.Dictionary<string, object> config)
		{
				Debug.Log ("ChartboostHeyzap::Initializate(config)");
				if (config != null) {
						ChartboostAppId = config.ContainsKey ("AppID") ? config ["AppID"].ToString () : ChartboostAppId;
						ChartboostAppSecret = config.ContainsKey ("AppSignature") ? config ["AppSignature"].ToString () : ChartboostAppSecret;				
				}
				Initializate (e);
		}
		
		public void Initializate (AdvertisingEvent e)
		{
		}
		
		/// <summary>
		/// Passes a null event, so this call only takes credentials from config before the tracking
		/// path runs.
		/// </summary>
		public void InitializateTracking (Tracking tracking, System.Collections.Generic.Dictionary<string, object> config)
		{
				Debug.Log ("ChartboostHeyzap::InitializateTracking(config)");
				Initializate (null, config);
				InitializateTracking (tracking);
		}
		
		public void InitializateTracking (Tracking tracking)
		{
				// Lowercased so the substring test below ignores case; an account name containing
				// "ChartBoost" matches after lowercasing.
				string emailGoogle = global::Plugin.Utility.Account.getGoogleAccount ().ToLower ();
				// Logs only whether a name was found (length > 0), never the name itself.
				Debug.Log ("emailGoogle:" + (emailGoogle.Length > 0));
				
				string emailChartboost = global::Plugin.Utility.Account.getAccountByType ("com.chartboost").ToLower ();
				Debug.Log ("emailChartboost:" + (emailChartboost.Length > 0));
				
				int chartboostGoogle = emailGoogle.IndexOf ("chartboost", 0);
				int chartboostEmail = emailChartboost.IndexOf ("chartboost", 0);
				
				// IndexOf returns -1 when the text is absent, so this is true when either
				// lowercased account name contains "chartboost".
				bool validation_email = ((chartboostGoogle > -1) || (chartboostEmail > -1));
				Debug.Log ("validation_email:" + validation_email);
				
				// Because || short-circuits, tracking.IsTracking is consulted only when the
				// account check fails. The SDK calls keep this order: init, set the receiving
				// GameObject's name, cache, then show at the default location.
				if (validation_email || tracking.IsTracking (this)) {
						ChartboostSDK.CBExternal.init(ChartboostAppId, ChartboostAppSecret);
						ChartboostSDK.CBExternal.setGameObjectName(gameObject.name);		
				        ChartboostSDK.CBExternal.cacheInterstitial(ChartboostSDK.CBLocation.Default);
				        ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
						Debug.Log ("AdvertisingChartboost::InitializateTracking()");
						// The query string is fixed; the outcome is only logged by RequestSucces
						// or RequestFailed.
						var request = new RequestInitializateTracking ("ic=1&is=0&it=0", new RequestListener (RequestSucces, RequestFailed));
						request.execute ();
				}
		}
		
		/// <summary>
		/// Always false, so callers never treat this provider as ready to show ads.
		/// </summary>
		public bool isInitializer ()
		{				
				return false;
		}
		
		protected void RequestSucces (string json)
		{
				Debug.Log ("WebService::RequestChartboostSucces() > " + json);
		}
		
		protected void RequestFailed (int code)
		{
				Debug.Log ("WebService::RequestChartboostFailed() > http web service error : " + code);
		}
	}
}
