// Stand-in for the Flurry and Google Analytics Android SDKs behind the bridge (and java.util.HashMap for their parameters): each keeps what it was sent.
using System.Collections.Generic;
using System.Linq;

namespace java.util
{
	/// <summary>
	/// A map of strings, as the analytics calls use it.
	/// </summary>
	public class HashMap : Dictionary<string, string>
	{
		/// <summary>
		/// Returns the value the key had before, or null.
		/// </summary>
		public string put(string key, string value)
		{
			TryGetValue(key, out string previous);
			this[key] = value;
			return previous;
		}

		public override string ToString()
		{
			return "{" + string.Join(", ", this.Select(e => e.Key + "=" + e.Value)) + "}";
		}
	}
}

namespace com.flurry.android
{
	public static class FlurryAgent
	{
		/// <summary>
		/// The API key of the last init (null before), and the events logged: name and parameters (null when none).
		/// </summary>
		public static string ApiKey;
		public static readonly List<KeyValuePair<string, java.util.HashMap>> Events = new List<KeyValuePair<string, java.util.HashMap>>();

		public static void init(global::android.content.Context context, string apiKey) { ApiKey = apiKey; }

		public static void logEvent(string eventId) { Events.Add(new KeyValuePair<string, java.util.HashMap>(eventId, null)); }

		public static void logEvent(string eventId, java.util.HashMap parameters) { Events.Add(new KeyValuePair<string, java.util.HashMap>(eventId, parameters)); }

		public static void Reset()
		{
			ApiKey = null;
			Events.Clear();
		}
	}
}

namespace com.google.android.gms.analytics
{
	public class GoogleAnalytics
	{
		private static readonly GoogleAnalytics m_instance = new GoogleAnalytics();

		public static GoogleAnalytics getInstance(global::android.content.Context context) { return m_instance; }

		public Tracker newTracker(string trackingId) { return new Tracker(trackingId); }
	}

	/// <summary>
	/// Sends hits for one tracking id, with the screen name set last.
	/// </summary>
	public class Tracker
	{
		/// <summary>
		/// Every hit sent by any tracker, with its "trackingId" and "screenName" (when set) added.
		/// </summary>
		public static readonly List<java.util.HashMap> Hits = new List<java.util.HashMap>();

		private readonly string m_trackingId;
		private string m_screenName;

		public Tracker(string trackingId) { m_trackingId = trackingId; }

		public void setScreenName(string screenName) { m_screenName = screenName; }

		public void send(java.util.HashMap hit)
		{
			java.util.HashMap sent = new java.util.HashMap();
			foreach (KeyValuePair<string, string> entry in hit)
				sent.put(entry.Key, entry.Value);
			sent.put("trackingId", m_trackingId);
			if (m_screenName != null)
				sent.put("screenName", m_screenName);
			Hits.Add(sent);
		}

		public static void Reset() { Hits.Clear(); }
	}

	public class HitBuilders
	{
		public class ScreenViewBuilder
		{
			public java.util.HashMap build()
			{
				java.util.HashMap hit = new java.util.HashMap();
				hit.put("hitType", "screenview");
				return hit;
			}
		}

		public class EventBuilder
		{
			private readonly java.util.HashMap m_hit = new java.util.HashMap();

			public EventBuilder() { m_hit.put("hitType", "event"); }

			public EventBuilder setCategory(string category) { m_hit.put("category", category); return this; }

			public EventBuilder setAction(string action) { m_hit.put("action", action); return this; }

			public java.util.HashMap build()
			{
				java.util.HashMap hit = new java.util.HashMap();
				foreach (KeyValuePair<string, string> entry in m_hit)
					hit.put(entry.Key, entry.Value);
				return hit;
			}
		}
	}
}
