/*
 * Tests how Advertising picks a network for interstitials and videos. It covers the priority order
 * with rotation, call counting against the configured frequency, the exit list and quit,
 * cancelling a pending show, and addressing one network by id. The priority settings come from the
 * JSON text handed to Scene, and Start must run before the shows. The priority cursors are static
 * on Advertising, so their values are read right after the calls that move them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Plugin.Tests
{
	/// <summary>
	/// Interstitials and videos shown by priority, on exit, and by id.
	/// </summary>
	public class ShowTests
	{
		/// <summary>
		/// Builds a scene with AdMob, Audience Network and StartApp interstitials active and the
		/// given text as the priority response. In the first test the order "3,1,6" opens AdMob,
		/// Audience Network and StartApp in turn.
		/// </summary>
		private static Scene Interstitials(string priority)
		{
			var scene = new Scene(priority: priority);
			scene.Add<AdvertisingAdMobile>(a => { a.actived = true; a.enabledInterstitial = true; a.showBannerInStart = false; });
			scene.Add<AdvertisingAudienceNetwork>(a => a.actived = true);
			scene.Add<AdvertisingStartApp>(a => a.actived = true);
			return scene;
		}

		[Fact]
		public void InterstitialPriorityShowsInOrderAndRotates()
		{
			// OC 1 lets every call show, CA 1 turns rotation on, PRIORIDAD gives the order and ES
			// the exit list.
			using (var scene = Interstitials("\"OC\":1,\"CA\":1,\"PRIORIDAD\":\"3,1,6\",\"ES\":\"6\""))
			{
				scene.Start();
				for (int i = 0; i < 4; i++) {
					scene.Advertising.ShowInterstitialPriority(scene.Listener);
					Scene.Frames();
				}
				// With rotation each call starts at the next entry, so four calls use the entries
				// at indexes 0, 1, 2, 0 and wrap back to AdMob.
				var opened = scene.Events.Where(e => e.EventType == EventTypes.Opened).Select(e => e.Advertising.Id);
				Assert.Equal(new[] { Advertising.ADMOBILE, Advertising.FACEBOOK, Advertising.STARTAPP, Advertising.ADMOBILE }, opened);
				Assert.Equal(new[] { EventTypes.Opened, EventTypes.Skipped, EventTypes.Closed }, scene.Types().Take(3));
				// After those four calls the cursor is left on index 1.
				Assert.Equal(1, Advertising.CurrentPriorityInterstitial);

				scene.Events.Clear();
				// The exit show uses the ES list, which holds only StartApp, whatever the rotation
				// cursor says.
				scene.Advertising.ShowInterstitialOut(scene.Listener);
				Scene.Frames();
				Assert.Equal(Advertising.STARTAPP, scene.Events.First().Advertising.Id);
			}
		}

		[Fact]
		public void InterstitialPriorityCountsCallsSkipsEmptyNetworksAndFailsWhenNoneHasAnAd()
		{
			// OC 2 lets only every second call show. CA 0 turns rotation off, so each show walks
			// the list from its first entry.
			using (var scene = Interstitials("\"OC\":2,\"CA\":0,\"PRIORIDAD\":\"3,6\""))
			{
				// AdMob fails from before start-up and never has an ad. StartApp fails only after
				// start-up, so it keeps the one ad it loaded in Start.
				GoogleMobileAds.Api.AdRequest.FailLoads = true;
				scene.Start();
				StartApp.StartAppWrapper.FailLoads = true;
				scene.Advertising.ShowInterstitialPriority(scene.Listener);
				Scene.Frames();
				// This first call only counts toward OC and shows nothing.
				Assert.Empty(scene.Events);

				scene.Advertising.ShowInterstitialPriority(scene.Listener);
				Scene.Frames();
				// The counted call passes over AdMob, which has no ad, and shows StartApp.
				Assert.Equal(Advertising.STARTAPP, scene.Events.First().Advertising.Id);

				scene.Events.Clear();
				scene.Advertising.ShowInterstitialPriority(scene.Listener);
				scene.Advertising.ShowInterstitialPriority(scene.Listener);
				Scene.Frames();
				// Of these two calls only the second is counted. StartApp's reload failed, so no
				// network has an ad and a single Failed with no network attached is reported.
				Assert.Equal(EventTypes.Failed, scene.Events.Single().EventType);
				Assert.Null(scene.Events.Single().Advertising);
				Assert.Equal(1, StartApp.StartAppWrapper.Shows);
			}
		}

		[Fact]
		public void CancelDropsTheShowWaitingForTheFirstFetch()
		{
			// Every network fails its loads at start-up, so the first priority show finds nothing
			// and waits for a fetch.
			using (var scene = Interstitials("\"OC\":1,\"CA\":0,\"PRIORIDAD\":\"6\""))
			{
				GoogleMobileAds.Api.AdRequest.FailLoads = true;
				com.facebook.ads.InterstitialAd.FailLoads = true;
				StartApp.StartAppWrapper.FailLoads = true;
				scene.Start();
				scene.Advertising.ShowInterstitialPriority(scene.Listener);
				Scene.Frames();
				// Cancelling drops that waiting show, so nothing is shown or reported once
				// StartApp can load again.
				scene.Advertising.CancelInterstitial();
				StartApp.StartAppWrapper.FailLoads = false;
				Scene.Frames();
				Assert.Empty(scene.Events);

				scene.Advertising.ShowInterstitialPriority(scene.Listener);
				Scene.Frames();
				scene.Advertising.ShowInterstitialPriority(scene.Listener);
				Scene.Frames();
				// The two later calls give exactly one StartApp show, with none added by the
				// cancelled request.
				Assert.Equal(1, StartApp.StartAppWrapper.Shows);
			}
		}

		[Fact]
		public void InterstitialOutAndQuitQuitsAfterTheClose()
		{
			// With ES set to "3", AdMob is the only exit network.
			using (var scene = Interstitials("\"ES\":\"3\""))
			{
				scene.Start();
				scene.Advertising.ShowInterstitialOutAndQuit(scene.Listener);
				Scene.Frames();
				// The quit comes within the frames run above, and the ad's Closed is recorded too.
				Assert.True(Application.hasQuit);
				Assert.Contains(EventTypes.Closed, scene.Types());
			}
			using (var scene = Interstitials("\"ES\":\"3\""))
			{
				scene.Start();
				// With no active connection the exit show is skipped. The app quits at once,
				// without a frame, and AdMob's interstitial is never shown.
				android.net.ConnectivityManager.ActiveNetwork = null;
				scene.Advertising.ShowInterstitialOutAndQuit(scene.Listener);
				Assert.True(Application.hasQuit);
				Assert.Equal(0, GoogleMobileAds.Api.InterstitialAd.All.Single().Shows);
			}
		}

		[Fact]
		public void VideoPriorityCountsCallsFallsBackAndFailsWhenNoneHasAVideo()
		{
			// CAV 1 turns video rotation on, and PV gives a two-entry video order.
			using (var scene = new Scene(priority: "\"CAV\":1,\"PV\":\"5,2\""))
			{
				// A frequencyVideo of 2, set before start-up, lets only every second video call
				// show.
				scene.Advertising.frequencyVideo = 2;
				scene.Add<AdvertisingUnityAds>(a => { a.actived = true; a.enabledVideo = true; });
				scene.Add<AdvertisingHeyzap>(a => { a.actived = true; a.enabledVideo = true; });
				UnityEngine.Advertisements.Advertisement.FailLoads = true;
				scene.Start();
				// Unity Ads fails from before start-up and never has a video. Heyzap fails only
				// after start-up, so it keeps one video.
				Heyzap.HeyzapAds.FailLoads = true;
				scene.Advertising.ShowVideoPriority(scene.Listener);
				Scene.Frames();
				Assert.Empty(scene.Events);
				scene.Advertising.ShowVideoPriority(scene.Listener);
				Scene.Frames();
				// The counted call falls back from Unity Ads to Heyzap, the second entry.
				Assert.Equal(new[] { EventTypes.Opened, EventTypes.Finished, EventTypes.Closed }, scene.Types());
				Assert.Equal(Advertising.HEYZAP, scene.Events[0].Advertising.Id);
				Assert.Equal(1, Advertising.CurrentPriorityVideo);

				scene.Events.Clear();
				scene.Advertising.ShowVideoPriority(scene.Listener);
				scene.Advertising.ShowVideoPriority(scene.Listener);
				Scene.Frames();
				// Heyzap's reload failed, so the counted call of these two reports a single
				// Failed.
				Assert.Equal(EventTypes.Failed, scene.Events.Single().EventType);
			}
		}

		[Fact]
		public void OneNetworkById()
		{
			using (var scene = Interstitials("\"OC\":1"))
			{
				var heyzap = scene.Add<AdvertisingHeyzap>(a => { a.actived = true; a.enabledVideo = true; });
				var advertising = scene.Advertising;
				// Asked before start-up, nothing is there yet.
				Assert.Null(advertising.getAdvertising(Advertising.HEYZAP));
				Assert.False(advertising.isAvailableInterstitial() || advertising.isAvailableVideo());
				scene.Start();
				Assert.True(advertising.isSupportInterstitial(Advertising.ADMOBILE));
				// AdMob supports interstitials but not video, so the video request by its id below
				// returns false.
				Assert.False(advertising.isSupportVideo(Advertising.ADMOBILE));
				Assert.True(advertising.isAvailableVideo(Advertising.HEYZAP));
				Assert.Same(heyzap, advertising.getAdvertising(Advertising.HEYZAP));

				advertising.ShowInterstitial(scene.Listener, Advertising.ADMOBILE);
				// A show by id goes straight to that network and yields the same events as the
				// network's own show.
				Assert.Equal(new[] { EventTypes.Opened, EventTypes.FetchSuccess, EventTypes.Skipped, EventTypes.Closed }, scene.Types());
				Assert.True(advertising.isAvailableInterstitial(Advertising.ADMOBILE));
				Assert.True(advertising.ShowVideo(scene.Listener, Advertising.HEYZAP));
				Assert.False(advertising.ShowVideo(scene.Listener, Advertising.ADMOBILE));

				scene.Events.Clear();
				// An id with no registered network, and shows made with no active connection, are
				// dropped silently. No events are recorded and AdMob's interstitial keeps its
				// single show.
				advertising.ShowInterstitial(scene.Listener, Advertising.VUNGLE);
				android.net.ConnectivityManager.ActiveNetwork = null;
				advertising.ShowInterstitial(scene.Listener, Advertising.ADMOBILE);
				Assert.False(advertising.ShowVideo(scene.Listener, Advertising.HEYZAP));
				Assert.Empty(scene.Events);
				Assert.Equal(1, GoogleMobileAds.Api.InterstitialAd.All.Single().Shows);
			}
		}
	}
}
