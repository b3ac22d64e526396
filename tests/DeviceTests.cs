using System.Linq;
using UnityEngine;
using Xunit;

namespace Plugin.Tests
{
	/// <summary>
	/// The AdMob banner and the player view, the network watch and the install tracking.
	/// </summary>
	public class DeviceTests
	{
		private static readonly com.unity3d.player.UnityPlayer View = com.unity3d.player.UnityPlayer.currentActivity.mUnityPlayer;

		private static bool Requested(Scene scene, string query)
		{
			return Engine.RunUntil(() => { lock (scene.Server.Requests) return scene.Server.Requests.Contains("/tracking?" + query); }, 3f);
		}

		// The start banner shows on connect and pads the player view on its side until hidden.
		[Fact]
		public void StartBannerShowsAndPadsThePlayerViewUntilHidden()
		{
			foreach (var top in new[] { false, true })
				using (var scene = new Scene())
				{
					com.unity3d.player.UnityPlayer.currentActivity.getResources().getDisplayMetrics().density = 1.5f;
					scene.Add<AdvertisingAdMobile>(a => { a.actived = true; a.enabledBanner = true; a.showBannerInStart = true; a.disabledOverlapBanner = true; a.positionBanner = top ? BannerPosition.Top : BannerPosition.Bottom; });
					scene.Start();

					var banner = GoogleMobileAds.Api.BannerView.All.Single();
					Assert.Equal("ws-banner", banner.AdUnitId);
					Assert.True(scene.Advertising.isShowBanner(Advertising.ADMOBILE));
					Assert.True(banner.Visible);
					Assert.Equal(top ? new[] { 75, 0 } : new[] { 0, 75 }, new[] { View.getPaddingTop(), View.getPaddingBottom() });

					// Shown again, it stays shown; a refresh that fails does not keep it from hiding.
					scene.Advertising.ShowBanner(Advertising.ADMOBILE);
					Assert.True(scene.Advertising.isShowBanner(Advertising.ADMOBILE));
					GoogleMobileAds.Api.AdRequest.FailLoads = true;
					banner.LoadAd(new GoogleMobileAds.Api.AdRequest.Builder().Build());
					GoogleMobileAds.Api.AdRequest.FailLoads = false;
					scene.Advertising.HideBanner(Advertising.ADMOBILE);
					Assert.False(scene.Advertising.isShowBanner(Advertising.ADMOBILE));
					Assert.False(banner.Visible);
					Assert.Equal(new[] { 0, 0 }, new[] { View.getPaddingTop(), View.getPaddingBottom() });

					// A reconnect configures a new banner, shown once it has loaded.
					Advertising.OnNetworkConnected();
					var second = GoogleMobileAds.Api.BannerView.All.Last();
					Assert.True(banner.Destroyed);
					Assert.NotNull(second.LastRequest);
					Assert.True(second.Visible && scene.Advertising.isShowBanner(Advertising.ADMOBILE));
				}
		}

		// Offline and back raise the events, an offline show shows nothing, and the empty network is refetched on reconnect.
		[Fact]
		public void NetworkWatchRaisesEventsAndRefetchesOnReconnect()
		{
			using (var scene = new Scene())
			{
				scene.Advertising.updateStateNetwork = 0.05f;
				scene.Add<AdvertisingAdMobile>(a => { a.actived = true; a.enabledInterstitial = true; a.showBannerInStart = false; });
				scene.Add<AdvertisingStartApp>(a => a.actived = true);
				StartApp.StartAppWrapper.FailLoads = true;
				scene.Start();
				int connected = 0, disconnected = 0;
				Advertising.OnNetworkConnected += () => connected++;
				Advertising.OnNetworkDisconnected += () => disconnected++;

				android.net.ConnectivityManager.ActiveNetwork = null;
				Assert.True(Engine.RunUntil(() => disconnected == 1, 1f));
				var interstitial = GoogleMobileAds.Api.InterstitialAd.All.Single();
				scene.Advertising.ShowInterstitial(scene.Listener, Advertising.ADMOBILE);
				Scene.Frames();
				Assert.Equal(0, interstitial.Shows);
				Assert.Empty(scene.Events);
				Assert.Equal(0, connected);

				int loads = StartApp.StartAppWrapper.Loads;
				android.net.ConnectivityManager.ActiveNetwork = new android.net.NetworkInfo(android.net.ConnectivityManager.TYPE_WIFI, true);
				Assert.True(Engine.RunUntil(() => connected == 1, 1f));
				Assert.Equal(loads + 1, StartApp.StartAppWrapper.Loads);

				android.net.ConnectivityManager.ActiveNetwork = new android.net.NetworkInfo(android.net.ConnectivityManager.TYPE_MOBILE, true);
				Assert.True(Engine.RunUntil(() => connected == 2, 1f));
				Assert.Equal(1, disconnected);
			}
		}

