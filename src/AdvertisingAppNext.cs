using UnityEngine;
using System.Collections.Generic;


namespace Plugin
{
        /// <summary>
        /// Requires the shared Advertising component; this adapter only provides tracking and
        /// ignores the config dictionary.
        /// </summary>
        [RequireComponent(typeof(global::Plugin.Advertising))]
        public class AdvertisingAppNext : SingletonDontDestroy<AdvertisingAppNext>, IAdvertising, IAdvertisingTracking
        {
                [Header(" * AppNext se activa según el WebService.")]

                [Header("Configuration Advertising AppNext:")]
                protected bool actived;

                private int id = Advertising.APPNEXT;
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
                        get { return "appnext"; }
                }
                /// <summary>
                /// Gets the tracking code.
                /// </summary>
                /// <value>The tracking code.</value>
                public string TrackingCode
                {
                        // Fixed code this adapter reports for tracking.
                        get { return "AN2"; }
                }
                /// <summary>
                /// Gets or sets a value indicating whether this <see cref="AdvertisingAppNext"/> actived.
                /// </summary>
                /// <value><c>true</c> if actived; otherwise, <c>false</c>.</value>
                public bool Actived
                {
                        get { return this.actived; }
                        set { this.actived = value; }
                }

                /// <summary>
                /// Initializate Advertising AppNext with Event AdvertisingEvent and configuration Dictionary 
                /// </summary>
                /// <summary>
                /// Initializate the specified e and config.
                /// </summary>
                /// <param name="e">Event AdvertisingEvent</param>
                /// <param name="config">Configuration dictionary</param>
                public void Initializate(AdvertisingEvent e, Dictionary<string, object> config)
                {
                        Debug.Log("AdvertisingAppNext::Initializate(config)");
                        this.Initializate(e);
                }
                /// <summary>
                /// Initializate the specified with Event AdvertisingEvent e.
                /// </summary>
                /// <param name="e">Event AdvertisingEvent</param>
                public void Initializate(AdvertisingEvent e)
                {
                        // AppNext not have tradicional initializate, configure server request in tracking.
                }
                /// <summary>
                /// Initializate Tracking AppNext
                /// </summary>
                /// <param name="tracking">> Tracking</param>
                public void InitializateTracking(Tracking tracking, Dictionary<string, object> config)
                {
                        // Passes a null event, so tracking setup stores no advertising listener.
                        this.Initializate(null, config);
                        this.InitializateTracking(tracking);
                }
                /// <summary>
                /// Initializate Tracking AppNext with tracking
                /// </summary>
                /// <param name="tracking">> Tracking</param>
                public void InitializateTracking(Tracking tracking)
                {
                        // Only logs; no tracking is started.
                        Debug.Log("AdvertisingAppNext DISABLED MACRO");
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
                        Debug.Log("WebService::RequestAppNextSucces() > " + json);
                }
                /// <summary>
                /// Callback request failed
                /// </summary>
                /// <param name="code">> Error code</param>
                protected void RequestFailed(int code)
                {
                        Debug.Log("WebService::RequestAppNextFailed() > " + "http web service error : " + code);
                }
        }
}
