// Stand-in for the StartApp Unity SDK: one interstitial loaded and shown through the game's listeners.
using UnityEngine;

namespace StartApp
{
	/// <summary>
	/// The SDK's entry: ids, init, load and show. Holds the SDK's switch and what it was given.
	/// </summary>
	public static class StartAppWrapper
	{
		public interface AdEventListener
		{
			void onReceiveAd();
			void onFailedToReceiveAd();
		}

		public interface AdDisplayListener
		{
			void adHidden();
			void adDisplayed();
			void adClicked();
		}

		public static string applicatonId;
		public static string developerId;

		/// <summary>
		/// When true, every load fails and calls onFailedToReceiveAd.
		/// </summary>
		public static bool FailLoads;
		public static bool Initialized;
		public static bool Loaded;
		public static int Loads;
		public static int Shows;

		public static void init()
		{
			Debug.Log("StartApp.StartAppWrapper::init() > app " + applicatonId + ", developer " + developerId);
			Initialized = true;
		}

		/// <summary>
		/// Fills the slot and calls onReceiveAd, or onFailedToReceiveAd when FailLoads is set.
		/// </summary>
		public static void loadAd(AdEventListener listener)
		{
			Loads++;
			Loaded = !FailLoads;
			Debug.Log("StartApp.StartAppWrapper::loadAd() > " + (Loaded ? "received" : "failed"));
			if (Loaded)
				listener.onReceiveAd();
			else
				listener.onFailedToReceiveAd();
		}

		/// <summary>
		/// Shows the loaded ad: empties the slot, calls adDisplayed, then adHidden as a viewer closing it.
		/// Returns false and calls nothing when none is loaded.
		/// </summary>
		public static bool showAd(AdDisplayListener listener)
		{
			Debug.Log("StartApp.StartAppWrapper::showAd() > " + (Loaded ? "shown" : "nothing loaded"));
			if (!Loaded)
				return false;
			Shows++;
			Loaded = false;
			listener.adDisplayed();
			listener.adHidden();
			return true;
		}

		/// <summary>
		/// Clears the ids, the switch and the slot.
		/// </summary>
		public static void Reset()
		{
			applicatonId = null;
			developerId = null;
			FailLoads = false;
			Initialized = false;
			Loaded = false;
			Loads = 0;
			Shows = 0;
		}
	}
}
