// Stand-in for the Heyzap Unity SDK: interstitial and rewarded (incentivized) ads reporting their state strings to a display listener.
using System;
using UnityEngine;

namespace Heyzap
{
	/// <summary>
	/// Starts the SDK; holds what it was started with and the SDK's switches.
	/// </summary>
	public static class HeyzapAds
	{
		/// <summary>
		/// When true, every fetch fails and reports "fetch_failed".
		/// </summary>
		public static bool FailLoads;
		public static string PublisherId;
		public static int Flags;

		public static void Start(string publisherId, int flags)
		{
			Debug.Log("Heyzap.HeyzapAds::Start(" + publisherId + ", " + flags + ")");
			PublisherId = publisherId;
			Flags = flags;
		}

		/// <summary>
		/// Clears the switch, the start and both ad types' state and listeners.
		/// </summary>
		public static void Reset()
		{
			FailLoads = false;
			PublisherId = null;
			Flags = 0;
			HZInterstitialAd.Slot = new HZSlot("HZInterstitialAd", false);
			HZIncentivizedAd.Slot = new HZSlot("HZIncentivizedAd", true);
		}
	}

	/// <summary>
	/// One ad type's state: the fetched ad, the listener and the calls counted.
	/// </summary>
	public class HZSlot
	{
		public const string Tag = "default";

		public readonly string Name;
		public readonly bool Rewarded;
		public Action<string, string> Listener;
		public bool Available;
		public int Fetches;
		public int Shows;

		public HZSlot(string name, bool rewarded)
		{
			Name = name;
			Rewarded = rewarded;
		}

		/// <summary>
		/// Fills the slot and reports "available", or "fetch_failed" when HeyzapAds.FailLoads is set.
		/// </summary>
		public void Fetch()
		{
			Fetches++;
			Available = !HeyzapAds.FailLoads;
			Raise("Fetch()", Available ? "available" : "fetch_failed");
		}

		/// <summary>
		/// Reports "show", for rewarded "incentivized_result_complete", then "hide" as a viewer closing it;
		/// "failed" when nothing is fetched.
		/// </summary>
		public void Show()
		{
			if (!Available)
			{
				Raise("Show()", "failed");
				return;
			}
			Shows++;
			Available = false;
			Raise("Show()", Rewarded ? "show,incentivized_result_complete,hide" : "show,hide");
		}

		public bool IsAvailable()
		{
			Debug.Log("Heyzap." + Name + "::IsAvailable() > " + Available);
			return Available;
		}

		private void Raise(string call, string states)
		{
			Debug.Log("Heyzap." + Name + "::" + call + " > " + states);
			foreach (string state in states.Split(','))
				Listener?.Invoke(state, Tag);
		}
	}

	/// <summary>
	/// Interstitial ads.
	/// </summary>
	public static class HZInterstitialAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);

		public static HZSlot Slot = new HZSlot("HZInterstitialAd", false);

		public static void SetDisplayListener(AdDisplayListener listener)
		{
			Debug.Log("Heyzap.HZInterstitialAd::SetDisplayListener()");
			Slot.Listener = listener == null ? null : new Action<string, string>(listener);
		}

		public static void Fetch() { Slot.Fetch(); }
		public static void Show() { Slot.Show(); }
		public static bool IsAvailable() { return Slot.IsAvailable(); }
	}

	/// <summary>
	/// Rewarded video ads.
	/// </summary>
	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);

		public static HZSlot Slot = new HZSlot("HZIncentivizedAd", true);

		public static void SetDisplayListener(AdDisplayListener listener)
		{
			Debug.Log("Heyzap.HZIncentivizedAd::SetDisplayListener()");
			Slot.Listener = listener == null ? null : new Action<string, string>(listener);
		}

		public static void Fetch() { Slot.Fetch(); }
		public static void Show() { Slot.Show(); }
		public static bool IsAvailable() { return Slot.IsAvailable(); }
	}
}