		// A forced SS2 code starts the Supersonic agent, reports the app start and the install.
		[Fact]
		public void SupersonicTrackingCodeStartsTheAgentAndReportsTheInstall()
		{
			using (var scene = new Scene(priority: "\"OC\":1,\"SS2\":\"1\""))
			{
				scene.Add<AdvertisingSupersonic>();
				scene.Start();
				Assert.True(Supersonic.Agent.Started);
				Assert.Equal("ws-supersonic", Supersonic.Agent.AppKey);
				Assert.Equal(1, Supersonic.Agent.AppStartsReported);
				Assert.True(Requested(scene, "ic=0&is=1&it=0"));
			}
		}

		/// <summary>
		/// A game script that reads the Chartboost singleton in its Awake, before Chartboost's own Awake.
		/// </summary>
		private class ReadsChartboostInAwake : MonoBehaviour
		{
			private void Awake() { _ = AdvertisingChartboost.Instance; }
		}

		// Chartboost starts for a chartboost account despite failing draws, not without one, and when Tracking forces it;
		// the account is not logged, and a singleton read before its Awake keeps the scene.
		[Fact]
		public void ChartboostStartsForAChartboostAccountOrAForcedTracking()
		{
			foreach (var account in new[] { true, false })
				using (var scene = new Scene(priority: "\"OC\":1,\"CB2\":\"0,0,0\""))
				{
					if (account) android.accounts.AccountManager.Accounts.Add(new android.accounts.Account("Tester@Chartboost.com", "com.google"));
					scene.Add<ReadsChartboostInAwake>();
					scene.Add<AdvertisingChartboost>();
					var log = new System.IO.StringWriter();
					var console = System.Console.Out;
					System.Console.SetOut(log);
					try { scene.Start(); } finally { System.Console.SetOut(console); }
					Assert.DoesNotContain("tester@chartboost.com", log.ToString());
					if (!account) {
						Assert.Null(ChartboostSDK.CBExternal.AppId);
						scene.Advertising.Tracking(Tracking.FORCE, Advertising.CHARTBOOST);
					}
					Assert.Equal(new[] { "ws-chartboost", "ws-signature", "Advertising" }, new[] { ChartboostSDK.CBExternal.AppId, ChartboostSDK.CBExternal.AppSignature, ChartboostSDK.CBExternal.GameObjectName });
					Assert.Equal(new[] { ChartboostSDK.CBLocation.Default }, ChartboostSDK.CBExternal.Shown);
					Assert.True(Requested(scene, "ic=1&is=0&it=0"));
				}
		}

		// PRIORIDAD codes: an integer 1 forces past BV, "0" skips, draws pass only when BV is within the SDK level.
		[Fact]
		public void PrioridadTrackingCodesAreReadAsForceDrawsAndBuild()
		{
			foreach (var bv in new[] { 24, 23 })
				using (var scene = new Scene(priority: "\"OC\":1,\"BV\":" + bv + ",\"CB2\":\"1,1,1\",\"SS2\":" + (bv == 24 ? "1" : "\"0\"")))
				{
					scene.Add<AdvertisingSupersonic>();
					scene.Add<AdvertisingChartboost>();
					scene.Start();
					Assert.Equal(bv == 24, Supersonic.Agent.Started);
					Assert.Equal(bv == 23, ChartboostSDK.CBExternal.AppId != null);
				}
		}

		// IsTracking needs the SDK level and all three draws, passes once per device and code, and force always passes.
		[Fact]
		public void IsTrackingRules()
		{
			using (var scene = new Scene())
			{
				var supersonic = scene.Add<AdvertisingSupersonic>();
				var chartboost = scene.Add<AdvertisingChartboost>();
				var all = new[] { 1f, 1f, 1f };
				android.os.Build.VERSION.SDK_INT = 16;
				Assert.False(new Tracking(all) { build = 17 }.IsTracking(supersonic));
				android.os.Build.VERSION.SDK_INT = 17;
				for (int i = 0; i < 3; i++) {
					var values = new[] { 1f, 1f, 1f };
					values[i] = 0f;
					Assert.False(new Tracking(values).IsTracking(supersonic));
				}
				Assert.True(new Tracking(all).IsTracking(supersonic));
				Assert.False(new Tracking(all).IsTracking(supersonic));
				Assert.True(new Tracking(all).IsTracking(chartboost));
				android.os.Build.VERSION.SDK_INT = 16;
				Assert.True(Tracking.FORCE.IsTracking(supersonic));
			}
		}
	}
}
