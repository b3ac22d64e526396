// Stand-in for the Supersonic Unity SDK: the agent that is started, set up for interstitials and told of the app start.
using UnityEngine;

namespace Supersonic
{
	/// <summary>
	/// The SDK's agent. Holds what it was given.
	/// </summary>
	public static class Agent
	{
		public static bool Started;
		public static string AppKey;
		public static string UserId;
		public static int AppStartsReported;

		public static void start()
		{
			Debug.Log("Supersonic.Agent::start()");
			Started = true;
		}

		public static void initInterstitial(string appKey, string userId)
		{
			Debug.Log("Supersonic.Agent::initInterstitial(" + appKey + ", " + userId + ")");
			AppKey = appKey;
			UserId = userId;
		}

		public static void reportAppStarted()
		{
			AppStartsReported++;
			Debug.Log("Supersonic.Agent::reportAppStarted() > " + AppStartsReported + (Started ? "" : " (agent not started)"));
		}

		public static void Reset()
		{
			Started = false;
			AppKey = null;
			UserId = null;
			AppStartsReported = 0;
		}
	}
}
