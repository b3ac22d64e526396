/*
 * Tests Advertising.Start end to end. It reads the ads config and then the priorities from the
 * scene's web-service stub, applies each priority key to a setting, registers networks by the
 * formats they have enabled, and may show a start interstitial. It also covers the fallbacks:
 * missing or unreadable answers leave the inspector values in place, a bad priority field stops
 * only the fields after it, and debugRequestPriority parses inspector text instead of asking the
 * server.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Plugin.Tests
{
	/// <summary>
	/// Advertising.Start reads the ads config and the priorities and starts the networks.
	/// </summary>
	public class StartUpTests
	{
		[Fact]
		public void StartAppliesConfigAndPrioritiesAndShowsTheStartInterstitial()
		{
			// As the asserts below show, OC sets the interstitial frequency, OW the offerwall, CA
			// and CAV the two rotations, PRIORIDAD, ES and PV the three orders, and BGV the
			// gameplay banner.
			using (var scene = new Scene(priority: "\"OC\":4,\"OW\":0,\"CA\":0,\"CAV\":1,\"PRIORIDAD\":\"6,3\",\"ES\":\"3\",\"PV\":\"2\",\"BGV\":0"))
			{
				scene.Advertising.showInterstitialInStart = true;
				scene.Add<AdvertisingAdMobile>(a => { a.actived = true; a.enabledInterstitial = true; a.showBannerInStart = false; });
				scene.Add<AdvertisingHeyzap>(a => { a.actived = true; a.enabledVideo = true; });
				scene.Add<AdvertisingStartApp>(a => a.actived = true);
				// AppLovin is added without actived, so it must stay out of both registries.
				scene.Add<AdvertisingAppLovin>();
				int connected = 0;
				// OnNetworkConnected is a static event, and this counter shows it firing twice
				// during this start-up.
				Advertising.OnNetworkConnected += () => connected++;
				scene.Start();
				Scene.Frames();

				var advertising = scene.Advertising;
				Assert.Equal("ws-interstitial", GoogleMobileAds.Api.InterstitialAd.All.Single().AdUnitId);
				Assert.Equal("ws-heyzap", Heyzap.HeyzapAds.PublisherId);
				Assert.Equal("ws-startapp", StartApp.StartAppWrapper.applicatonId);
				// Start asks for the ads config first and the priorities second.
				Assert.Equal(new[] { "/ads", "/priority?id=3" }, scene.Server.Requests.Take(2));
				Assert.Equal(new[] { 6, 3 }, advertising.priorityInterstital);
				Assert.Equal(new[] { 3 }, advertising.priorityInterstitalOut);
				Assert.Equal(new[] { 2 }, advertising.priorityVideo);
				Assert.Equal(4, advertising.frequencyInterstitial);
				Assert.False(advertising.enableOfferwall);
				Assert.False(advertising.enableRotationInterstitial);
				Assert.True(advertising.enableRotationVideo);
				Assert.False(advertising.enableBannerGameplay);
				// Registered by format: the inactive AppLovin and the interstitial-less Heyzap are left out.
				Assert.Equal(new[] { Advertising.ADMOBILE, Advertising.STARTAPP }, advertising.AdvertisingInterstitial.Keys.OrderBy(k => k));
				Assert.Equal(new[] { Advertising.HEYZAP }, advertising.AdvertisingsVideo.Keys);
				// The start interstitial comes from the exit list: AdMob.
				Assert.Equal(1, GoogleMobileAds.Api.InterstitialAd.All.Single().Shows);
				// StartApp leads PRIORIDAD but is not used for the start interstitial.
				Assert.Equal(0, StartApp.StartAppWrapper.Shows);
				Assert.Equal(2, connected);
			}
		}

		// No ads config (404), one without "item", one that does not parse, no priorities (404), no web service:
		// the networks start with their inspector ids and priorities, the tracking ones only start from priorities.
		[Fact]
		public void StartGoesOnWithTheInspectorValuesWhenTheWebServiceGivesNone()
		{
			foreach (var (ads, priority, useWebService) in new[] { (null, "\"CB2\":\"1\"", true), ("{}", "\"CB2\":\"1\"", true), ("<html>", "\"CB2\":\"1\"", true), (Scene.Ads, null, true), (Scene.Ads, "\"CB2\":\"1\"", false) })
				using (var scene = new Scene(ads, priority))
				{
					// Kept to prove that the inspector's priority list object is not replaced when
					// no priorities apply.
					var inspector = scene.Advertising.priorityInterstital;
					scene.Advertising.useWebService = useWebService;
					scene.Add<AdvertisingAdMobile>(a => { a.actived = true; a.enabledInterstitial = true; a.showBannerInStart = false; a.AdMobileInterstitialId = "inspector"; });
					scene.Add<AdvertisingChartboost>();
					scene.Start();
					Assert.True(scene.Advertising.isSupportInterstitial(Advertising.ADMOBILE));
					// Only the full config replaces the inspector's AdMob id.
					Assert.Equal(ads == Scene.Ads ? "ws-interstitial" : "inspector", GoogleMobileAds.Api.InterstitialAd.All.Single().AdUnitId);
					Assert.Same(inspector, scene.Advertising.priorityInterstital);
					// Priorities are requested only when the web service is on and the config
					// parsed. "{}" without "item" still counts, while a 404 or HTML does not.
					bool asked = useWebService && ads != null && ads != "<html>";
					Assert.Equal(asked, scene.Server.Requests.Contains("/priority?id=3"));
					// CBExternal.AppId is set only when the CB2 priority was actually received.
					Assert.Equal(asked && priority != null, ChartboostSDK.CBExternal.AppId != null);
				}
		}

		[Fact]
		public void PriorityFieldThatDoesNotParseStopsTheLaterFieldsOnly()
		{
			// The empty entry in "3,,6" stops parsing at PRIORIDAD: OC before it is applied, ES
			// after it is not, and the networks still start.
			using (var scene = new Scene(priority: "\"OC\":5,\"PRIORIDAD\":\"3,,6\",\"ES\":\"6\""))
			{
				var exitList = scene.Advertising.priorityInterstitalOut;
				scene.Add<AdvertisingStartApp>(a => a.actived = true);
				scene.Start();
				Assert.Equal(5, scene.Advertising.frequencyInterstitial);
				// The same list object means ES was never applied.
				Assert.Same(exitList, scene.Advertising.priorityInterstitalOut);
				Assert.True(scene.Advertising.isSupportInterstitial(Advertising.STARTAPP));
			}
		}

		[Fact]
		public void DebugRequestPriorityParsesTheInspectorText()
		{
			using (var scene = new Scene())
			{
				// With debugRequestPriority the requestPriority text is parsed instead of a server
				// answer, and its keys sit inside a PRIORIDAD array.
				scene.Advertising.debugRequestPriority = true;
				scene.Advertising.requestPriority = "{\"PRIORIDAD\":[{\"OC\":7,\"ES\":\"6,3\"}]}";
				scene.Add<AdvertisingStartApp>(a => a.actived = true);
				scene.Start();
				Assert.Equal(7, scene.Advertising.frequencyInterstitial);
				Assert.Equal(new[] { 6, 3 }, scene.Advertising.priorityInterstitalOut);
				Assert.DoesNotContain("/priority?id=3", scene.Server.Requests);
			}
		}
	}
}
