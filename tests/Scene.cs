// Test helper: a fresh scene for each test, built as the example host builds it, with the web-service
// stand-in serving the test's own data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Plugin;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Plugin.Tests
{
	public sealed class Scene : IDisposable
	{
		/// <summary>
		/// An ads config with an "item" entry for each network Key.
		/// </summary>
		public const string Ads = "{\"item\":{"
			+ "\"Admob\":{\"banner\":\"ws-banner\",\"Interstitial\":\"ws-interstitial\"},"
			+ "\"Heyzap\":{\"AppID\":\"ws-heyzap\"},"
			+ "\"Unity\":{\"AppID\":\"ws-unity\"},"
			+ "\"Startapp\":{\"AccountID\":\"ws-account\",\"AppID\":\"ws-startapp\"},"
			+ "\"Facebook\":{\"Interstitial\":\"ws-facebook\"},"
			+ "\"SuperSonic\":{\"AppID\":\"ws-supersonic\",\"AccountID\":\"ws-user\"},"
			+ "\"Chartboost\":{\"AppID\":\"ws-chartboost\",\"AppSignature\":\"ws-signature\"}}}";

		public readonly Stubs.WebServer Server;
		public readonly GameObject Object;
		public readonly Advertising Advertising;
		/// <summary>
		/// What the test's listener heard, in order.
		/// </summary>
		public readonly List<EventResult> Events = new List<EventResult>();
		public readonly AdvertisingEvent Listener;
		private readonly string m_folder;

		/// <summary>
		/// A scene whose web service answers ads.json and priority.json with these texts (null: 404).
		/// The priority text is the fields of the one PRIORIDAD entry.
		/// </summary>
		public Scene(string ads = Ads, string priority = "\"OC\":1,\"CA\":0,\"CAV\":0")
		{
			Engine.Reset();
			Stubs.AndroidDevice.Reset();
			GoogleMobileAds.Api.AdRequest.Reset();
			Heyzap.HeyzapAds.Reset();
			StartApp.StartAppWrapper.Reset();
			UnityEngine.Advertisements.Advertisement.Reset();
			ChartboostSDK.CBExternal.Reset();
			Supersonic.Agent.Reset();
			Advertising.OnNetworkConnected = null;
			Advertising.OnNetworkDisconnected = null;
			// Heyzap keeps the time of its last show in a static: give each scene a fresh one.
			typeof(AdvertisingHeyzap).GetField("m_time", BindingFlags.NonPublic | BindingFlags.Static)
				.SetValue(null, DateTime.Now.AddMinutes(-2));

			m_folder = Directory.CreateTempSubdirectory().FullName;
			if (ads != null) File.WriteAllText(Path.Combine(m_folder, "ads.json"), ads);
			if (priority != null) File.WriteAllText(Path.Combine(m_folder, "priority.json"), "{\"PRIORIDAD\":[{" + priority + "}]}");
			File.WriteAllText(Path.Combine(m_folder, "tracking.json"), "{\"result\":\"ok\"}");
			Server = new Stubs.WebServer(m_folder);
			WebService.URL = Server.URL;

			// Inactive while the inspector values are set, as a scene is loaded.
			Object = new GameObject("Advertising");
			Object.SetActive(false);
			Advertising = Object.AddComponent<Advertising>();
			Advertising.showInterstitialInStart = false;
			Listener = new AdvertisingEvent { CallbackResult = Events.Add };
		}

		public T Add<T>(Action<T> inspector = null) where T : Component
		{
			T component = Object.AddComponent<T>();
			if (inspector != null) inspector(component);
			return component;
		}

		/// <summary>
		/// Activates the scene and runs frames until Advertising has set up its networks.
		/// </summary>
		public void Start()
		{
			bool started = false;
			Advertising.OnNetworkConnected += () => started |= Advertising.Instance.AdvertisingTracking != null;
			Object.SetActive(true);
			Assert.True(Engine.RunUntil(() => started, 5f), "Advertising did not start");
		}

		/// <summary>
		/// Runs a few frames, enough for a show's coroutine to go through.
		/// </summary>
		public static void Frames()
		{
			Engine.Run(0.1f);
		}

		public List<EventTypes> Types()
		{
			return Events.Select(e => e.EventType).ToList();
		}

		public void Dispose()
		{
			Server.Dispose();
			Directory.Delete(m_folder, true);
		}
	}
}
