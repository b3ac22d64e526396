/*
 * Tests each network adapter against stubbed SDKs, checking the exact sequence of events that its
 * shows, fetches and SDK callbacks deliver to the listener passed in. Scene records every event.
 * Heard isolates the events of one action and checks that they all come from the expected network.
 * The SDK stubs expose static switches such as FailLoads and records such as Shown. Tests set
 * these before or after Start to decide whether an ad exists when a call is made.
 */
using System;
using System.Collections.Generic;
using Xunit;
using static Plugin.EventTypes;

namespace Plugin.Tests
{
	/// <summary>
	/// Each network adapter turns its SDK's events into EventResults for the stored listeners.
	/// </summary>
	public class NetworkTests
	{
		/// <summary>
		/// Clears the scene's record and lets act drive the network with the scene's listener. It
		/// then checks that every recorded event names that network as its source and returns the
		/// event types in arrival order, so each assertion sees only its own call's events.
		/// </summary>
		private static List<EventTypes> Heard(Scene scene, IAdvertising network, Action<AdvertisingEvent> act)
		{
			scene.Events.Clear();
			act(scene.Listener);
			Assert.All(scene.Events, e => Assert.Same(network, e.Advertising));
			return scene.Types();
		}

		/// <summary>
		/// Builds a scene with the five SDK-backed networks active. AdMob's start banner is turned
		/// off, and Unity Ads gets separate interstitial and rewarded zones.
		/// </summary>
		private static Scene WithSdkNetworks(out AdvertisingAdMobile admob, out AdvertisingHeyzap heyzap, out AdvertisingUnityAds unity, out AdvertisingStartApp startApp, out AdvertisingAudienceNetwork facebook)
		{
			var scene = new Scene();
			admob = scene.Add<AdvertisingAdMobile>(a => { a.actived = true; a.enabledInterstitial = true; a.showBannerInStart = false; });
			heyzap = scene.Add<AdvertisingHeyzap>(a => { a.actived = true; a.enabledInterstitial = true; a.enabledVideo = true; });
			unity = scene.Add<AdvertisingUnityAds>(a => { a.actived = true; a.UnityAdsZone = "inter"; a.UnityAdsRewardedVideoZone = "rewarded"; });
			startApp = scene.Add<AdvertisingStartApp>(a => a.actived = true);
			facebook = scene.Add<AdvertisingAudienceNetwork>(a => a.actived = true);
			return scene;
		}

		// Each SDK network's show reaches the caller's listener as its sequence of events.
		[Fact]
		public void ShowsOfEachSdkNetworkReachTheListener()
		{
			using (var scene = WithSdkNetworks(out var admob, out var heyzap, out var unity, out var startApp, out var facebook))
			{
				// Registering the zone as rewarded in the Unity Ads stub before start-up makes a
				// show through it end Finished, while the plain zone ends Skipped.
				UnityEngine.Advertisements.Advertisement.RewardedZones.Add("rewarded");
				scene.Start();

				// AdMob, Heyzap and StartApp report a FetchSuccess inside the show sequence, after
				// Opened. Audience Network's sequence has none.
				Assert.Equal(new[] { Opened, FetchSuccess, Skipped, Closed }, Heard(scene, admob, l => Assert.True(admob.ShowInterstitial(l))));
				Assert.Equal(new[] { Opened, FetchSuccess, Skipped, Closed }, Heard(scene, heyzap, l => Assert.True(heyzap.ShowInterstitial(l))));
				// A Heyzap video ends Finished rather than Skipped and reports it before
				// FetchSuccess, the reverse of its interstitial's order.
				Assert.Equal(new[] { Opened, Finished, FetchSuccess, Closed }, Heard(scene, heyzap, l => Assert.True(heyzap.ShowVideo(l))));
				// Unity Ads reports only the outcome of each show, with no Opened or Closed around
				// it.
				Assert.Equal(new[] { Skipped }, Heard(scene, unity, l => Assert.True(unity.ShowInterstitial(l))));
				Assert.Equal(new[] { Finished }, Heard(scene, unity, l => Assert.True(unity.ShowVideo(l))));
				// The stub records the zone of each show, proving that interstitials use
				// UnityAdsZone and videos use UnityAdsRewardedVideoZone.
				Assert.Equal(new[] { "inter", "rewarded" }, UnityEngine.Advertisements.Advertisement.Shown);
				Assert.Equal(new[] { Opened, FetchSuccess, Skipped, Closed }, Heard(scene, startApp, l => Assert.True(startApp.ShowInterstitial(l))));
				Assert.Equal(new[] { Opened, Skipped, Closed }, Heard(scene, facebook, l => Assert.True(facebook.ShowInterstitial(l))));
				// The Audience Network ad is built with the placement id from the web-service
				// config.
				Assert.Equal(new[] { "ws-facebook" }, com.facebook.ads.InterstitialAd.Shown);
			}
		}

