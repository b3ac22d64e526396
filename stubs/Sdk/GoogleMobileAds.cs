// Stand-in for the Google Mobile Ads (AdMob) Unity SDK: banner and interstitial ads that load, show and report through their events.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Banner places, in the order the plug-in's BannerPosition is cast from.
	/// </summary>
	public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize { Height = 50 };

		public int Height { get; private set; }
		public bool IsSmartBanner { get; private set; }
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	/// <summary>
	/// A request for an ad; holds the test devices it was built with. Also holds the SDK's switches.
	/// </summary>
	public class AdRequest
	{
		/// <summary>
		/// When true, every load fails (no fill) and raises OnAdFailedToLoad.
		/// </summary>
		public static bool FailLoads;

		public List<string> TestDevices { get; private set; }

		/// <summary>
		/// Clears the switch and the ads made so far (BannerView.All, InterstitialAd.All).
		/// </summary>
		public static void Reset()
		{
			FailLoads = false;
			BannerView.All.Clear();
			InterstitialAd.All.Clear();
		}

		public class Builder
		{
			private readonly List<string> m_devices = new List<string>();

			public Builder AddTestDevice(string device)
			{
				Debug.Log("GoogleMobileAds.AdRequest.Builder::AddTestDevice(" + device + ")");
				m_devices.Add(device);
				return this;
			}

			public AdRequest Build()
			{
				Debug.Log("GoogleMobileAds.AdRequest.Builder::Build() > " + m_devices.Count + " test devices");
				return new AdRequest { TestDevices = new List<string>(m_devices) };
			}
		}
	}

	/// <summary>
	/// What banners and interstitials share: the ad unit, the loaded slot and the events.
	/// </summary>
	public abstract class AdView
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
#pragma warning disable CS0067 // the viewer never leaves the app through an ad here
		public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067

		public readonly string AdUnitId;
		public AdRequest LastRequest;
		public bool Destroyed;
		public int Shows; // interstitial shows
		protected bool m_loaded;

		protected AdView(string adUnitId)
		{
			AdUnitId = adUnitId;
		}

		/// <summary>
		/// Fills the slot and raises OnAdLoaded, or raises OnAdFailedToLoad when AdRequest.FailLoads is set.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
			LastRequest = request;
			m_loaded = !AdRequest.FailLoads;
			Log("LoadAd() > " + (m_loaded ? "loaded" : "no fill"));
			if (m_loaded)
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			else
				OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
		}

		public bool IsLoaded()
		{
			Log("IsLoaded() > " + m_loaded);
			return m_loaded;
		}

		public void Destroy()
		{
			Log("Destroy()");
			Destroyed = true;
			m_loaded = false;
		}

		/// <summary>
		/// Shows the loaded ad: empties the slot, raises OnAdOpening, then OnAdClosed as a viewer closing
		/// it without a click. Nothing when none is loaded.
		/// </summary>
		protected void Present()
		{
			Log("Show() > " + (m_loaded ? "shown" : "nothing loaded"));
			if (!m_loaded)
				return;
			Shows++;
			m_loaded = false;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		protected void Log(string call)
		{
			Debug.Log("GoogleMobileAds." + GetType().Name + "(" + AdUnitId + ")::" + call);
		}
	}

	/// <summary>
	/// A banner: shown and hidden in place once loaded.
	/// </summary>
	public class BannerView : AdView
	{
		public static readonly List<BannerView> All = new List<BannerView>();

		public readonly AdSize Size;
		public readonly AdPosition Position;
		public bool Visible = true;

		public BannerView(string adUnitId, AdSize size, AdPosition position) : base(adUnitId)
		{
			Size = size;
			Position = position;
			All.Add(this);
			Log("new(" + position + ", height " + size.Height + ")");
		}

		public void Show()
		{
			Log("Show()");
			Visible = true;
		}

		public void Hide()
		{
			Log("Hide()");
			Visible = false;
		}
	}

	public class InterstitialAd : AdView
	{
		public static readonly List<InterstitialAd> All = new List<InterstitialAd>();

		public InterstitialAd(string adUnitId) : base(adUnitId)
		{
			All.Add(this);
			Log("new()");
		}

		public void Show()
		{
			Present();
		}
	}
}
