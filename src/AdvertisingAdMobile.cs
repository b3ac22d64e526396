using UnityEngine;
using System.Collections.Generic;

using System;

using GoogleMobileAds.Api;

namespace Plugin
{
    /// <summary>
    /// Requires the shared Advertising component, which this class calls back into for banner setup
    /// and display.
    /// </summary>
    [RequireComponent(typeof(global::Plugin.Advertising))]
    public class AdvertisingAdMobile : SingletonDontDestroy<AdvertisingAdMobile>, IAdvertising, IAdvertisingBanner, IAdvertisingInterstitial
    {
        [Header("Configuration Advertising AdMobile:")]
        public bool actived;
        public bool disabledAutomaticFetchInterstitial;
        public bool disabledAutomaticFetchBanner;
        /// <summary>
        /// When true, a shown banner pads the game view by its height so the two don't overlap; see
        /// updateOverlap.
        /// </summary>
        public bool disabledOverlapBanner;
        /// <summary>
        /// Cast to AdPosition when the banner is built, so its values must line up with
        /// AdPosition's.
        /// </summary>
        public BannerPosition positionBanner;

        // Requeridos, multianuncio
        public string AdMobileBannerId = "ca-app-pub-xxxxxxxxxxxxxxxx/hhhhhhhhhh"; // Media aplication
        public string AdMobileInterstitialId = "ca-app-pub-xxxxxxxxxxxxxxxx/hhhhhhhhhh"; // Media aplication

        [Space(10)]
        [Header("Configuration Advertising Enabled:")]
        public bool enabledInterstitial;
        public bool enabledBanner;

        [Header("Configuration Test Device:")]
        [Space(10)]
        public bool AdMobileEnabledTestDevice;
        /// <summary>
        /// Used only when AdMobileEnabledTestDevice is set; must not be null then, or the foreach
        /// in Initializate throws.
        /// </summary>
        public string[] AdMobileTestDevices;

        protected AdSize sizeBanner = AdSize.Banner;
        /// <summary>
        /// Set when the user leaves the app from an interstitial; decides on close whether Skipped
        /// is reported, then is reset.
        /// </summary>
        private bool m_finished = false;

        [Header("Show:")]
        public bool showBannerInStart = true;

        private int id = Advertising.ADMOBILE;
        private bool m_initializer = false;
        private AdvertisingEvent m_eventAdvertising = null;
        private AdvertisingEvent m_eventInterstitial = null;
        private AdvertisingEvent m_eventBanner = null;
        // Banner
        private AdvertisingEvent EventBanners = new AdvertisingEvent { CallbackResult = (e) =>
            {
                // Only FetchSuccess matters here: the first successful banner load shows it,
                // unless the Advertising component already reports it shown.
                switch(e.EventType)
                {
                    case EventTypes.FetchSuccess:
                        if(!Advertising.Instance.isShowBanner(Advertising.ADMOBILE))
                            Advertising.Instance.ShowBanner(Advertising.ADMOBILE);
                        break;
                }
            }
        };
        private bool m_availableBanner = false;
        private bool m_showBanner = false;
        private BannerView m_banner = null;
        private InterstitialAd m_interstitial = null;
        /// <summary>
        /// Built in Initializate; fetch methods call Build on it, so they need Initializate to have
        /// run while actived.
        /// </summary>
        private AdRequest.Builder m_adMobileBuilder;

