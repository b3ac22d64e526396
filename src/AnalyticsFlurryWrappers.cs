using UnityEngine;

namespace Plugin {
	/// <summary>
	/// Flurry's Android agent, started for one API key.
	/// </summary>
	public class AnalyticsFlurryWrappers
	{
		private AndroidJavaClass m_agent;

		/// <summary>
		/// Starts Flurry with the application context and the id.
		/// </summary>
		public AnalyticsFlurryWrappers(string id)
		{
			m_agent = new AndroidJavaClass("com.flurry.android.FlurryAgent");
			m_agent.CallStatic("init", Plugin.Instance.ApplicationContext, id);
		}

		public void logEvent(string eventName)
		{
			m_agent.CallStatic("logEvent", eventName);
		}

		/// <summary>
		/// Logs the event named by the category, with the action as its "action" parameter.
		/// </summary>
		public void logEventeParams(string category, string action)
		{
			AndroidJavaObject parameters = new AndroidJavaObject("java.util.HashMap");
			parameters.Call("put", "action", action);
			m_agent.CallStatic("logEvent", category, parameters);
		}
	}
}
