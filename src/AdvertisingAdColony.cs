using UnityEngine;
using System.Collections.Generic;


namespace Plugin
{
        /// <summary>
        /// Requires the shared Advertising component on the same object; Id comes from its ADCOLONY
        /// constant.
        /// </summary>
        [RequireComponent(typeof(global::Plugin.Advertising))]
        public class AdvertisingAdColony : SingletonDontDestroy<AdvertisingAdColony>, IAdvertising, IAdvertisingVideo
        {
                /// <summary>
                /// Serialized switch read by Initializate; EnabledVideo reads and writes this same
                /// field, so turning video off also deactivates the component.
                /// </summary>
                public bool actived;

                public string AdColonyVersion = "version:1.0,store:google";
                public string AdColonyAppId = "appxxxxxxxxxxxxxxxxx";
                public string AdColonyZoneId = "vzxxxxxxxxxxxxxxxxxx";

                /// <summary>
                /// Matches the Advertising.ADCOLONY constant so the shared Advertising component
                /// can route calls to this adapter by number.
                /// </summary>
                private int id = Advertising.ADCOLONY;
                private bool m_available = false;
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
                        get { return "adcolony"; }
                }
                /// <summary>
                /// Gets or sets a value indicating whether this <see cref="AdvertisingAdColony"/> actived.
                /// </summary>
                /// <value><c>true</c> if actived; otherwise, <c>false</c>.</value>
                public bool Actived
                {
                        get { return this.actived; }
                        set { this.actived = value; }
                }
                /// <summary>
                /// Gets or sets a value indicating whether this <see cref="AdvertisingAdColony"/> disabled automatic fetch video.
                /// </summary>
                /// <value><c>true</c> if disabled automatic fetch video; otherwise, <c>false</c>.</value>
                public bool DisabledAutomaticFetchVideo
                {
                        // Always reports automatic video fetch as disabled; the setter ignores the
                        // value, so nothing fetches a video without an explicit FetchVideo call.
                        get { return true; }
                        set { return; }
                }
                /// <summary>
                /// Gets or sets a value indicating if this <see cref="AdvertisingAdColony"/> is enabling video.
                /// </summary>
                /// <value><c>true</c> if enabled video; otherwise, <c>false</c>.</value>
                public bool EnabledVideo
                {
                        get { return this.actived; }
                        set { this.actived = value; }
                }

                /// <summary>
                /// Initializate Advertising Adcolony with Event AdvertisingEvent and configuration Dictionary 
                /// </summary>
                /// <summary>
                /// Initializate the specified e and config.
                /// </summary>
                /// <param name="e">Event AdvertisingEvent</param>
                /// <param name="config">Configuration dictionary</param>
                public void Initializate(AdvertisingEvent e, Dictionary<string, object> config)
                {
                        Debug.Log("AdvertisingAdColony::Initializate(config)");
                        if (config != null)
                        {
                                // Config keys "appID" and "zoneID" override the inspector values
                                // only when present; a missing key keeps the serialized default.
                                this.AdColonyAppId = config.ContainsKey("appID") ? config["appID"].ToString() : this.AdColonyAppId; 
                                this.AdColonyZoneId = config.ContainsKey("zoneID") ? config["zoneID"].ToString() : this.AdColonyZoneId; 
                        }
                        // Runs after the config overrides so the ids are final before
                        // initialization.
                        this.Initializate(e);
                }
                /// <summary>
                /// Initializate the specified with Event AdvertisingEvent e.
                /// </summary>
                /// <param name="e">Event AdvertisingEvent</param>
                public void Initializate(AdvertisingEvent e)
                {
                        this.m_eventAdvertising = e;
                        // Even when active this only logs; m_initializer is never set here, so
                        // isInitializer stays false.
                        if (this.actived)
                        {
                                Debug.Log("AdvertisingAdColony::Initializate()");
                                Debug.Log("AdvertisingAdColony DISABLED MACRO");
                        }
                }
                /// <summary>
                /// Is initializer.
                /// </summary>
                public bool isInitializer()
                {
                        return this.m_initializer;
                }
                /// <summary>
                /// Show video
                /// </summary>
                /// <param name="e">Event AdvertisingEvent</param>
                public bool ShowVideo(AdvertisingEvent e = null)
                {
                        // A null event keeps the previously stored listener, so later callbacks
                        // still reach the last caller that passed one.
                        if (e != null)
                        {
                                this.m_event = e;
                        }
                        // Always reports that no video was shown, whatever the state.
                        return false;
                }
                /// <summary>
                /// Fetch new video
                /// </summary>
                /// <param name="e">Event AdvertisingEvent</param>
                public void FetchVideo(AdvertisingEvent e = null)
                {
                        if (e != null)
                        {
                                this.m_event = e;
                        }
                }
                /// <summary>
                /// Determines whether this instance is available video.
                /// </summary>
                /// <returns><c>true</c> if this instance is available video; otherwise, <c>false</c>.</returns>
                public bool isAvailableVideo()
                {
                        // Always false, so callers never see a video as ready from this adapter.
                        return false;
                }
                /// <summary>
                /// Raises the on video finished event
                /// </summary>
                /// <param name="ad_shown">If set to <c>true</c> ad_shown.</param>
                public void OnVideoFinished(bool ad_shown)
                {
                        // Emits Finished or Failed first and then Closed, so a listener always
                        // receives the outcome before the close.
                        if (this.m_event != null && this.m_event.CallbackResult != null)
                        {
                                // Lanzamos eventos secundarios
                                this.m_event.CallbackResult(ad_shown ? new EventResult(EventTypes.Finished, this) : new EventResult(EventTypes.Failed, this));
                                this.m_event.CallbackResult(new EventResult(EventTypes.Closed, this));
                        }
                }
                /// <summary>
                /// Raises the on video started event
                /// </summary>
                public void OnVideoStarted()
                {
                        if (this.m_event != null && this.m_event.CallbackResult != null)
                        {
                                this.m_event.CallbackResult(new EventResult(EventTypes.Opened, this));
                        }
                }
                /// <summary>
                /// On Ad Availability change
                /// </summary>
                /// <param name="availability">If set to <c>true</c> availability.</param>
                /// <param name="zoneId">Zone identifier.</param>
                public void OnAdAvailabilityChange(bool availability, string zoneId)
                {
                        // Availability counts only for the configured zone; an event for any other
                        // zone clears the flag and reports FetchFailed.
                        this.m_available = availability && zoneId == this.AdColonyZoneId;

                        if (this.m_event != null && this.m_event.CallbackResult != null)
                        {
                                this.m_event.CallbackResult(this.m_available ? new EventResult(EventTypes.FetchSuccess, this) : new EventResult(EventTypes.FetchFailed, this));
                        }
                }
        }
}
