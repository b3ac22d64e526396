using UnityEngine;
using System.Collections.Generic;


namespace Plugin
{
        /// <summary>
        /// Requires the shared Advertising component; this adapter serves tracking only.
        /// </summary>
        [RequireComponent(typeof(global::Plugin.Advertising))]
        public class AdvertisingAppsFlyer : SingletonDontDestroy<AdvertisingAppsFlyer>, IAdvertising, IAdvertisingTracking
        {
                [Header(" * AppsFlyer se activa según el WebService.")]

                [Header("Configuration Advertising AppsFlyer:")]
                protected bool actived;
                public string AppsFlyerDevKey = "xxxxxxxxxxxxxxxxx";

                private int id = Advertising.APPSFLYER;
                private bool m_initializer = false;
                private AdvertisingEvent m_eventAdvertising = null;
                private AdvertisingEvent m_event = null;

                /// <summary>
                /// Gets the id.
                /// </summary>
                /// <value>>The identifier.</value>
                public int Id
                {
                        get { return this.id; }
                }
                /// <summary>
                /// Gets the key.
                /// </summary>
                /// <value>>The key.</value>
                public string Key
                {
                        get { return "appfly"; }
                }
                /// <summary>
                /// Gets the tracking code.
                /// </summary>
                /// <value>The tracking code.</value>
                public string TrackingCode
                {
                        // Fixed code this adapter reports for tracking.
                        get { return "AF2"; }
                }
                /// <summary>
                /// Gets or sets a value indicating whether this <see cref="AdvertisingAppsFlyer"/> actived.
                /// </summary>
                /// <value><c>true</c> if actived; otherwise, <c>false</c>.</value>
                public bool Actived
                {
                        get { return this.actived; }
                        set { this.actived = value; }
                }

                /// <summary>
                /// Initializate Advertising AppsFlyer with Event AdvertisingEvent and configuration Dictionary 
                /// </summary>
                /// <summary>
                /// Initializate the specified e and config.
                /// </summary>
                /// <param name="e">Event AdvertisingEvent</param>
                /// <param name="config">Configuration dictionary</param>
                public void Initializate(AdvertisingEvent e, Dictionary<string, object> config)
                {
                        Debug.Log("AdvertisingAppsFlyer::Initializate(config)");
                        if (config != null)
                        {
                                // The dev key is read from the "devKey" config key and left
                                // unchanged when that key is missing.
                                this.AppsFlyerDevKey = config.ContainsKey("devKey") ? config["devKey"].ToString() : this.AppsFlyerDevKey; 
                        }
                        this.Initializate(e);
                }
                /// <summary>
                /// Initializate the specified with Event AdvertisingEvent e.
                /// </summary>
                /// <param name="e">Event AdvertisingEvent</param>
                public void Initializate(AdvertisingEvent e)
                {
                        // No aplica
                }
                /// <summary>
                /// Initializate Tracking AppsFlyer
                /// </summary>
                /// <param name="tracking">> Tracking</param>
                public void InitializateTracking(Tracking tracking, Dictionary<string, object> config)
                {
                        // Passes a null event; the config call only updates the dev key.
                        this.Initializate(null, config);
                        this.InitializateTracking(tracking);
                }
                /// <summary>
                /// Initializate Tracking AppsFlyer with tracking
                /// </summary>
                /// <param name="tracking">> Tracking</param>
                public void InitializateTracking(Tracking tracking)
                {
                        // Only logs; no tracking is started and the dev key is not used here.
                        Debug.Log("AdvertisingAppsFlyer DISABLED MACRO");
                }
                /// <summary>
                /// Is initializer.
                /// </summary>
                public bool isInitializer()
                {
                        // There isn't "initializate" call for plugin
                        return false;
                }

                /// <summary>
                /// Callback request success
                /// </summary>
                /// <param name="json">> JSON</param>
                protected void RequestSucces(string json)
                {
                        Debug.Log("WebService::RequestAppsFlyerSucces() > " + json);
                }
                /// <summary>
                /// Callback request failed
                /// </summary>
                /// <param name="code">> Error code</param>
                protected void RequestFailed(int code)
                {
                        Debug.Log("WebService::RequestAppsFlyerFailed() > " + "http web service error : " + code);
                }
        }
}