        private static Action<EventResult> so; 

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
            get { return "Admob"; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="AdvertisingAdMobile"/> actived.
        /// </summary>
        /// <value><c>true</c> if actived; otherwise, <c>false</c>.</value>
        public bool Actived
        {
            get { return this.actived; }
            set { this.actived = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this interestitial <see cref="AdvertisingAdMobile"/> disabled automatic fetch interstitial.
        /// </summary>
        /// <value><c>true</c> if disabled automatic fetch interstitial; otherwise, <c>false</c>.</value>
        public bool DisabledAutomaticFetchInterstitial
        {
            get { return this.disabledAutomaticFetchInterstitial; }
            set { this.disabledAutomaticFetchInterstitial = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this banner <see cref="AdvertisingAdMobile"/> disabled automatic fetch banner.
        /// </summary>
        /// <value><c>true</c> if disabled automatic fetch banner; otherwise, <c>false</c>.</value>
        public bool DisabledAutomaticFetchBanner
        {
            get { return this.disabledAutomaticFetchBanner; }
            set { this.disabledAutomaticFetchBanner = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this banner <see cref="AdvertisingAdMobile"/> disabled overlap banner.
        /// </summary>
        /// <value><c>true</c> if disabled overlap banner; otherwise, <c>false</c>.</value>
        public bool DisabledOverlapBanner
        {
            get { return this.disabledOverlapBanner; }
            set 
            {
                this.disabledOverlapBanner = value;
                // Reapplies padding at once so toggling overlap takes effect on a banner that is
                // already showing.
                updateOverlap();
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this interestitial <see cref="AdvertisingAdMobile"/> is enabling interestitial.
        /// </summary>
        /// <value><c>true</c> if enabled interestitial; otherwise, <c>false</c>.</value>
        public bool EnabledInterstitial
        {
            get { return this.enabledInterstitial; }
            set { this.enabledInterstitial = value;
                // Creates the interstitial late if it is enabled after initialization; the null
                // check keeps a second one from being created.
                if (this.actived && this.enabledInterstitial && 
                    this.m_initializer &&  this.m_interstitial == null)
                {
                    this.InitializateInterestinal();
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this banner <see cref="AdvertisingAdMobile"/> is enabling banner.
        /// </summary>
        /// <value><c>true</c> if enabled banner; otherwise, <c>false</c>.</value>
        public bool EnabledBanner
        {
            get { return this.enabledBanner; }
            set { this.enabledBanner = value; }
        }

        /// <summary>
        /// Initializate Advertising AdMobile with Event AdvertisingEvent and configuration Dictionary 
        /// </summary>
        /// <param name="e">Event AdvertisingEvent</param>
        /// <param name="config">Configuration dictionary</param>
        public void Initializate(AdvertisingEvent e, Dictionary<string, object> config)
        {
            Debug.Log("AdvertisingAdMobile::Initializate(config)");
            if (config != null)
            {
                this.AdMobileBannerId = config.ContainsKey("banner") ? config["banner"].ToString() : this.AdMobileBannerId;
                // Config keys are "banner" and "Interstitial" (capital I); missing keys keep the
                // inspector values.
                this.AdMobileInterstitialId = config.ContainsKey("Interstitial") ? config["Interstitial"].ToString() : this.AdMobileInterstitialId;
            }
            this.Initializate(e);
        }
        /// <summary>
        /// Initializate the specified with Event AdvertisingEvent e.
        /// </summary>
        /// <param name="e">Event AdvertisingEvent</param>
        public void Initializate(AdvertisingEvent e)
        {
            this.m_eventAdvertising = e;
            if (this.actived)
            {
                Debug.Log("AdvertisingAdMobile::Initializate()");
                // Construimos la petición de anuncios
                this.m_adMobileBuilder = new AdRequest.Builder();
                if (this.AdMobileEnabledTestDevice)
                {
                    // "SIMULATOR" is always added alongside the listed devices whenever test
                    // devices are enabled.
                    this.m_adMobileBuilder.AddTestDevice("SIMULATOR");
                    foreach (string device in this.AdMobileTestDevices)
                    {
                        this.m_adMobileBuilder.AddTestDevice(device);
                    }
                }
                // Set before creating ads, since FetchInterstitial and isAvailableInterstitial
                // check it.
                this.m_initializer = true;

                if (this.enabledInterstitial)
                {
                    this.InitializateInterestinal();
                }
                if (this.showBannerInStart)
                {
                    // Doesn't show anything yet: it subscribes so the banner is configured when a
                    // network connection is reported.
                    this.automaticShowBanner();
                }
            }
        }
        /// <summary>
        /// Initializate Interestinal
        /// </summary>
        protected void InitializateInterestinal()
        {
            // Creamos el ad concreto del interstitial
            this.m_interstitial = new InterstitialAd(this.AdMobileInterstitialId);
            // Handlers are attached before any load so the first load's result isn't missed.
            this.m_interstitial.OnAdOpening += this.AdOpenedInterstitial;
            this.m_interstitial.OnAdFailedToLoad += this.AdFailedToLoadInterstitial;
            this.m_interstitial.OnAdLoaded += this.AdLoadedInterstitial;
            this.m_interstitial.OnAdClosed += this.AdClosedInterstitial;
            this.m_interstitial.OnAdLeavingApplication += this.AdLeftApplicationInterstitial;
            // Preparamos la pedida de anuncios dinámicamente
            if (!this.disabledAutomaticFetchInterstitial)
            {
                this.FetchInterstitial();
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
            if (e != null)
            {
                this.m_eventInterstitial = e;
            }
            // Without an interstitial (not initialized, or interstitials disabled) nothing is
            // shown.
            if (this.isAvailableInterstitial())
            {
                this.m_interstitial.Show();
                return true;
            }
            else
            {
                // A show that fails reports Failed to the listener, so callers get a callback
                // either way.
                if(this.m_eventInterstitial != null && this.m_eventInterstitial.CallbackResult != null)
                {
                    this.m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Failed, this));
                }
            }
            return false;
        }
        /// <summary>
        /// Fetch new interstitial
        /// </summary>
        /// <param name="e">Event AdvertisingEvent</param>
        public void FetchInterstitial(AdvertisingEvent e = null)
        {
            if (e != null)
            {
                this.m_eventInterstitial = e;
            }
            if (!this.isAvailableInterstitial())
            {
                // Loads only once InitializateInterestinal has created the interstitial.
                if (this.m_interstitial != null)
                {
                    this.m_interstitial.LoadAd(this.m_adMobileBuilder.Build());
                }
            }
            else if (this.m_initializer)
            {
                // An ad that is already loaded reports FetchSuccess right away instead of loading
                // another.
                if(this.m_eventInterstitial != null && this.m_eventInterstitial.CallbackResult != null)
                {
                    this.m_eventInterstitial.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
                }
            }
        }
        /// <summary>
        /// Determines whether this instance is available interstitial.
        /// </summary>
        /// <returns><c>true</c> if this instance is available interstitial; otherwise, <c>false</c>.</returns>
        public bool isAvailableInterstitial()
        {
            return (this.m_initializer && this.m_interstitial != null && this.m_interstitial.IsLoaded());
        }

        /// <summary>
        /// Configurate the banner of the Plugin.
        /// </summary>
        /// <returns><c>true</c>, if banner was configurated, <c>false</c> otherwise.</returns>
        public bool ConfigurateBanner(AdvertisingEvent e = null)
        {
            try
            {
                if (e != null)
                {
                    this.m_eventBanner = e;
                }
                // Reconfiguring hides and destroys the previous banner first, so only one native
                // view exists at a time.
                if (this.m_banner != null)
                {
                    if (this.m_showBanner)
                    {
                        this.m_banner.Hide();
                    }
                    this.m_banner.Destroy();
                    this.m_availableBanner = false;
                }
                // Cleared before updateOverlap so the padding reserved for the old banner is taken
                // away.
                this.m_showBanner = false;

                this.updateOverlap();
                               // Creamos el AdMobileBanner basico
                this.m_banner = new BannerView(this.AdMobileBannerId, this.sizeBanner, (AdPosition) this.positionBanner);

                // Management eventos Banner
                this.m_banner.OnAdOpening += this.AdOpenedBanner;
                this.m_banner.OnAdFailedToLoad += this.AdFailedToLoadBanner;
                this.m_banner.OnAdLoaded += this.AdLoadedBanner;
                this.m_banner.OnAdClosed += this.AdClosedBanner;
                this.m_banner.OnAdLeavingApplication += this.AdLeftApplicationBanner;

                // Cargamos el Banner oculto en Google AdMobile para el próximo mostrado
                this.m_banner.Hide();

                // Preparamos la pedida de anuncios dinámicamente
                if(!this.disabledAutomaticFetchBanner)
                {
                    this.FetchBanner();
                }

                return true;
            }
            catch (Exception) { }

            // Any exception while building leaves no banner, so isConfigurateBanner returns false
            // afterwards.
            this.m_banner = null;
            return false;
        }
        /// <summary>
        /// Determines whether this instance is configurated banner.
        /// </summary>
        /// <returns><c>true</c> if this instance is configurate banner; otherwise, <c>false</c>.</returns>
        public bool isConfigurateBanner()
        {
            return (this.m_banner != null);
        }
        /// <summary>
        /// Updates the overlap.
        /// </summary>
        private void updateOverlap()
        {
            // A shown banner with overlap allowed leaves the padding untouched; only
            // disabledOverlapBanner reserves space.
            if(this.m_showBanner)
            {
                if(!this.disabledOverlapBanner)
                {
                    return;
                }
                switch (this.positionBanner)
                {
                    case BannerPosition.Bottom:
                    case BannerPosition.BottomLeft:
                    case BannerPosition.BottomRight:
                        // Bottom banners replace only the bottom padding with the banner height in
                        // dp; the other sides keep their current values.
                        global::Plugin.Unity.UnityPlayerResizable.setPaddingDp(
                            global::Plugin.Unity.UnityPlayerResizable.PaddingDpLeft,
                            global::Plugin.Unity.UnityPlayerResizable.PaddingDpTop, 
                            global::Plugin.Unity.UnityPlayerResizable.PaddingDpRight, 
                            getHeightBanner());
                        break;

                    case BannerPosition.Top:
                    case BannerPosition.TopLeft:
                    case BannerPosition.TopRight:
                        global::Plugin.Unity.UnityPlayerResizable.setPaddingDp(
                            global::Plugin.Unity.UnityPlayerResizable.PaddingDpLeft,
                            getHeightBanner(),
                            global::Plugin.Unity.UnityPlayerResizable.PaddingDpRight, 
                            global::Plugin.Unity.UnityPlayerResizable.PaddingDpBottom);
                        break;
                }
            }
            else
            {
                // With the banner hidden, the banner-side padding goes back to zero.
                switch(this.positionBanner)
                {
                    case BannerPosition.Bottom:
                    case BannerPosition.BottomLeft:
                    case BannerPosition.BottomRight:
                        global::Plugin.Unity.UnityPlayerResizable.setPaddingDp(
                            global::Plugin.Unity.UnityPlayerResizable.PaddingDpLeft,
                            global::Plugin.Unity.UnityPlayerResizable.PaddingDpTop, 
                            global::Plugin.Unity.UnityPlayerResizable.PaddingDpRight, 
                            0);
                        break;

                    case BannerPosition.Top:
                    case BannerPosition.TopLeft:
                    case BannerPosition.TopRight:
                        global::Plugin.Unity.UnityPlayerResizable.setPaddingDp(
                            global::Plugin.Unity.UnityPlayerResizable.PaddingDpLeft,
                            0,
                            global::Plugin.Unity.UnityPlayerResizable.PaddingDpRight, 
                            global::Plugin.Unity.UnityPlayerResizable.PaddingDpBottom);
                        break;
                }
            }
        }
        /// <summary>
        /// Show banner
        /// </summary>
        public bool ShowBanner()
        {
            // A banner already shown stays shown.
            if (this.m_showBanner)
            {
                return true;
            }
            // Shows only a loaded banner; any failed attempt leaves m_showBanner false.
            if(this.m_banner != null && !this.m_showBanner && this.isAvailableBanner())
            {
                this.m_banner.Show();
                this.m_showBanner = true;
                this.updateOverlap();
                return true;
            }

            this.m_showBanner = false;
            return false;
        }
        /// <summary>
        /// Hide banner
        /// </summary>
        public void HideBanner()
        {
            // Does nothing unless the banner is currently shown, loaded or not since.
            if (this.m_banner != null && this.m_showBanner)
            {
                this.m_banner.Hide();
                this.m_showBanner = false;
                this.updateOverlap();
            }
        }
        /// <summary>
        /// Determines whether this instance is showing banner.
        /// </summary>
        /// <returns><c>true</c> if this instance is show banner; otherwise, <c>false</c>.</returns>
        public bool isShowBanner()
        {
            // Also needs a loaded ad; a failed load makes this false even when Show was called.
            return (this.m_banner != null && this.m_showBanner && this.m_availableBanner);
        }
        /// <summary>
        /// Fetch new banner
        /// </summary>
        public void FetchBanner()
        {
            if (this.m_banner != null)
            {
                // An ad that is already loaded reports FetchSuccess again instead of requesting
                // another; with no banner, this does nothing.
                if (!this.isAvailableBanner())
                {
                    this.m_banner.LoadAd(this.m_adMobileBuilder.Build());
                }
                else
                {
                    if(this.m_eventBanner != null && this.m_eventBanner.CallbackResult != null)
                    {
                        this.m_eventBanner.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
                    }
                }
            }
        }
        /// <summary>
        /// Determines whether this instance is available banner.
        /// </summary>
        /// <returns><c>true</c> if this instance is available banner; otherwise, <c>false</c>.</returns>
        public bool isAvailableBanner()
        {
            return (this.m_banner != null) && this.m_availableBanner;
        }
        /// <summary>
        /// Método para definición del alto del banner
        /// </summary>
        /// <returns>Return del height del banner</returns>
        public int getHeightBanner()
        {
            // Smart banner height follows screen height: up to 400 px gives 32, up to 720 gives
            // 50, above that 90.
            if (this.sizeBanner.IsSmartBanner)
            {
                float height = UnityEngine.Screen.height;
                float width = UnityEngine.Screen.width;
                float heightReturn = (height <= 400) ? 32 : (height <= 720) ? 50 : 90;

                // Mejora Admob 12/02/2016
                if(height / width <= 0.65f)
                {
                    heightReturn *= 0.64f; // Std al nuevo standar
                }

                return (int) heightReturn;
            }
            else
            {
                // Fixed sizes use AdSize.Height, or 0 when no banner exists.
                return (this.m_banner != null)? this.sizeBanner.Height : 0;
            }
        }

        /// <summary>
        /// Events Interstitial and Banner
        /// </summary>
        protected void AdOpenedInterstitial(object sender, EventArgs args)
        {
            if(this.m_eventInterstitial != null && this.m_eventInterstitial.CallbackResult != null)
            {
                this.m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Opened, this));
            }
        }
        /// <summary>
        /// FetchSuccess also goes to the listener given at initialization, not just the
        /// interstitial listener.
        /// </summary>
        protected void AdLoadedInterstitial(object sender, EventArgs args)
        {
            if(this.m_eventAdvertising != null && this.m_eventAdvertising.CallbackResult != null)
            {
                this.m_eventAdvertising.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
            }
            if(this.m_eventInterstitial != null && this.m_eventInterstitial.CallbackResult != null)
            {
                this.m_eventInterstitial.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
            }
        }
        protected void AdFailedToLoadInterstitial(object sender, AdFailedToLoadEventArgs args)
        {
            if(this.m_eventInterstitial != null && this.m_eventInterstitial.CallbackResult != null)
            {
                this.m_eventInterstitial.CallbackResult(new EventResult(EventTypes.FetchFailed, this));
            }
        }
        protected void AdClosedInterstitial(object sender, EventArgs args)
        {
            // Refetches before the callbacks so the next interstitial loads while the game handles
            // the close.
            if(!this.disabledAutomaticFetchInterstitial)
            {
                this.FetchInterstitial();
            }
            if (this.m_eventInterstitial != null && this.m_eventInterstitial.CallbackResult != null)
            {
                // No acabó el video antes de cerrar
                if(!this.m_finished)
                {
                    this.m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Skipped, this));
                }
                this.m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Closed, this));
            }
            // Reset on every close so the next interstitial starts unfinished.
            this.m_finished = false;
        }
        /// <summary>
        /// Leaving the application through the ad counts as having finished it.
        /// </summary>
        protected void AdLeftApplicationInterstitial(object sender, EventArgs args)
        {
            if(!this.disabledAutomaticFetchInterstitial)
            {
                this.FetchInterstitial();
            }
            if (this.m_eventInterstitial != null && this.m_eventInterstitial.CallbackResult != null)
            {
                // Ad ha finishado view
                this.m_finished = true;

                this.m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Finished, this));
            }
        }
        protected void AdOpenedBanner(object sender, EventArgs args)
        {
            if(this.m_eventBanner != null && this.m_eventBanner.CallbackResult != null)
            {
                this.m_eventBanner.CallbackResult(new EventResult(EventTypes.Opened, this));
            }
        }
        protected void AdLoadedBanner(object sender, EventArgs args)
        {
            // The flag is set before the callback so listeners see the banner as available.
            this.m_availableBanner = true;

            if(this.m_eventBanner != null && this.m_eventBanner.CallbackResult != null)
            {
                this.m_eventBanner.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
            }
        }
        protected void AdFailedToLoadBanner(object sender, AdFailedToLoadEventArgs args)
        {
            // Clears availability, which blocks ShowBanner until the next successful load.
            this.m_availableBanner = false;

            if(this.m_eventBanner != null && this.m_eventBanner.CallbackResult != null)
            {
                this.m_eventBanner.CallbackResult(new EventResult(EventTypes.FetchFailed, this));
            }
        }
        protected void AdClosedBanner(object sender, EventArgs args)
        {
            if(this.m_eventBanner != null && this.m_eventBanner.CallbackResult != null)
            {
                this.m_eventBanner.CallbackResult(new EventResult(EventTypes.Closed, this));
            }
        }
        protected void AdLeftApplicationBanner(object sender, EventArgs args)
        {
            if(this.m_eventBanner != null && this.m_eventBanner.CallbackResult != null)
            {
                this.m_eventBanner.CallbackResult(new EventResult(EventTypes.Finished, this));
            }
        }

        private void automaticShowBanner()
        {
            // The handler is added on every call and never removed, so each network connection
            // reconfigures the banner and recreates it.
            Advertising.OnNetworkConnected += () =>
            {
                if (!Advertising.Instance.ConfigurateBanner(Advertising.ADMOBILE, EventBanners))
                {
                    Debug.Log("Error Configurate Banner AdMobile");
                }
            };
        }
    }
}
