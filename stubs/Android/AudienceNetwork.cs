// Stand-in for Facebook's Audience Network Android SDK behind the bridge: an interstitial that loads, shows and calls back its listener, the test devices and the error.
using System.Collections.Generic;
using UnityEngine;

namespace com.facebook.ads
{
	/// <summary>
	/// An interstitial slot for one placement; callbacks go synchronously to the listener proxy.
	/// </summary>
	public class InterstitialAd
	{
		/// <summary>
		/// When true, every load fails (no fill) and calls the listener's onError.
		/// </summary>
		public static bool FailLoads;

		/// <summary>
		/// Placement ids of the ads made, and of the ads shown, in order.
		/// </summary>
		public static readonly List<string> PlacementIds = new List<string>();
		public static readonly List<string> Shown = new List<string>();

		private readonly string m_placementId;
		private AndroidJavaProxy m_listener;
		private bool m_loaded;

		public InterstitialAd(global::android.content.Context context, string placementId)
		{
			m_placementId = placementId;
			PlacementIds.Add(placementId);
		}

		public void setAdListener(AndroidJavaProxy listener) { m_listener = listener; }

		public bool isAdLoaded() { return m_loaded; }

		public void loadAd()
		{
			m_loaded = !FailLoads;
			if (m_listener == null)
				return;
			if (m_loaded)
				m_listener.Invoke("onAdLoaded", new object[] { this });
			else
				m_listener.Invoke("onError", new object[] { this, new AdError(AdError.NO_FILL_ERROR_CODE, "No fill") });
		}

		/// <summary>
		/// Shows a loaded ad, which a viewer then closes; false when none is loaded.
		/// </summary>
		public bool show()
		{
			if (!m_loaded)
				return false;
			m_loaded = false;
			Shown.Add(m_placementId);
			if (m_listener != null) {
				m_listener.Invoke("onInterstitialDisplayed", new object[] { this });
				m_listener.Invoke("onInterstitialDismissed", new object[] { this });
			}
			return true;
		}

		/// <summary>
		/// Clears the switch, the records and the test devices.
		/// </summary>
		public static void Reset()
		{
			FailLoads = false;
			PlacementIds.Clear();
			Shown.Clear();
			AdSettings.TestDevices.Clear();
		}
	}

	public static class AdSettings
	{
		public static readonly List<string> TestDevices = new List<string>();

		public static void addTestDevice(string deviceIdHash) { TestDevices.Add(deviceIdHash); }
	}

	public class AdError
	{
		public const int NO_FILL_ERROR_CODE = 1001;

		private readonly int m_code;
		private readonly string m_message;

		public AdError(int code, string message)
		{
			m_code = code;
			m_message = message;
		}

		public int getErrorCode() { return m_code; }
		public string getErrorMessage() { return m_message; }
	}
}
