using System;
using UnityEngine;

namespace Plugin.AudienceNetwork {
	/// <summary>
	/// Audience Network interstitial: the Java ad for a placement, with this object as its listener.
	/// </summary>
	public class InterstitialAd : AndroidJavaProxy
	{
		public event Action<AdError> OnError;
		public event Action OnAdLoaded;
		public event Action OnAdClicked;
		public event Action OnInterstitialDisplayed;
		public event Action OnInterstitialDismissed;

		private AndroidJavaObject m_interstitial;

		/// <summary>
		/// Creates the ad with the current activity and listens to it.
		/// </summary>
		public InterstitialAd(string placementId) : base("com.facebook.ads.InterstitialAdListener")
		{
			m_interstitial = new AndroidJavaObject("com.facebook.ads.InterstitialAd", Plugin.Instance.ActivityContext, placementId);
			m_interstitial.Call("setAdListener", this);
		}

		public void LoadInterstitiaAd()
		{
			m_interstitial.Call("loadAd");
		}

		/// <summary>
		/// Shows the loaded ad; false when none is loaded.
		/// </summary>
		public bool ShowInterstitiaAd()
		{
			return m_interstitial.Call<bool>("show");
		}

		public bool isAdLoaded()
		{
			return m_interstitial.Call<bool>("isAdLoaded");
		}

		// InterstitialAdListener, called from Java.

		public void onError(AndroidJavaObject ad, AndroidJavaObject error)
		{
			if (OnError != null) OnError(new AdError(error));
		}

		public void onAdLoaded(AndroidJavaObject ad)
		{
			if (OnAdLoaded != null) OnAdLoaded();
		}

		public void onAdClicked(AndroidJavaObject ad)
		{
			if (OnAdClicked != null) OnAdClicked();
		}

		public void onInterstitialDisplayed(AndroidJavaObject ad)
		{
			if (OnInterstitialDisplayed != null) OnInterstitialDisplayed();
		}

		public void onInterstitialDismissed(AndroidJavaObject ad)
		{
			if (OnInterstitialDismissed != null) OnInterstitialDismissed();
		}
	}
}
