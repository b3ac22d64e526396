using UnityEngine;

namespace Plugin {
	/// <summary>
	/// A Google Analytics tracker for one tracking id.
	/// </summary>
	public class AnalyticsGoogleWrappers
	{
		private static readonly string PACKAGE = "com.google.android.gms.analytics.";

		private AndroidJavaObject m_tracker;

		public AnalyticsGoogleWrappers(string id)
		{
			AndroidJavaObject analytics = new AndroidJavaClass(PACKAGE + "GoogleAnalytics").CallStatic<AndroidJavaObject>("getInstance", Plugin.Instance.ApplicationContext);
			m_tracker = analytics.Call<AndroidJavaObject>("newTracker", id);
		}

		/// <summary>
		/// Sends the name as a screen view.
		/// </summary>
		public void logEvent(string eventName)
		{
			m_tracker.Call("setScreenName", eventName);
			m_tracker.Call("send", new AndroidJavaObject(PACKAGE + "HitBuilders$ScreenViewBuilder").Call<AndroidJavaObject>("build"));
		}

		/// <summary>
		/// Sends an event hit with this category and action.
		/// </summary>
		public void logEventeParams(string category, string action)
		{
			AndroidJavaObject builder = new AndroidJavaObject(PACKAGE + "HitBuilders$EventBuilder");
			builder.Call<AndroidJavaObject>("setCategory", category);
			builder.Call<AndroidJavaObject>("setAction", action);
			m_tracker.Call("send", builder.Call<AndroidJavaObject>("build"));
		}
	}
}