		// A failed load gives FetchFailed (Audience Network: Failed through OnError); a show with nothing loaded gives Failed.
		[Fact]
		public void FailedLoadsAndEmptyShowsReportFailures()
		{
			using (var scene = WithSdkNetworks(out var admob, out var heyzap, out var unity, out var startApp, out var facebook))
			{
				// Every SDK stub fails its loads from before start-up, so no network has an ad
				// when the fetches and shows below run.
				GoogleMobileAds.Api.AdRequest.FailLoads = true;
				Heyzap.HeyzapAds.FailLoads = true;
				UnityEngine.Advertisements.Advertisement.FailLoads = true;
				StartApp.StartAppWrapper.FailLoads = true;
				com.facebook.ads.InterstitialAd.FailLoads = true;
				scene.Start();

				Assert.Equal(new[] { FetchFailed, Failed }, Heard(scene, admob, l => { admob.FetchInterstitial(l); Assert.False(admob.ShowInterstitial(l)); }));
				Assert.Equal(new[] { FetchFailed, Failed }, Heard(scene, heyzap, l => { heyzap.FetchInterstitial(l); Assert.False(heyzap.ShowInterstitial(l)); }));
				Assert.Equal(new[] { FetchFailed, Failed }, Heard(scene, heyzap, l => { heyzap.FetchVideo(l); Assert.False(heyzap.ShowVideo(l)); }));
				// Unity Ads has no FetchFailed: its fetch reports nothing, and each of the two
				// shows reports Failed.
				Assert.Equal(new[] { Failed, Failed }, Heard(scene, unity, l => { unity.FetchInterstitial(l); Assert.False(unity.ShowInterstitial(l)); Assert.False(unity.ShowVideo(l)); }));
				Assert.Equal(new[] { FetchFailed, Failed }, Heard(scene, startApp, l => { startApp.FetchInterstitial(l); Assert.False(startApp.ShowInterstitial(l)); }));
				// So Audience Network's fetch and show give two Failed events rather than
				// FetchFailed then Failed.
				Assert.Equal(new[] { Failed, Failed }, Heard(scene, facebook, l => { facebook.FetchInterstitial(l); Assert.False(facebook.ShowInterstitial(l)); }));
				// No Unity Ads zone is recorded, since both shows failed.
				Assert.Empty(UnityEngine.Advertisements.Advertisement.Shown);
			}
		}

		// A network without its ad (AdMob with interstitials off, an inactive Audience Network) fails a show and
		// ignores a fetch; Unity Ads' video readiness follows the rewarded zone, not the interstitial one.
		[Fact]
		public void NetworksWithoutTheirAdAndUnityAdsZones()
		{
			using (var scene = new Scene())
			{
				var admob = scene.Add<AdvertisingAdMobile>(a => { a.actived = true; a.showBannerInStart = false; });
				var facebook = scene.Add<AdvertisingAudienceNetwork>();
				var unity = scene.Add<AdvertisingUnityAds>(a => { a.actived = true; a.UnityAdsZone = "inter"; a.UnityAdsRewardedVideoZone = "rewarded"; });
				scene.Start();

				// AdMob without enabledInterstitial ignores the fetch and reports no interstitial.
				// Its refused show is the only event.
				Assert.Equal(new[] { Failed }, Heard(scene, admob, l => { admob.FetchInterstitial(l); Assert.False(admob.isAvailableInterstitial()); Assert.False(admob.ShowInterstitial(l)); }));
				Assert.Empty(Heard(scene, facebook, l => facebook.FetchInterstitial(l)));
				// Loads fail only from here on, after start-up, so the ads fetched during Start
				// are still there to show.
				UnityEngine.Advertisements.Advertisement.FailLoads = true;
				Assert.True(unity.ShowInterstitial());
				// Video readiness follows the rewarded zone alone. It is ready after the
				// interstitial show but not after the video show, because that zone's reload
				// fails.
				Assert.True(unity.isAvailableVideo());
				Assert.True(unity.ShowVideo());
				Assert.False(unity.isAvailableVideo());
				Assert.Equal(new[] { "inter", "rewarded" }, UnityEngine.Advertisements.Advertisement.Shown);
			}
		}

