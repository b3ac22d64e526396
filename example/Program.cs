// The host's part: plays Unity and the scene. Starts the web-service stand-in, builds the scene's
// GameObjects with their inspector values, runs a few seconds of frames and ends.
using System;
using System.IO;
using UnityEngine;
using Plugin;

public static class Program
{
	public static int Main()
	{
		using (var server = new Stubs.WebServer(Path.Combine(AppContext.BaseDirectory, "webservice")))
		{
			WebService.URL = server.URL;

			// Inactive while the inspector values are set, so Awake sees them as in a scene.
			var scene = new GameObject("Advertising");
			scene.SetActive(false);
			scene.AddComponent<Advertising>();

			var admob = scene.AddComponent<AdvertisingAdMobile>();
			admob.actived = true;
			admob.enabledInterstitial = true;
			admob.enabledBanner = true;
			admob.positionBanner = BannerPosition.Bottom;
			admob.disabledOverlapBanner = true;

			var heyzap = scene.AddComponent<AdvertisingHeyzap>();
			heyzap.actived = true;
			heyzap.enabledInterstitial = true;
			heyzap.enabledVideo = true;

			var unityAds = scene.AddComponent<AdvertisingUnityAds>();
			unityAds.actived = true;
			unityAds.enabledInterstitial = true;
			unityAds.enabledVideo = true;

			scene.AddComponent<AdvertisingStartApp>().actived = true;
			scene.AddComponent<AdvertisingAudienceNetwork>().actived = true;
			// Supersonic and Chartboost are actived by the web service's tracking codes.
			scene.AddComponent<AdvertisingSupersonic>();
			scene.AddComponent<AdvertisingChartboost>();

			scene.AddComponent<AdvertisingAppLovin>();
			scene.AddComponent<AdvertisingAdColony>();
			scene.AddComponent<AdvertisingVungle>();
			scene.AddComponent<AdvertisingPollfish>();
			scene.AddComponent<AdvertisingOfferwall>();
			scene.AddComponent<AdvertisingTapjoy>();
			scene.AddComponent<AdvertisingAppsFlyer>();
			scene.AddComponent<AdvertisingAppNext>();

			var flurry = scene.AddComponent<AnalyticsFlurry>();
			flurry.actived = true;
			flurry.id = "FLURRYEXAMPLEKEY0001";
			var google = scene.AddComponent<AnalyticsGoogle>();
			google.actived = true;
			google.id = "UA-00000001-1";

			scene.SetActive(true);
			Engine.Run(4f);
		}
		return 0;
	}
}
