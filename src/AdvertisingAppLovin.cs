/*
 * Connects the AppLovin network to the shared Advertising component as an interstitial and video
 * provider, kept alive across scene loads as a singleton. Initializate copies the SDK and report
 * keys from an optional config dictionary, then stores the general event and only logs when
 * actived is set. The show and fetch methods mostly record the caller's AdvertisingEvent so later
 * callbacks have somewhere to go. onAppLovinEventReceived is the single entry point for network
 * notifications: it turns each event name into EventResult callbacks on the stored interstitial or
 * video event. The two finished flags carry state from a click or reward notice to the following
 * hide notice, which decides whether Skipped is reported before Closed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Plugin
{
	[RequireComponent(typeof(global::Plugin.Advertising))]
	public class AdvertisingAppLovin : SingletonDontDestroy<AdvertisingAppLovin>, IAdvertising, IAdvertisingInterstitial, IAdvertisingVideo
	{
                /// <summary>
                /// Both Header attributes, this one and the next, attach to actived, so they appear
                /// stacked above it in the Inspector.
                /// </summary>
                [Header(" * La activación del Test Mode se realiza desde la web.")]

                [Header("Configuration Advertising AppLovin:")]
                public bool actived;
                /// <summary>
                /// Checked when a HIDDENINTER event arrives; when false, FetchInterstitial runs
                /// again before the close callbacks.
                /// </summary>
                public bool disabledAutomaticFetchInterstitial;
                /// <summary>
                /// Checked when a HIDDENREWARDED event arrives; when false, FetchVideo runs again
                /// before the close callbacks.
                /// </summary>
                public bool disabledAutomaticFetchVideo;

                [Space(10)]
                [Header("Configuration Advertising Enabled:")]
                public bool enabledInterstitial;
                public bool enabledVideo;

                /// <summary>
                /// Overwritten by the config entry "appID" when Initializate receives a config that
                /// contains it; otherwise the Inspector value is kept.
                /// </summary>
                public string AppLovinSdkKey = "xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx";
                /// <summary>
                /// Overwritten by the config entry "reportKey" in the same way.
                /// </summary>
                public string AppLovinReportKey = "xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx";

                /// <summary>
                /// Returned through Id so the Advertising component can address this provider by
                /// number.
                /// </summary>
                private int id = Advertising.APPLOVIN;
                /// <summary>
                /// Set to true by a REWARDOVERQUOTA event and not cleared anywhere in this class.
                /// </summary>
                private bool m_videoOverQuota = false;
                /// <summary>
                /// Reported through isInitializer.
                /// </summary>
                private bool m_initializer = false;
                /// <summary>
                /// True between a CLICKED event and the next HIDDENINTER; when it is still false at
                /// HIDDENINTER, the interstitial is reported as Skipped.
                /// </summary>
                private bool m_finishedInterstinal = false;
                /// <summary>
                /// True between a REWARDAPPROVEDINFO event and the next HIDDENREWARDED; it decides
                /// Skipped for the video in the same way.
                /// </summary>
                private bool m_finishedVideo = false;
                /// <summary>
                /// Stored by Initializate even when the provider is not actived.
                /// </summary>
                private AdvertisingEvent m_eventAdvertising = null;
                /// <summary>
                /// Receives every interstitial callback; replaced only when ShowInterstitial or
                /// FetchInterstitial is given a non-null event.
                /// </summary>
                private AdvertisingEvent m_eventInterstitial = null;
                /// <summary>
                /// Receives every video callback; replaced only when ShowVideo or FetchVideo is
                /// given a non-null event.
                /// </summary>
                private AdvertisingEvent m_eventVideo = null;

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
                        get { return "applovin"; }
                }
                /// <summary>
                /// Gets or sets a value indicating whether this <see cref="AdvertisingAppLovin"/> actived.
                /// </summary>
                /// <value><c>true</c> if actived; otherwise, <c>false</c>.</value>
                public bool Actived
                {
                        get { return this.actived; }
                        set { this.actived = value; }
                }
                /// <summary>
                /// Gets or sets a value indicating whether this interestitial <see cref="AdvertisingAppLovin"/> disabled automatic fetch interstitial.
                /// </summary>
                /// <value><c>true</c> if disabled automatic fetch interstitial; otherwise, <c>false</c>.</value>
                public bool DisabledAutomaticFetchInterstitial
                {
                        get { return this.disabledAutomaticFetchInterstitial; }
                        set { this.disabledAutomaticFetchInterstitial = value; }
                }
                /// <summary>
                /// Gets or sets a value indicating whether this video <see cref="AdvertisingAppLovin"/> disabled automatic fetch video.
                /// </summary>
                /// <value><c>true</c> if disabled automatic fetch video; otherwise, <c>false</c>.</value>
                public bool DisabledAutomaticFetchVideo
                {
                        get { return this.disabledAutomaticFetchVideo; }
                        set { this.disabledAutomaticFetchVideo = value; }
                }
                /// <summary>
                /// Gets or sets a value indicating whether this interestitial <see cref="AdvertisingAppLovin"/> is enabling interestitial.
                /// </summary>
                /// <value><c>true</c> if enabled interestitial; otherwise, <c>false</c>.</value>
                public bool EnabledInterstitial
                {
                        get { return this.enabledInterstitial; }
                        set { this.enabledInterstitial = value; }
                }
                /// <summary>
                /// Gets or sets a value indicating if this <see cref="AdvertisingAppLovin"/> is enabling video.
                /// </summary>
                /// <value><c>true</c> if enabled video; otherwise, <c>false</c>.</value>
                public bool EnabledVideo
                {
                        get { return this.enabledVideo; }
                        set { this.enabledVideo = value; }
                }

                /// <summary>
                /// Initializate Advertising AppLovin with Event AdvertisingEvent and configuration Dictionary 
                /// </summary>
                /// <summary>
                /// Initializate the specified e and config.
                /// </summary>
                /// <param name="e">Event AdvertisingEvent</param>
                /// <param name="config">Configuration dictionary</param>
                public void Initializate(AdvertisingEvent e, Dictionary<string, object> config)
                {
                        Debug.Log("AdvertisingAppLovin::Initializate(config)");
                        // A null config leaves both keys unchanged, and a missing key keeps only
                        // that one field. Each value goes through ToString, so a present key with
                        // a null value would throw.
                        if (config != null)
                        {
                                this.AppLovinSdkKey = config.ContainsKey("appID") ? config["appID"].ToString() : this.AppLovinSdkKey; 
                                this.AppLovinReportKey = config.ContainsKey("reportKey") ? config["reportKey"].ToString() : this.AppLovinReportKey; 
                        }
                        // Hands off to the single-argument overload, so both entry points store
                        // the event in the same way.
                        this.Initializate(e);
                }
                /// <summary>
                /// Initializate the specified with Event AdvertisingEvent e.
                /// </summary>
                /// <param name="e">Event AdvertisingEvent</param>
                public void Initializate(AdvertisingEvent e)
                {
                        this.m_eventAdvertising = e;
                        // The event is stored above whether or not the provider is actived; only
                        // the logging depends on it.
                        if (this.actived)
                        {
                                Debug.Log("AdvertisingAppLovin::Initializate()");
                                Debug.Log("AdvertisingAppLovin DISABLED MACRO");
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
                /// Show interstitial
                /// </summary>
                /// <param name="e">Event AdvertisingEvent</param>
                public bool ShowInterstitial(AdvertisingEvent e = null)
                {
                        Debug.Log("AdvertisingAppLovin::ShowInterstitial()");
                        // The event is kept even though false is returned, so later notifications
                        // reach this caller.
                        if (e != null)
                        {
                                this.m_eventInterstitial = e;
                        }
                        return false;
                }
                /// <summary>
                /// Fetch new interstitial
                /// </summary>
                /// <param name="e">Event AdvertisingEvent</param>
                public void FetchInterstitial(AdvertisingEvent e = null)
                {
                        // A null argument keeps the previous callback. The automatic refetch after
                        // a hide relies on this so the callback is not dropped.
                        if (e != null)
                        {
                                this.m_eventInterstitial = e;
                        }
                        Debug.Log("AdvertisingAppLovin::FetchInterstitial()");
                }
                /// <summary>
                /// Determines whether this instance is available interstitial.
                /// </summary>
                /// <returns><c>true</c> if this instance is available interstitial; otherwise, <c>false</c>.</returns>
                public bool isAvailableInterstitial()
                {
                        return false;
                }
                /// <summary>
                /// Show video
                /// </summary>
                /// <param name="e">Event AdvertisingEvent</param>
                public bool ShowVideo(AdvertisingEvent e = null)
                {
                        Debug.Log("AdvertisingAppLovin::ShowVideo()");
                        if (e != null)
                        {
                                this.m_eventVideo = e;
                        }
                        return false;
                }
                /// <summary>
                /// Fetch new video
                /// </summary>
                /// <param name="e">Event AdvertisingEvent</param>
                public void FetchVideo(AdvertisingEvent e = null)
                {
                        // Same rule as FetchInterstitial: only a non-null event replaces the
                        // stored video callback.
                        if (e != null)
                        {
                                this.m_eventVideo = e;
                        }
                        Debug.Log("AdvertisingAppLovin::FetchVideo()");
                }
                /// <summary>
                /// Determines whether this instance is available video.
                /// </summary>
                /// <returns><c>true</c> if this instance is available video; otherwise, <c>false</c>.</returns>
                public bool isAvailableVideo()
                {
                        return false;
                }

                /// <summary>
                /// AppLovin event listener
                /// </summary>
                public void onAppLovinEventReceived(string ev)
                {
                        // Interstitial
                        if (ev.Contains("DISPLAYEDINTER"))
                        {
                                // Each check in this method is a separate if, not else-if. A
                                // string that matches several names fires every matching branch in
                                // order. ev must not be null, because the first Contains call
                                // would throw on it.
                                Debug.Log("AdvertisingAppLovin::ShowInterstitial() > event received");
                                if (this.m_eventInterstitial != null && this.m_eventInterstitial.CallbackResult != null)
                                {
                                        this.m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Opened, this));
                                }
                        }
                        // Worked sequence: DISPLAYEDINTER gives Opened; if CLICKED comes next, the
                        // flag becomes true and Finished is sent; HIDDENINTER then sends only
                        // Closed. Without CLICKED, HIDDENINTER sends Skipped and then Closed.
                        if (ev.Contains("HIDDENINTER"))
                        {
                                Debug.Log("AdvertisingAppLovin::LoadedInterstitial() > event received");
                                // The refetch runs before the close callbacks and passes no event,
                                // so the callback stored above still receives Skipped and Closed.
                                if (!this.disabledAutomaticFetchInterstitial)
                                {
                                        this.FetchInterstitial();
                                }
                                if (this.m_eventInterstitial != null && this.m_eventInterstitial.CallbackResult != null)
                                {
                                        if (!this.m_finishedInterstinal)
                                        {
                                                this.m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Skipped, this));
                                        }
                                        this.m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Closed, this));
                                }
                                // The flag is cleared after every hide, even when no callback is
                                // registered, so each new interstitial starts out counted as
                                // skipped.
                                this.m_finishedInterstinal = false;
                        }
                        if (ev.Contains("LOADEDINTER"))
                        {
                                Debug.Log("AdvertisingAppLovin::Interstitial::LoadedInterstitial() > event received");
                                if (this.m_eventInterstitial != null && this.m_eventInterstitial.CallbackResult != null)
                                {
                                        this.m_eventInterstitial.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
                                }
                        }
                        // Exact match, unlike the substring tests used for most other names. A
                        // longer string that contains this name does not trigger FetchFailed here.
                        if (ev.Equals("LOADINTERFAILED"))
                        {
                                if (this.m_eventInterstitial != null && this.m_eventInterstitial.CallbackResult != null)
                                {
                                        this.m_eventInterstitial.CallbackResult(new EventResult(EventTypes.FetchFailed, this));
                                }
                        }
                        // Also exact. The click is what marks the interstitial as finished, and
                        // the flag is set only when a callback is registered to receive Finished.
                        if (ev.Equals("CLICKED"))
                        {
                                if(this.m_eventInterstitial != null && this.m_eventInterstitial.CallbackResult != null)
                                {
                                        // Ad ha finishado view
                                        this.m_finishedInterstinal = true;
                                        this.m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Finished, this));
                                }
                        }
                        // Video interstitial/Incentivized
                        if (ev.Contains("REWARDOVERQUOTA"))
                        {
                                // The flag is set whether or not a video callback exists;
                                // FetchFailed goes out only when one does.
                                Debug.Log("AdvertisingAppLovin::Video::RewardedOverQuota() > event received");
                                // Nos marcamos el flag usado para mostrar video incitativo siempre
                                this.m_videoOverQuota = true;

                                // Lanzamos un evento de fetchFailed, no se va a mostrar video de ningún tipo
                                if (this.m_eventVideo != null && this.m_eventVideo.CallbackResult != null)
                                {
                                        this.m_eventVideo.CallbackResult(new EventResult(EventTypes.FetchFailed, this));
                                }
                        }
                        if (ev.Contains("REWARDAPPROVEDINFO"))
                        {
                                Debug.Log("AdvertisingAppLovin::Video::RewardedAprovedInfo() > event received");
                                // The reward notice is what separates a finished video from a
                                // skipped one; it sets the flag only when a callback is
                                // registered.
                                if (this.m_eventVideo != null && this.m_eventVideo.CallbackResult != null)
				{
                                        // Hemos finalizado el video no podemos distinguir entre comodin o video normal.
                                        this.m_finishedVideo = true;
                                        this.m_eventVideo.CallbackResult(new EventResult(EventTypes.Finished, this));
				}
                        }
                        // "LOADREWARDEDFAILED" does not contain this name, so a failed load does
                        // not also report FetchSuccess.
                        if (ev.Contains("LOADEDREWARDED"))
                        {
                                Debug.Log("AdvertisingAppLovin::Video::LoadedRewarded() > event received");
                                if (this.m_eventVideo != null && this.m_eventVideo.CallbackResult != null)
                                {
                                        this.m_eventVideo.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
                                }
                        }
                        if (ev.Contains("LOADREWARDEDFAILED"))
                        {
                                Debug.Log("AdvertisingAppLovin::Video::LoadedRewardedFailed() > event received");
                                if (this.m_eventVideo != null && this.m_eventVideo.CallbackResult != null)
                                {
                                        this.m_eventVideo.CallbackResult(new EventResult(EventTypes.FetchFailed, this));
                                }
                        }
                        if (ev.Contains("HIDDENREWARDED"))
                        {
                                Debug.Log("AdvertisingAppLovin::Video::HiddenRewarded() > event received");

                                // As with interstitials, the refetch comes first and passes no
                                // event, so the stored video callback is kept for the results
                                // below.
                                if (!this.disabledAutomaticFetchVideo)
                                {
                                        this.FetchVideo();
                                }
                                if (this.m_eventVideo != null && this.m_eventVideo.CallbackResult != null)
                                {
                                        if (!this.m_finishedVideo)
                                        {
                                                this.m_eventVideo.CallbackResult(new EventResult(EventTypes.Skipped, this));
                                        }
                                        this.m_eventVideo.CallbackResult(new EventResult(EventTypes.Closed, this));
                                }
                                // Reset after every hide, so the next video is reported as Skipped
                                // unless REWARDAPPROVEDINFO arrives first.
                                this.m_finishedVideo = false; 
                        }
                }
	}
}