		// Networks built without their SDK read their config keys and relay their handlers to the stored listener.
		[Fact]
		public void NetworksWithoutSdkRelayTheirHandlers()
		{
			// AppLovin reads its appID entry as AppLovinSdkKey and AdColony reads its zoneID, both
			// under "item".
			using (var scene = new Scene("{\"item\":{\"applovin\":{\"appID\":\"ws-sdk\"},\"adcolony\":{\"zoneID\":\"ws-zone\"}}}"))
			{
				var appLovin = scene.Add<AdvertisingAppLovin>(a => a.actived = true);
				var adColony = scene.Add<AdvertisingAdColony>(a => a.actived = true);
				var offerwall = scene.Add<AdvertisingOfferwall>();
				scene.Start();

				Assert.Equal("ws-sdk", appLovin.AppLovinSdkKey);
				// The show returns false, yet the listener stays stored. The handler strings fed
				// in afterwards map in order: DISPLAYEDINTER to Opened, CLICKED to Finished,
				// HIDDENINTER to Closed and LOADINTERFAILED to FetchFailed.
				Assert.Equal(new[] { Opened, Finished, Closed, FetchFailed }, Heard(scene, appLovin, l =>
				{
					Assert.False(appLovin.ShowInterstitial(l));
					foreach (var ev in new[] { "DISPLAYEDINTER", "CLICKED", "HIDDENINTER", "LOADINTERFAILED" }) appLovin.onAppLovinEventReceived(ev);
				}));
				// AdColony judges availability by zone: true for its own zone gives FetchSuccess,
				// for another zone FetchFailed. A started video gives Opened, and
				// OnVideoFinished(false) gives Failed then Closed.
				Assert.Equal(new[] { FetchSuccess, FetchFailed, Opened, Failed, Closed }, Heard(scene, adColony, l =>
				{
					adColony.FetchVideo(l);
					adColony.OnAdAvailabilityChange(true, "ws-zone");
					adColony.OnAdAvailabilityChange(true, "other-zone");
					adColony.OnVideoStarted();
					adColony.OnVideoFinished(false);
				}));
				// The offerwall's show returns false but keeps the listener, and its three
				// handlers map directly to Opened, Skipped and Closed.
				Assert.Equal(new[] { Opened, Skipped, Closed }, Heard(scene, offerwall, l =>
				{
					Assert.False(offerwall.ShowInterstitial(l));
					offerwall.OnOpened();
					offerwall.OnSkipped();
					offerwall.OnClosed();
				}));
			}
		}

		// Heyzap shows interstitials two minutes apart: a second one at once is not shown and reports Failed.
		[Fact]
		public void HeyzapKeepsTwoMinutesBetweenInterstitials()
		{
			using (var scene = new Scene())
			{
				var heyzap = scene.Add<AdvertisingHeyzap>(a => { a.actived = true; a.enabledInterstitial = true; });
				scene.Start();

				// The first show succeeds and an ad is still reported available, so the refusal
				// below comes from the spacing, not from a missing ad.
				Assert.True(heyzap.ShowInterstitial(scene.Listener));
				Assert.True(heyzap.isAvailableInterstitial());
				Assert.Equal(new[] { Failed }, Heard(scene, heyzap, l => Assert.False(heyzap.ShowInterstitial(l))));
				// The stub slot counts a single show, so the refused call never reached the SDK.
				Assert.Equal(1, Heyzap.HZInterstitialAd.Slot.Shows);
			}
		}
	}
}
