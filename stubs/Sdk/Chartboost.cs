// Stand-in for the Chartboost Unity SDK: the Chartboost component base class and the CBExternal calls that start it and cache and show an interstitial.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	/// <summary>
	/// The SDK's component; the game's subclass declares Awake itself.
	/// </summary>
	public class Chartboost : MonoBehaviour
	{
	}

	/// <summary>
	/// Named places in the game where an ad is shown.
	/// </summary>
	public static class CBLocation
	{
		public const string Default = "Default";
	}

	/// <summary>
	/// The SDK's native calls. Holds what they were given and the SDK's switch.
	/// </summary>
	public static class CBExternal
	{
		/// <summary>
		/// When true, caching fills nothing, so a later show shows nothing.
		/// </summary>
		public static bool FailLoads;
		public static string AppId;
		public static string AppSignature;
		public static string GameObjectName;

		/// <summary>
		/// Locations with a cached interstitial; locations shown, in order.
		/// </summary>
		public static readonly HashSet<string> Cached = new HashSet<string>();
		public static readonly List<string> Shown = new List<string>();

		public static void init(string appId, string appSignature)
		{
			Debug.Log("ChartboostSDK.CBExternal::init(" + appId + ", " + appSignature + ")");
			AppId = appId;
			AppSignature = appSignature;
		}

		public static void setGameObjectName(string name)
		{
			Debug.Log("ChartboostSDK.CBExternal::setGameObjectName(" + name + ")");
			GameObjectName = name;
		}

		public static void cacheInterstitial(string location)
		{
			Debug.Log("ChartboostSDK.CBExternal::cacheInterstitial(" + location + ") > " + (FailLoads ? "failed" : "cached"));
			if (!FailLoads)
				Cached.Add(location);
		}

		/// <summary>
		/// Shows the location's cached interstitial and empties it; nothing when none is cached.
		/// </summary>
		public static void showInterstitial(string location)
		{
			bool cached = Cached.Remove(location);
			Debug.Log("ChartboostSDK.CBExternal::showInterstitial(" + location + ") > " + (cached ? "shown and closed" : "nothing cached"));
			if (cached)
				Shown.Add(location);
		}

		public static void Reset()
		{
			FailLoads = false;
			AppId = null;
			AppSignature = null;
			GameObjectName = null;
			Cached.Clear();
			Shown.Clear();
		}
	}
}
