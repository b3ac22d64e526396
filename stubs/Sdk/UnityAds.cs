// Stand-in for Unity Ads (UnityEngine.Advertisements): video zones precached at start, shown with a result callback.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	/// <summary>
	/// How a show runs and where its result goes.
	/// </summary>
	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	/// <summary>
	/// The SDK's entry. Zones are filled by precaching at Initialize; a show empties its zone, which fills
	/// again after the show while allowPrecache is on.
	/// </summary>
	public static class Advertisement
	{
		public static bool isSupported = true;
		public static bool allowPrecache;

		/// <summary>
		/// When true, precaching fills no zone, so isReady is false and Show reports Failed.
		/// </summary>
		public static bool FailLoads;

		/// <summary>
		/// Zones set up as rewarded (not skippable), as on the dashboard: their show reports Finished.
		/// A show of any other zone reports Skipped, the viewer closing the video.
		/// </summary>
		public static readonly HashSet<string> RewardedZones = new HashSet<string>();

		public static string GameId;
		public static bool TestMode;

		/// <summary>
		/// Zones shown, in order.
		/// </summary>
		public static readonly List<string> Shown = new List<string>();

		private static bool s_filled;
		private static readonly HashSet<string> s_empty = new HashSet<string>();

		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId, bool testMode)
		{
			GameId = gameId;
			TestMode = testMode;
			isInitialized = true;
			s_filled = allowPrecache && !FailLoads;
			s_empty.Clear();
			Debug.Log("UnityEngine.Advertisements.Advertisement::Initialize(" + gameId + ", " + testMode + ") > " + (s_filled ? "zones precached" : "nothing cached"));
		}

		public static bool isReady(string zone)
		{
			bool ready = Ready(zone);
			Debug.Log("UnityEngine.Advertisements.Advertisement::isReady(" + zone + ") > " + ready);
			return ready;
		}

		/// <summary>
		/// Plays the zone's video and reports its result; Failed when the zone is not ready.
		/// </summary>
		public static void Show(string zone, ShowOptions options)
		{
			ShowResult result = ShowResult.Failed;
			if (Ready(zone))
			{
				Shown.Add(zone);
				s_empty.Add(zone);
				result = RewardedZones.Contains(zone) ? ShowResult.Finished : ShowResult.Skipped;
			}
			Debug.Log("UnityEngine.Advertisements.Advertisement::Show(" + zone + ", pause " + options.pause + ") > " + result);
			options.resultCallback?.Invoke(result);
			if (allowPrecache && !FailLoads)
				s_empty.Remove(zone);
		}

		private static bool Ready(string zone)
		{
			return isInitialized && s_filled && !s_empty.Contains(zone);
		}

		/// <summary>
		/// Clears the switches, the zones and what was given.
		/// </summary>
		public static void Reset()
		{
			isSupported = true;
			allowPrecache = false;
			FailLoads = false;
			RewardedZones.Clear();
			GameId = null;
			TestMode = false;
			Shown.Clear();
			isInitialized = false;
			s_filled = false;
			s_empty.Clear();
		}
	}
}
