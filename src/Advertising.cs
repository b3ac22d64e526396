/*
 * Picks which ad network component on this GameObject shows each interstitial or video, and
 * watches network connectivity. Start launches a connectivity poller, an initialisation coroutine
 * and an ads-config web request; the request callbacks set wait flags that initialisation and the
 * show routines block on. Initialisation builds per-capability maps keyed by network id, passing
 * each network its config from the response, and later sets up tracking from the priority
 * response. A show walks a priority list of ids, fetching for networks with nothing ready and
 * showing the first one ready; networks report back through shared AdvertisingEvent listeners that
 * set flags or forward to the caller's listener.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Plugin.Utility;

namespace Plugin
{

/// <summary>
/// Advertising.
/// </summary>
public class Advertising : SingletonDontDestroy<Advertising>
{

	//***************************************************************************************** [EVENTS]

	// Event ON
	public static Action OnNetworkConnected;
	/// <summary>
	/// OnNetworkConnected is raised at the end of Initializate and by the poller when it sees a
	/// connection appear or its type change; this one is raised when the poller sees the connection
	/// go away.
	/// </summary>
	public static Action OnNetworkDisconnected;


	//***************************************************************************************** [ENUM]

	public static readonly int FACEBOOK 	= 1;
	/// <summary>
	/// Network ids, matched against each component's Id and listed in the priority arrays and in
	/// comma lists from the web service.
	/// </summary>
	public static readonly int HEYZAP 		= 2;
	public static readonly int ADMOBILE		= 3;
	public static readonly int APPLOVIN		= 4;
	public static readonly int UNITYADS		= 5;
	public static readonly int STARTAPP		= 6;
	public static readonly int ADCOLONY		= 7;
	public static readonly int VUNGLE		= 8;
	public static readonly int CHARTBOOST	= 9;
	public static readonly int SUPERSONIC	= 10;
	public static readonly int APPNEXT		= 11;
	public static readonly int APPSFLYER	= 12;
	public static readonly int POLLFISH		= 13;
	public static readonly int TAPJOY		= 14;

	/// <summary>
	/// Nothing assigns this, so it holds 0.
	/// </summary>
	public static readonly int OFFERWALL;

	//***************************************************************************************** [GET/SET]

	public Dictionary<int, IAdvertising> Advertisings
	{
		// Null until Initializate gets past WaitAdsConfig; afterwards it holds only networks that
		// were Actived and reported isInitializer right after being initialised here.
		get{ return m_advertisings; }
	}

	public Dictionary<int, IAdvertisingVideo> AdvertisingsVideo
	{
		// Null before initialisation; callers go through the isSupport/isAvailable checks, which
		// handle null.
		get{ return m_advertisingsVideo; }
	}

	public Dictionary<int, IAdvertisingInterstitial> AdvertisingInterstitial
	{
		get{ return m_advertisingsInterstitial; }
	}

	public Dictionary<int, IAdvertisingBanner> AdvertisingBanner
	{
		get{ return m_advertisingsBanner; }
	}

	public Dictionary<int, IAdvertisingTracking> AdvertisingTracking
	{
		get{ return m_advertisingsTracking; }
	}

	//***************************************************************************************** [PREFS]

	private static readonly string ADVERTISING_CURRENT_PRIORITY_INTERSTITAL = "Advertising_current_interstital_priority";
	/// <summary>
	/// Keys for the rotation offsets, kept in PlayerPrefs so rotation carries on across sessions.
	/// </summary>
	private static readonly string ADVERTISING_CURRENT_PRIORITY_VIDEO = "Advertising_current_video_priority";


	/// <summary>
	/// Start offset into a priority list when rotation is on. The first read writes 0 so the key
	/// exists afterwards. The stored value is used modulo the current list length, so it stays a
	/// valid index even if a shorter list arrives later.
	/// </summary>
	public static int CurrentPriorityInterstitial
	{
		get
		{
			if (PlayerPrefs.HasKey(ADVERTISING_CURRENT_PRIORITY_INTERSTITAL) == false)
			{
				PlayerPrefs.SetInt(ADVERTISING_CURRENT_PRIORITY_INTERSTITAL, 0);
				PlayerPrefs.Save();
			}

			return PlayerPrefs.GetInt(ADVERTISING_CURRENT_PRIORITY_INTERSTITAL);
		}

		// Every write is saved straight away, once per shown interstitial when rotation is on.
		set
		{
			PlayerPrefs.SetInt(ADVERTISING_CURRENT_PRIORITY_INTERSTITAL, value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Same scheme as the interstitial offset, used by RoutineShowVideo.
	/// </summary>
	public static int CurrentPriorityVideo
	{
		get
		{
			if (PlayerPrefs.HasKey(ADVERTISING_CURRENT_PRIORITY_VIDEO) == false)
			{
				PlayerPrefs.SetInt(ADVERTISING_CURRENT_PRIORITY_VIDEO, 0);
				PlayerPrefs.Save();
			}
			
			return PlayerPrefs.GetInt(ADVERTISING_CURRENT_PRIORITY_VIDEO);
		}
		
		set
		{
			PlayerPrefs.SetInt(ADVERTISING_CURRENT_PRIORITY_VIDEO, value);
			PlayerPrefs.Save();
		}
	}

	//***************************************************************************************** [INSPECTOR]

	[Header("Configuration Advertising:")]
	public bool useWebService = true;
	/// <summary>
	/// Seconds between connectivity polls; each poll also waits for the end of a frame.
	/// </summary>
	public float updateStateNetwork = 2f;

	[Header("Configuration default:")]
	public bool enableOfferwall = true;
	/// <summary>
	/// When true, each show advances the persisted offset, so the next walk of the list starts one
	/// place later. The web service can overwrite these two flags ("CA", "CAV").
	/// </summary>
	public bool enableRotationInterstitial = true;
	public bool enableRotationVideo = false;
	public bool enableBannerGameplay = true;
	/// <summary>
	/// How many priority calls make one real show: with 3, calls one and two only count, the third
	/// starts the routine. The web service key "OC" can overwrite it.
	/// </summary>
	public int frequencyInterstitial = 3;
	public int frequencyVideo = 3;
	/// <summary>
	/// When true, Initializate ends by calling ShowInterstitialIn with no listener.
	/// </summary>
	public bool showInterstitialInStart = true;
	/// <summary>
	/// Order walked by ShowInterstitialPriority (type 0); replaced by the "PRIORIDAD" comma list
	/// when present.
	/// </summary>
	public int[] priorityInterstital 
		= new int[]{
		FACEBOOK,
		HEYZAP,
		ADMOBILE,
		APPLOVIN,
		UNITYADS,
		STARTAPP,
		ADCOLONY,
		VUNGLE};

	/// <summary>
	/// Order walked by ShowInterstitialIn, ShowInterstitialOut and ShowInterstitialOutAndQuit (type
	/// 1); replaced by the "ES" comma list.
	/// </summary>
	public int[] priorityInterstitalOut 
		= new int[]{
			FACEBOOK,
			HEYZAP, 
			APPLOVIN,
			UNITYADS,
			STARTAPP,
			ADCOLONY,
			VUNGLE};
	
	/// <summary>
	/// Order walked by ShowVideoPriority; replaced by the "PV" comma list.
	/// </summary>
	public int[] priorityVideo 
		= new int[]{
			UNITYADS,
			HEYZAP,
			POLLFISH,
			APPLOVIN,
			ADCOLONY,
			VUNGLE};

	/// <summary>
	/// With debugRequestPriority on, no priority request is sent: the text in requestPriority is
	/// parsed as the response, and parse exceptions in that handler get logged.
	/// </summary>
	[Header("Configuration debug:")]
	public bool debugRequestPriority = false;
	[Multiline(20)]
	public string requestPriority = string.Empty;

	// ***************************************************************************************** [ATTRIBUTES]

	private int m_connectionType;
	/// <summary>
	/// Result of the previous poll; compared with the new one to detect connect, disconnect and
	/// type change.
	/// </summary>
	private bool m_connection;
	/// <summary>
	/// Set at the very end of Initializate; until then the poller doesn't fetch.
	/// </summary>
	private bool m_initializate;
	
	/// <summary>
	/// True after a priority response with a "PRIORIDAD" key; a disconnect clears it, and the
	/// poller fetches on reconnect only while it is false.
	/// </summary>
	private bool m_request;
	
	/// <summary>
	/// Created at most once, by the null check in RequestAdsSucces; the poller also fetches only
	/// once it exists.
	/// </summary>
	private RequestPriority 					m_requestPriority;
	private RequestAds							m_requestAds;

	/// <summary>
	/// Keyed by component Id, so Ids must be unique among components of one kind: Dictionary.Add
	/// throws on a duplicate.
	/// </summary>
	private Dictionary<int, IAdvertising> 		  			m_advertisings;
	private Dictionary<int, IAdvertisingVideo> 		  		m_advertisingsVideo;
	private Dictionary<int, IAdvertisingInterstitial> 		m_advertisingsInterstitial;
	private Dictionary<int, IAdvertisingBanner> 	  		m_advertisingsBanner;
	private Dictionary<int, IAdvertisingTracking> 	  		m_advertisingsTracking;

	/// <summary>
	/// Caller's listener for the current show. Every Show call replaces it, even one skipped by the
	/// frequency count, and null is allowed: every forward checks it first.
	/// </summary>
	private AdvertisingEvent m_eventShowInterstitial 	= null;
	private AdvertisingEvent m_eventShowVideo			= null;

	/// <summary>
	/// Shared listener handed to every network at initialisation and to each interstitial show.
	/// FetchSuccess opens WaitFetchInterstitial, Failed lets the show routine try the next id, and
	/// the other events go to the caller. A field initialiser can't use this, so the lambda reaches
	/// the instance through Advertising.Instance.
	/// </summary>
	private AdvertisingEvent EventInterstitialPriority	= new AdvertisingEvent()
	{
		CallbackResult = (e)=>
		{
			switch(e.EventType)
			{
			case EventTypes.FetchSuccess:
				Advertising.Instance.FethInterstitial();
				break;
			case EventTypes.Failed:
				Advertising.Instance.NextInterstitial();
				break;
			case EventTypes.Opened:
				if(Advertising.Instance.m_eventShowInterstitial != null
				   && Advertising.Instance.m_eventShowInterstitial.CallbackResult != null)
				{
					Advertising.Instance.m_eventShowInterstitial.CallbackResult(new EventResult(EventTypes.Opened, e.Advertising));
				}
				break;
			case EventTypes.Skipped:
				if(Advertising.Instance.m_eventShowInterstitial != null
				   && Advertising.Instance.m_eventShowInterstitial.CallbackResult != null)
				{
					Advertising.Instance.m_eventShowInterstitial.CallbackResult(new EventResult(EventTypes.Skipped, e.Advertising));
				}
				break;
			case EventTypes.Finished:
				if(Advertising.Instance.m_eventShowInterstitial != null
				   && Advertising.Instance.m_eventShowInterstitial.CallbackResult != null)
				{
					Advertising.Instance.m_eventShowInterstitial.CallbackResult(new EventResult(EventTypes.Finished, e.Advertising));
				}
				break;
			case EventTypes.Closed:
				if(Advertising.Instance.m_eventShowInterstitial != null
				   && Advertising.Instance.m_eventShowInterstitial.CallbackResult != null)
				{
					Advertising.Instance.m_eventShowInterstitial.CallbackResult(new EventResult(EventTypes.Closed, e.Advertising));
				}
				break;
			}
		}
	};	

	/// <summary>
	/// Used only by ShowInterstitialOutAndQuit. It forwards every event, FetchSuccess and Failed
	/// included, and never sets the fetch or next flags. The app quits right after Failed, Skipped,
	/// Finished or Closed.
	/// </summary>
	private AdvertisingEvent EventInterstitialOutAndQuit	= new AdvertisingEvent()
	{
		CallbackResult = (e)=>
		{
			switch(e.EventType)
			{
			case EventTypes.FetchSuccess:
				
				if(Advertising.Instance.m_eventShowInterstitial != null
				   && Advertising.Instance.m_eventShowInterstitial.CallbackResult != null)
				{
					Advertising.Instance.m_eventShowInterstitial.CallbackResult(new EventResult(EventTypes.FetchSuccess, e.Advertising));
				}
				break;
				
			case EventTypes.Failed:
				if(Advertising.Instance.m_eventShowInterstitial != null
				   && Advertising.Instance.m_eventShowInterstitial.CallbackResult != null)
				{
					Advertising.Instance.m_eventShowInterstitial.CallbackResult(new EventResult(EventTypes.Failed, e.Advertising));
				}
				Application.Quit();
				break;
			case EventTypes.Opened:
				if(Advertising.Instance.m_eventShowInterstitial != null
				   && Advertising.Instance.m_eventShowInterstitial.CallbackResult != null)
				{
					Advertising.Instance.m_eventShowInterstitial.CallbackResult(new EventResult(EventTypes.Opened, e.Advertising));
				}
				break;
			case EventTypes.Skipped:
				if(Advertising.Instance.m_eventShowInterstitial != null
				   && Advertising.Instance.m_eventShowInterstitial.CallbackResult != null)
				{
					Advertising.Instance.m_eventShowInterstitial.CallbackResult(new EventResult(EventTypes.Skipped, e.Advertising));
				}
				Application.Quit();
				break;
			case EventTypes.Finished:
				if(Advertising.Instance.m_eventShowInterstitial != null
				   && Advertising.Instance.m_eventShowInterstitial.CallbackResult != null)
				{
					Advertising.Instance.m_eventShowInterstitial.CallbackResult(new EventResult(EventTypes.Finished, e.Advertising));
				}
				Application.Quit();
				break;
			case EventTypes.Closed:
				if(Advertising.Instance.m_eventShowInterstitial != null
				   && Advertising.Instance.m_eventShowInterstitial.CallbackResult != null)
				{
					Advertising.Instance.m_eventShowInterstitial.CallbackResult(new EventResult(EventTypes.Closed, e.Advertising));
				}
				Application.Quit();
				break;
			}
		}
	};	

	/// <summary>
	/// Video counterpart of the interstitial priority listener: FetchSuccess sets m_fethVideo,
	/// Failed lets RoutineShowVideo go to the next id, and the rest go to m_eventShowVideo.
	/// </summary>
	private AdvertisingEvent EventVideoPriority	= new AdvertisingEvent()
	{
		CallbackResult = (e)=>
		{
			switch(e.EventType)
			{
			case EventTypes.FetchSuccess:
				Advertising.Instance.FethVideo();
				break;
			case EventTypes.Failed:
				Advertising.Instance.NextVideo();
				break;
			case EventTypes.Opened:
				if(Advertising.Instance.m_eventShowVideo != null
				   && Advertising.Instance.m_eventShowVideo.CallbackResult != null)
				{
					Advertising.Instance.m_eventShowVideo.CallbackResult(new EventResult(EventTypes.Opened, e.Advertising));
				}
				break;
			case EventTypes.Skipped:
				if(Advertising.Instance.m_eventShowVideo != null
				   && Advertising.Instance.m_eventShowVideo.CallbackResult != null)
				{
					Advertising.Instance.m_eventShowVideo.CallbackResult(new EventResult(EventTypes.Skipped, e.Advertising));
				}
				break;
			case EventTypes.Finished:
				if(Advertising.Instance.m_eventShowVideo != null
				   && Advertising.Instance.m_eventShowVideo.CallbackResult != null)
				{
					Advertising.Instance.m_eventShowVideo.CallbackResult(new EventResult(EventTypes.Finished, e.Advertising));
				}
				break;
			case EventTypes.Closed:
				if(Advertising.Instance.m_eventShowVideo != null
				   && Advertising.Instance.m_eventShowVideo.CallbackResult != null)
				{
					Advertising.Instance.m_eventShowVideo.CallbackResult(new EventResult(EventTypes.Closed, e.Advertising));
				}
				break;
			}
		}
	};	

	/// <summary>
	/// Calls since the last real show; they start at 0 each session and aren't persisted.
	/// </summary>
	protected int 			m_frequencyInterstitial;
	protected int 			m_frequencyVideo;

	/// <summary>
	/// The "item" object of the ads response, keyed by each network's Key; null when the response
	/// had none.
	/// </summary>
	private Dictionary<string, object> webServiceConfig;
	/// <summary>
	/// First entry of the "PRIORIDAD" list; stays null when the list is empty or missing, which
	/// leaves tracking off.
	/// </summary>
	private Dictionary<string, object> prioridad;

	/// <summary>
	/// Set by CancelInterstitial and cleared by the show routine that consumes it.
	/// </summary>
	private bool m_cancel;
	/// <summary>
	/// These two gates only go from false to true here, so once the responses are in, every later
	/// wait passes at once.
	/// </summary>
	private bool m_waitAdsConfig;
	private bool m_waitWebService;
	/// <summary>
	/// WaitFetchInterstitial doesn't clear this, so once any network has reported a fetch, later
	/// show routines pass that wait straight away.
	/// </summary>
	private bool m_fethInterstitial;
	/// <summary>
	/// Set by a Failed event and consumed by WaitNextInterstitial.
	/// </summary>
	private bool m_nextInterstitial;
	/// <summary>
	/// True only while a show routine sits in WaitFetchInterstitial; CancelInterstitial does
	/// nothing outside that window.
	/// </summary>
	private bool m_isWaitFechInterstitial;
	
	
	private bool m_fethVideo;
	/// <summary>
	/// Set by a video Failed event and consumed by WaitNextVideo.
	/// </summary>
	private bool m_nextVideo;

	//***************************************************************************************** [BASE]

	public override void Awake()
	{
		base.Awake();
	}

	//***************************************************************************************** [UNITY]

	private void Start()
	{
		// Both coroutines start before the request is sent; Initializate parks at once in
		// WaitAdsConfig until a request callback opens it.
		StartCoroutine(UpdateConnectedNetwork());
		StartCoroutine(Initializate());

		m_requestAds = new RequestAds(
			new RequestListener(RequestAdsSucces, RequestAdsFailed)
		);
		m_requestAds.execute();
	}

	/// <summary>
	/// One of this and RequestAdsFailed must run before initialisation can go ahead; both end with
	/// m_waitAdsConfig true.
	/// </summary>
	protected void RequestAdsSucces(string json)
	{
		Debug.Log("Advertising::RequestAdsSucces() > " + json);
		
		try 
		{
			// If the text isn't a JSON object, launch is null and ContainsKey throws; the catch
			// below then opens both gates with the inspector values.
			var launch = Json.Deserialize (json) as Dictionary<string, object>;
			webServiceConfig = null;
			
			if (launch.ContainsKey ("item")) {
				webServiceConfig = launch ["item"] as Dictionary<string, object>;
			}
			// Initialisation waits on this flag. Without an "item" object the networks keep their
			// inspector ids.
			m_waitAdsConfig = true;

			// Three cases: normal mode sends the priority request once; with the web service off
			// the gate opens here; in debug mode the inspector text is parsed instead, and that
			// handler opens the gate.
			if(debugRequestPriority == false && useWebService && m_requestPriority == null)
			{
				m_requestPriority = new RequestPriority(3,
				    new RequestListener(RequestPrioritySucces, RequestPriorityFailed)
				);
				m_requestPriority.execute();
			}
			else if(debugRequestPriority == false && useWebService == false)
			{
				// Without the web service the inspector priorities stand.
				m_waitWebService = true;
			}
			
			if(debugRequestPriority){
				RequestPrioritySucces(requestPriority);
			}
			
		} catch (Exception e) {
			
			Debug.LogException(e);
			// A response that fails to parse leaves the inspector ids and priorities.
			m_waitAdsConfig = true;
			m_waitWebService = true;
		}
	}
	
	protected void RequestAdsFailed(int code)
	{
		Debug.Log("Advertising Request ADS http web service error : " + code);
		// Without the ads config no priorities are asked for: the inspector values stand.
		m_waitAdsConfig = true;
		m_waitWebService = true;
	}

	/// <summary>
	/// Waits for the ads config first so each network can get its config block. The base map runs
	/// ads.Initializate, and the capability maps are built after it so their isInitializer checks
	/// see that result. It then waits for the priority response, because tracking data comes from
	/// prioridad.
	/// </summary>
	private IEnumerator Initializate()
	{
		yield return StartCoroutine (WaitAdsConfig ());
		
		Debug.Log ("Advertising::Initializate()");
		
		
		// ********************************************************************
		// [Configuration Advertising]
		m_advertisings 	= new Dictionary<int, IAdvertising>();
		{
			IAdvertising[] advertisings = GetComponents<IAdvertising>();
			
			foreach(var ads in advertisings) 
			{
				// Components already initialised elsewhere fail this test and are neither
				// initialised nor added to m_advertisings. The maps are built only once, so a
				// network is registered only if isInitializer is true right after this call.
				if(ads.Actived && !ads.isInitializer()){
					// A network whose Key has no entry in "item", or any network when "item" was
					// absent, gets the overload without config.
					if(webServiceConfig != null)
					{
						if(webServiceConfig.ContainsKey(ads.Key)){
							var config = webServiceConfig[ads.Key] as Dictionary<string, object>;
							ads.Initializate(EventInterstitialPriority, config);
						} else {
							ads.Initializate(EventInterstitialPriority);
						}
					} else {
						ads.Initializate(EventInterstitialPriority);
					}
					if(ads.Actived && ads.isInitializer()){
						m_advertisings.Add(ads.Id, ads);
					}
				}
			}
		}
		
		m_advertisingsInterstitial 	= new Dictionary<int, IAdvertisingInterstitial>();
		{
			IAdvertisingInterstitial[] advertisings = GetComponents<IAdvertisingInterstitial>();
			
			foreach(var ads in advertisings) 
			{
				// The interstitial and video maps read their own GetComponents results but also
				// require isInitializer, so they hold only networks that got through the loop
				// above or were initialised elsewhere.
				if(ads.Actived && ads.EnabledInterstitial && ads.isInitializer()){
					m_advertisingsInterstitial.Add(ads.Id, ads);
				}
			}
		}
		
		m_advertisingsVideo 	= new Dictionary<int, IAdvertisingVideo>();
		{
			IAdvertisingVideo[] advertisings = GetComponents<IAdvertisingVideo>();
			
			foreach(var ads in advertisings) 
			{
				if(ads.Actived && ads.EnabledVideo && ads.isInitializer()){
					m_advertisingsVideo.Add(ads.Id, ads);
				}
			}
		}
		
		m_advertisingsBanner 	= new Dictionary<int, IAdvertisingBanner>();
		{
			IAdvertisingBanner[] advertisings = GetComponents<IAdvertisingBanner>();
			
			foreach(var ads in advertisings) 
			{
				// Banners need no isInitializer here; the banner calls check isConfigurateBanner
				// instead.
				if(ads.Actived && ads.EnabledBanner){
					m_advertisingsBanner.Add(ads.Id, ads);
				}
			}
		}
		
		m_advertisingsTracking 	= new Dictionary<int, IAdvertisingTracking>();
		{
			IAdvertisingTracking[] advertisings = GetComponents<IAdvertisingTracking>();
			
			foreach(var ads in advertisings) 
			{
				// Every tracking component is registered whatever its Actived flag; version 2
				// below decides which ones get switched on.
				m_advertisingsTracking.Add(ads.Id, ads);
			}
		}
		
		yield return StartCoroutine (WaitWebService ());
		
		
		// Version 1, and any value other than 2, sets up no tracking.
		switch(WebService.VERSION)
		{
		case 1:
			break;
		case 2:
		
			foreach(var pair in m_advertisingsTracking)
			{
				// prioridad is set only when the response had a non-empty PRIORIDAD list; without it
				// no tracking network is set up.
				if(prioridad != null && prioridad.ContainsKey(pair.Value.TrackingCode)
				   && prioridad[pair.Value.TrackingCode] != null)
				{
					Tracking tracking	= new Tracking();
					
					// The entry may be a string or a long depending on how the JSON parser stored
					// it; anything else leaves "0", and the network is skipped like an explicit 0.
					var data = "0";
					try 
					{
						data = (string)prioridad[pair.Value.TrackingCode];
					} 
					catch (InvalidCastException){ 
						try {
							data = ((long)prioridad[pair.Value.TrackingCode]).ToString();
						} catch (InvalidCastException){ 
						}
					}

					if(data == "0"){
						continue;
					}

					if(prioridad.ContainsKey("BV") && prioridad["BV"] != null)
					{
						// The unboxing cast needs "BV" stored as a long; any other boxed type
						// throws here.
						tracking.build = (int)(long)prioridad["BV"];
					}
					
					// Single-character data sets force only for "1": "1" gives force true, "7"
					// gives false. Longer data such as "0.5,2" gives force false and values [0.5,
					// 2].
					tracking.force = data.Length == 1 ? data == "1" ? true : false : false;
					if(data.Length > 1)
					{
						// Parsing uses the invariant culture, so "0.5" reads the same on a device
						// whose locale uses a decimal comma; a field that isn't a number throws
						// FormatException.
						tracking.values = Array.ConvertAll(data.Split(','), s => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture));
					}
					
					// Switched on here, before InitializateTracking, because inactive tracking
					// components were registered too.
					pair.Value.Actived 		= true;
					if(webServiceConfig != null)
					{
						if(webServiceConfig.ContainsKey(pair.Value.Key)){
							var config = webServiceConfig[pair.Value.Key] as Dictionary<string, object>;
							pair.Value.InitializateTracking(tracking, config);
						} else {
							pair.Value.InitializateTracking(tracking);
						}
					} else {
						pair.Value.InitializateTracking(tracking);
					}
				}
			}
			
			break;
		}

		m_initializate              = true;

		// The start-up interstitial walks priorityInterstitalOut (type 1), after waiting for the
		// priority response and the first fetch.
		if (showInterstitialInStart) {
			ShowInterstitialIn ();
		}

		// Raised whether or not a network is actually connected.
		if(OnNetworkConnected != null)
		{
			OnNetworkConnected();
		}

	}

	/// <summary>
	/// Asks each registered network with nothing ready to fetch, with no listener. Only the poller
	/// calls it, and only after initialisation, while m_request is false and the priority request
	/// exists.
	/// </summary>
	protected void AutomaticAllFetch()
	{
		foreach(var pair in m_advertisingsInterstitial){
			if(pair.Value.isAvailableInterstitial() == false){
				pair.Value.FetchInterstitial(null);
			}
		}
		
		foreach(var pair in m_advertisingsVideo){
			if(pair.Value.isAvailableVideo() == false){
				pair.Value.FetchVideo(null);
			}
		}	
	}

	/// <summary>
	/// Each key is optional and overwrites its inspector field. Keys run in order, so an exception
	/// halfway through (say, "OC" stored as a string) keeps the earlier ones, sets m_request false
	/// and still opens the gate.
	/// </summary>
	protected void RequestPrioritySucces(string json)
	{
		Debug.Log("Advertising::RequestPrioritySucces() > " + json);
		try 
		{

			var launch = Json.Deserialize (json) as Dictionary<string, object>;
			
			if (launch.ContainsKey ("PRIORIDAD")) {
				
				var list = launch ["PRIORIDAD"] as List<object>;
				
				// An empty list leaves prioridad null but still counts as a received response
				// below.
				if (list.Count > 0) {

					prioridad = list [0] as Dictionary<string, object>;

					// Numbers are unboxed as long and narrowed: "OC": 5 makes every fifth
					// ShowInterstitialPriority call show.
					if(prioridad.ContainsKey("OC") && prioridad["OC"] != null){
						frequencyInterstitial = (int)(long)prioridad["OC"];
					}

					if(prioridad.ContainsKey("OW") && prioridad["OW"] != null){
						// 0 turns the flag off; any other number turns it on.
						enableOfferwall 	= ((long)prioridad["OW"]) == 0 ? false : true;
					}

					if(prioridad.ContainsKey("CA") && prioridad["CA"] != null){
						enableRotationInterstitial 	= ((long)prioridad["CA"]) == 0 ? false : true;
					}

					if(prioridad.ContainsKey("CAV") && prioridad["CAV"] != null){
						enableRotationVideo 	= ((long)prioridad["CAV"]) == 0 ? false : true;
					}

					if(prioridad.ContainsKey("PRIORIDAD") && prioridad["PRIORIDAD"] != null){
						// "3,1,4" becomes [3, 1, 4]. The new array replaces the field, so a show
						// routine already running keeps the list it read.
						priorityInterstital =  Array.ConvertAll(((string)prioridad["PRIORIDAD"]).Split(','), s => int.Parse(s));
					}
					if(prioridad.ContainsKey("ES") && prioridad["ES"] != null){
						priorityInterstitalOut =  Array.ConvertAll(((string)prioridad["ES"]).Split(','), s => int.Parse(s));
					}
					if(prioridad.ContainsKey("PV") && prioridad["PV"] != null){
						priorityVideo =  Array.ConvertAll(((string)prioridad["PV"]).Split(','), s => int.Parse(s));
					}
					if(prioridad.ContainsKey("BGV") && prioridad["BGV"] != null){
						enableBannerGameplay 	= ((long)prioridad["BGV"]) == 0 ? false : true;
					}
				}
				
				m_request  		= true;
				m_waitWebService= true;
				
			} else {
				m_request = false;
				m_waitWebService= true;
			}
			
		} catch (Exception e) {

			// Parse errors are logged only in debug mode; in every case the gate opens and the
			// current values stand.
			if(debugRequestPriority){
				Debug.LogException(e);
			}

			m_request = false;
			m_waitWebService= true;
		}
	}

	/// <summary>
	/// With m_request false, the poller runs AutomaticAllFetch at the next connect or type change.
	/// </summary>
	protected void RequestPriorityFailed(int code)
	{
		Debug.Log("Advertising Request http web service error : " + code);
		m_request = false;
		m_waitWebService= true;
	}


	//********************************************************************************************************** [INTERSTITIAL]
	
	public void ShowInterstitialIn(AdvertisingEvent events = null)
	{
		Debug.Log ("ShowInterstitialIn");

		m_eventShowInterstitial = events;
		StartCoroutine (RoutineShowInterstital (EventInterstitialPriority, 1));
	}
	
	/// <summary>
	/// Same path as ShowInterstitialIn.
	/// </summary>
	public void ShowInterstitialOut(AdvertisingEvent events = null)
	{
		Debug.Log ("ShowInterstitialOut");

		m_eventShowInterstitial = events;
		StartCoroutine (RoutineShowInterstital (EventInterstitialPriority, 1));
	}

	/// <summary>
	/// Offline it quits at once. Online it uses the quitting listener, so the app quits when the ad
	/// fails, is skipped, finishes or closes.
	/// </summary>
	public void ShowInterstitialOutAndQuit(AdvertisingEvent events = null)
	{
		Debug.Log ("ShowInterstitialOutAndQuit");

		m_eventShowInterstitial = events;

		if (isConnectedNetwork()) {
			StartCoroutine (RoutineShowInterstital(EventInterstitialOutAndQuit, 1));
		} else {
			Application.Quit();
		}
	}
	           
	/// <summary>
	/// With frequencyInterstitial 3 and the counter at 0, calls one and two only log; call three
	/// reaches 3, starts the routine over priorityInterstital and resets the counter. A frequency
	/// of 1 or less shows on every call.
	/// </summary>
	public void ShowInterstitialPriority(AdvertisingEvent events = null)
	{
		Debug.Log ("ShowInterstitialPriority");

		m_eventShowInterstitial = events;
		
		m_frequencyInterstitial++;

		if(m_frequencyInterstitial >= frequencyInterstitial)
		{
			StartCoroutine (RoutineShowInterstital(EventInterstitialPriority, 0));
			m_frequencyInterstitial = 0;
		}
		else
		{
			Debug.Log("Advertising::Show() > '"+m_frequencyInterstitial+"'");
		}
	}
	
	/// <summary>
	/// Sets m_cancel and releases the fetch wait, so the waiting routine skips the whole list,
	/// clears m_cancel and sends the caller no Failed.
	/// </summary>
	public void CancelInterstitial()
	{
		if(m_isWaitFechInterstitial == false){
			return;
		}
		
		m_cancel = true;
		FethInterstitial();
	}

	/// <summary>
	/// For each id in turn: skip it if unsupported, ask it to fetch if it has nothing ready,
	/// otherwise advance the rotation, show it and wait for the network's Failed before trying the
	/// next id. Walking off the end of the list sends Failed to the caller.
	/// </summary>
	private IEnumerator RoutineShowInterstital(AdvertisingEvent listener, int type)
	{
		yield return StartCoroutine (WaitWebService ());
		
		yield return StartCoroutine (WaitFetchInterstitial());
		
		int[] list = null;

		if (type == 0) {
			list = priorityInterstital;
		} else if (type == 1) {
			list = priorityInterstitalOut;
		}

		if (m_cancel) 
		{
			Debug.Log ("Cancel ShowInterstitial");
			m_cancel = false;
		} 
		else 
		{
			for (int i = 0; i < list.Length; i++) 
			{
				// With rotation, a 7-entry list and offset 2, i = 0..6 visits indexes 2, 3, 4, 5,
				// 6, 0, 1.
				var index = enableRotationInterstitial ? (i+CurrentPriorityInterstitial)%list.Length : i;
				
				Debug.Log("RoutineShowInterstital::Select() >> " + list[index]);
				
				if(isSupportInterstitial(list[index]))
				{
					if(isAvailableInterstitial(list[index]))
					{

						if(enableRotationInterstitial)
						{
							// The offset moves up by one per show, not to the shown index: with
							// offset 2, indexes 2 and 3 skipped and 4 shown, it becomes 3.
							CurrentPriorityInterstitial = (CurrentPriorityInterstitial+1)%list.Length;
						}
						
						Debug.Log("RoutineShowInterstital::ShowInterstitial() >> " + list[index]);
						ShowInterstitial (listener, list[index]);
					}
					else
					{
						Debug.Log("RoutineShowInterstital::FetchInterstitial() >> " + list[index]);
						FetchInterstitial(null, list[index]);
						continue;
					}
				}
				else
				{
					Debug.Log("RoutineShowInterstital::NotSupport() >> " + list[index]);
					continue;
				}

				yield return StartCoroutine (WaitNextInterstitial());
			}

			if(m_eventShowInterstitial != null && m_eventShowInterstitial.CallbackResult != null)
			{
				m_eventShowInterstitial.CallbackResult(new EventResult(EventTypes.Failed, null));
			}
		}
	}


	// ***************************************************************************************** [DELAY WAIT]
	
	private IEnumerator WaitAdsConfig()
	{
		// These waits check once per frame; yield return 0 resumes on the next frame.
		while (m_waitAdsConfig == false) 
		{
			yield return 0;
		}
	}
	
	private IEnumerator WaitWebService()
	{
		while (m_waitWebService == false) 
		{
			yield return 0;
		}
	}
	
	private IEnumerator WaitNextInterstitial()
	{
		while (m_nextInterstitial == false) 
		{
			yield return 0;
		}
		
		// Consuming the flag makes the next wait need a new Failed. A Failed that came before the
		// wait began is still seen.
		m_nextInterstitial = false;
	}
	
	private IEnumerator WaitFetchInterstitial()
	{
		// Opens the window in which CancelInterstitial is allowed to act.
		m_isWaitFechInterstitial = true;
		while (m_fethInterstitial == false) 
		{
			yield return 0;
		}
		
		m_isWaitFechInterstitial = false;
	}
	
	private void NextInterstitial()
	{
		m_nextInterstitial = true;
	}
	
	private void FethInterstitial()
	{
		m_fethInterstitial = true;
	}
	
	private IEnumerator WaitNextVideo()
	{
		while (m_nextVideo == false) 
		{
			yield return 0;
		}
		
		m_nextVideo = false;
	}
	
	private void NextVideo()
	{
		m_nextVideo = true;
	}
	
	private void FethVideo()
	{
		m_fethVideo = true;
	}

	//********************************************************************************************************** [VIDEO]

	public void ShowVideoPriority(AdvertisingEvent events = null)
	{
		// Same frequency counting as interstitials. The video routine doesn't wait for the
		// priority response or a first fetch, and it gets the priorityVideo array as it stands
		// now.
		m_eventShowVideo = events;
		
		m_frequencyVideo++;
		
		if(m_frequencyVideo >= frequencyVideo)
		{
			StartCoroutine(RoutineShowVideo(EventVideoPriority, priorityVideo));
			m_frequencyVideo = 0;
		}
		else
		{
			Debug.Log("Advertising::ShowVideoPriority() > '"+m_frequencyVideo+"'");
		}
	}
	
	/// <summary>
	/// Unlike interstitials, a show that returns false goes straight to the next id without
	/// waiting. The logs print the list index, not the network id.
	/// </summary>
	private IEnumerator RoutineShowVideo(AdvertisingEvent listener, int[] list)
	{
		for(int i=0; i<list.Length; i++)
		{
			var index = enableRotationVideo ? (i+CurrentPriorityVideo)%list.Length : i;
			
			Debug.Log("RoutineShowVideo::ShowVideo >> " + index);
			
			if(isSupportVideo(list[index]))
			{
				if(isAvailableVideo(list[index]))
				{
					if(enableRotationVideo)
					{
						// Advances the offset the same way as for interstitials: by one per show.
						CurrentPriorityVideo = (CurrentPriorityVideo+1)%list.Length;
					}
					
					Debug.Log("  ShowVideo >> " + index);
					if(ShowVideo (listener, list[index]) == false){
						continue;
					}
				}
				else
				{
					Debug.Log("  FetchInterstitial >> " + index);
					FetchVideo(null, list[index]);
					continue;
				}
			}
			else
			{
				continue;
			}
			
			yield return StartCoroutine(WaitNextVideo());
		}

		if(m_eventShowVideo != null && m_eventShowVideo.CallbackResult != null)
		{
			m_eventShowVideo.CallbackResult(new EventResult(EventTypes.Failed, null));
		}
	}
	
	//********************************************************************************************************** [INTERSTITIAL] 

	public void ShowInterstitial(AdvertisingEvent events = null, int advertisingId = 0)
	{
		Debug.Log("Advertising::ShowInterstitial() > '"+advertisingId+"'");

		// Availability isn't checked here; the show routine checks isAvailableInterstitial before
		// calling.
		if (isConnectedNetwork ()) {
		
			if (isSupportInterstitial (advertisingId)) {
			
				var advertising = m_advertisingsInterstitial [advertisingId];
			
				if (advertising.isInitializer ()) {
					advertising.ShowInterstitial (events);
				} else {
								
					Debug.Log ("Advertising::ShowInterstitial() > Not available advertising '" + advertisingId + "'");
				
					if (advertising.DisabledAutomaticFetchInterstitial == false) {
						advertising.FetchInterstitial (events);
					}
				}
			
			} else {

				Debug.Log ("Advertising::ShowInterstitial() > Not support interstitial '" + advertisingId + "'");
			}
		} else {
			Debug.Log ("Advertising::ShowInterstitial() > Disconnect Network.");
		}
	}
	
	public void FetchInterstitial(AdvertisingEvent events = null, int advertisingId = 0)
	{
		Debug.Log("Advertising::FetchInterstitial() > '"+advertisingId+"'");

		// Unlike FetchVideo, this fetches even when an interstitial is already ready.
		if (isConnectedNetwork ()) {
		
			if (isSupportInterstitial (advertisingId)) {
				var advertising = m_advertisingsInterstitial [advertisingId];
			
				if (advertising.isInitializer ()) {
					advertising.FetchInterstitial (events);
				}
			
			} else {
				Debug.Log ("Advertising::FetchInterstitial() > Not support interstitial '" + advertisingId + "'");
			}
		} else {
			Debug.Log ("Advertising::FetchInterstitial() > Disconnect Network.");
		}
	}

	
	//********************************************************************************************************** [VIDEO]
	
	public bool ShowVideo(AdvertisingEvent events = null, int advertisingId = 0)
	{
		// Returns the network's own result; every other path returns false, including the one that
		// only starts a fetch.
		Debug.Log("Advertising::ShowVideo() > '"+advertisingId+"'");

		if (isConnectedNetwork ()) {
		
			if (isSupportVideo (advertisingId)) {
			
				var advertising = m_advertisingsVideo [advertisingId];
			
				if (advertising.isInitializer ()) {
					return advertising.ShowVideo (events);
				}
				
				Debug.Log ("Advertising::ShowVideo() > Not available advertising '" + advertisingId + "'");
				
				if (advertising.DisabledAutomaticFetchVideo == false) {
					advertising.FetchVideo (events);
				}
			
			} else {
			
				Debug.Log ("Advertising::ShowVideo() > Not support video '" + advertisingId + "'");
			}
		} else {
			Debug.Log ("Advertising::ShowVideo() > Disconnect Network.");
		}

		return false;
	}
	
	public void FetchVideo(AdvertisingEvent events = null, int advertisingId = 0)
	{
		Debug.Log("Advertising::FetchVideo() > '"+advertisingId+"'");

		if (isConnectedNetwork ()) {
		
			if (isSupportVideo (advertisingId)) {
			
				var advertising = m_advertisingsVideo [advertisingId];
			
				// Fetches only for an initialised network with nothing ready.
				if (advertising.isInitializer () && advertising.isAvailableVideo () == false) {
					advertising.FetchVideo (events);
				}
			
			} else {
				Debug.Log ("Advertising::FetchVideo() > Not support video '" + advertisingId + "'");
			}
		} else {
			Debug.Log ("Advertising::FetchVideo() > Disconnect Network.");
		}
	}
	
	
	//********************************************************************************************************** [BANNER] 

	public bool isConfigurateBanner(int advertisingId)
	{
		// isConfigurateBanner, ConfigurateBanner and HideBanner don't check connectivity;
		// FetchBanner and ShowBanner do.
		if (isSupportBanner(advertisingId))
		{
			var advertising = m_advertisingsBanner[advertisingId];
			return advertising.isConfigurateBanner();
		}
		
		return false;
	}
	
	public bool ConfigurateBanner(int advertisingId, AdvertisingEvent events = null)
	{
		Debug.Log("Advertising::ConfigurateBanner() > '"+advertisingId+"'");
		if (isSupportBanner(advertisingId))
		{
			var advertising = m_advertisingsBanner[advertisingId];
			return advertising.ConfigurateBanner(events); 
		}
		else
		{
			Debug.Log("Advertising::ShowBanner() > Not support banner '"+advertisingId+"'");
			return false;
		}
	}
	
	public void FetchBanner(int advertisingId = 0)
	{
		Debug.Log("Advertising::FetchBanner() > '"+advertisingId+"'");
		
		if (isConnectedNetwork ()) {
		
			if (isSupportBanner (advertisingId)) {
			
				var advertising = m_advertisingsBanner [advertisingId];
			
				if (advertising.isConfigurateBanner () && advertising.isAvailableBanner () == false) {
					advertising.FetchBanner ();
				}
			
			} else {
				Debug.Log ("Advertising::FetchBanner() > Not support banner '" + advertisingId + "'");
			}
		} else {
			Debug.Log ("Advertising::FetchBanner() > Disconnect Network.");
		}
	}
	
	public void ShowBanner(int advertisingId = 0)
	{
		Debug.Log("Advertising::ShowBanner() > '"+advertisingId+"'");
		
		if (isConnectedNetwork ()) {

			if (isSupportBanner (advertisingId)) {
			
				var advertising = m_advertisingsBanner [advertisingId];
			
				// With nothing to show it falls back to a fetch unless automatic fetching is
				// disabled, even if the banner was never configured.
				if (advertising.isConfigurateBanner () && advertising.isAvailableBanner ()) {
					advertising.ShowBanner ();
				} else {
				
					Debug.Log ("Advertising::ShowBanner() > Not available advertising '" + advertisingId + "'");
				
					if (advertising.DisabledAutomaticFetchBanner == false) {
						advertising.FetchBanner ();
					}
				}
			
			} else {
			
				Debug.Log ("Advertising::ShowBanner() > Not support banner '" + advertisingId + "'");
			}
		} else {
			Debug.Log ("Advertising::ShowBanner() > Disconnect Network.");
		}
		
	}
	
	public void HideBanner(int advertisingId = 0)
	{
		if (isSupportBanner(advertisingId))
		{
			var advertising = m_advertisingsBanner[advertisingId];
			
			if (advertising.isConfigurateBanner ())
			{
				advertising.HideBanner ();
			}
			else
			{
				Debug.Log("Advertising::ShowBanner() > Not support banner '"+advertisingId+"'");
			}
		}
		else
		{
			Debug.Log("Advertising::ShowBanner() > Not support banner '"+advertisingId+"'");
		}
	}

	//********************************************************************************************************** [TRACKING]
	
	public void Tracking(Tracking tracking, int advertisingId = 0)
	{
		// Manual tracking start: switches the network on and initialises it without any web
		// service config.
		if(isConnectedNetwork() && isSupportTracking(advertisingId))
		{
			var advertising = m_advertisingsTracking[advertisingId];
			advertising.Actived = true;
			advertising.InitializateTracking(tracking);
		}
	}

	//********************************************************************************************************** [STATE]

	public bool isSupportInterstitial(int advertisingId)
	{
		// A negative id, or any call before initialisation creates the map, gives false.
		if (m_advertisingsInterstitial != null && advertisingId >= 0) {
			return m_advertisingsInterstitial.ContainsKey (advertisingId);
		}
		return false;
	}
	
	public bool isSupportVideo(int advertisingId)
	{
		if (m_advertisingsVideo != null && advertisingId >= 0) {
			return m_advertisingsVideo.ContainsKey (advertisingId);
		}
		return false;
	}
	
	public bool isSupportBanner(int advertisingId)
	{
		if (m_advertisingsBanner != null && advertisingId >= 0) {
			return m_advertisingsBanner.ContainsKey (advertisingId);
		}
		return false;
	}
	
	public bool isSupportTracking(int advertisingId)
	{
		if (m_advertisingsTracking != null && advertisingId >= 0) {
			return m_advertisingsTracking.ContainsKey (advertisingId);
		}
		return false;
	}
	
	public bool isAvailableInterstitial(int advertisingId)
	{
		if(isSupportInterstitial(advertisingId)){
			return m_advertisingsInterstitial[advertisingId].isAvailableInterstitial();
		}
		return false;
	}

	/// <summary>
	/// This is true if any registered network has an interstitial ready, whatever the priority
	/// lists say; false before initialisation.
	/// </summary>
	public bool isAvailableInterstitial()
	{
		if (m_advertisingsInterstitial == null) {
			return false;
		}
		foreach(var pair in m_advertisingsInterstitial){
			if(pair.Value.isAvailableInterstitial()){
				return true;
			}
		}
		return false;
	}
	
	public bool isAvailableVideo(int advertisingId)
	{
		if(isSupportVideo(advertisingId)){
			return m_advertisingsVideo[advertisingId].isAvailableVideo();
		}
		
		return false;
	}

	/// <summary>
	/// True if any registered network has a video ready, whatever priorityVideo says; false before
	/// initialisation.
	/// </summary>
	public bool isAvailableVideo()
	{
		if (m_advertisingsVideo == null) {
			return false;
		}
		foreach(var pair in m_advertisingsVideo){
			if(pair.Value.isAvailableVideo()){
				return true;
			}
		}
		return false;
	}
	
	public bool isAvailableBanner(int advertisingId)
	{

		if(isSupportBanner(advertisingId)){
			return m_advertisingsBanner[advertisingId].isAvailableBanner();
		}
		
		return false;
	}

	public bool isShowBanner(int advertisingId)
	{
		if (isSupportBanner (advertisingId)) {
			return m_advertisingsBanner [advertisingId].isShowBanner ();
		}

		return false;
	}


	//********************************************************************************************************** [GET]

	public IAdvertising getAdvertising(int advertisingId) {
		// Null before initialisation creates the map.
		if (m_advertisings != null && m_advertisings.ContainsKey (advertisingId)) {
			return m_advertisings[advertisingId];
		}
		return null;
	}

	//********************************************************************************************************** [CONNECTION]

	public IEnumerator UpdateConnectedNetwork()
	{
		// Three transitions: coming online and a type change while online both maybe fetch and
		// raise OnNetworkConnected; going offline clears m_request and raises
		// OnNetworkDisconnected. m_connection starts false, so being online at start-up raises
		// OnNetworkConnected on the first poll.
		while(true)
		{
			int type = 0;
			var connection = isConnectedNetworkAndType(out type);

            if (!m_connection && connection)
            {
				Debug.Log("Advertising::UpdateConnectedNetwork() > Event Connected/Change Network");

				// After a disconnect cleared m_request, reconnecting fetches for every network
				// with nothing ready, once initialisation is done and the priority request exists.
				if(m_initializate && !m_request && m_requestPriority != null)
				{
					AutomaticAllFetch();
				}

				if(OnNetworkConnected != null)
				{
					OnNetworkConnected();
				}
            }
            else if (m_connection && !connection)
            {
				Debug.Log("Advertising::UpdateConnectedNetwork() > Event Disconnect Network");
				m_request = false;
				if(OnNetworkDisconnected != null)
				{
					OnNetworkDisconnected();
				}
            }
            else if (connection && type != m_connectionType)
            {
				Debug.Log("Advertising::UpdateConnectedNetwork() > Event Connected/Change Network");

				if(m_initializate && !m_request && m_requestPriority != null)
				{
					AutomaticAllFetch();
				}
				
				if(OnNetworkConnected != null)
				{
					OnNetworkConnected();
				}
            }
            
            // Stored after the comparisons so the next poll compares against this one.
            m_connection 	= connection;
			m_connectionType= type;
                      
			yield return new WaitForSeconds(updateStateNetwork);
			yield return new WaitForEndOfFrame();
		}
	}
	
	private bool isConnectedNetworkAndType(out int type)
	{
		var network = Connectivity.getActiveNetworkInfo();
		// With no active network info the type is 0.
		type = network != null ? network.getType() : 0;
		return Connectivity.isNetworkConnected();
	}

	private bool isConnectedNetwork()
	{
		return Connectivity.isNetworkConnected();
	}
}

}
