using UnityEngine;

namespace Plugin {
	/// <summary>
	/// Google analytics.
	/// </summary>
	public class AnalyticsGoogle : SingletonDontDestroy<AnalyticsGoogle>, IAnalytics
	{
		private AnalyticsGoogleWrappers analyticsGoogleWrappers;
	
		[HeaderAttribute("Configuration Google Analytics:")]
		public bool actived;

		public string id					= "XX-nnnnnnnn-nn";

		[HeaderAttribute("Configuration view initial:")]
		public bool sendViewInitial			= true;
		public string nameViewInitial		= "Home Screen";

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Plugin.AnalyticsGoogle"/> is actived.
		/// </summary>
		/// <value><c>true</c> if actived; otherwise, <c>false</c>.</value>
		public bool Actived {
			get {
				return actived;
			}
			set {
				actived = value;
			}
		}

		/// <summary>
		/// Awake this instance.
		/// </summary>
		public override void Awake()
		{
			base.Awake();
			// The wrapper is built here only when actived; sendEvent goes through Native, which
			// builds it on first use otherwise.
			if (actived) {
				analyticsGoogleWrappers = new AnalyticsGoogleWrappers (id);
			}
		}
		
		/// <summary>
		/// Start this instance.
		/// </summary>
		void Start() {
			// Sent once at Start, only if Awake created the wrapper.
			if (analyticsGoogleWrappers != null && actived && sendViewInitial) {
				analyticsGoogleWrappers.logEvent (nameViewInitial);
			}
		}

		/// <summary>
		/// Sends the event.
		/// </summary>
		/// <param name="eventName">Event name.</param>
		public void sendEvent(string eventName)
		{
			Native.logEvent (eventName);
		}

		/// <summary>
		/// Sends the event.
		/// </summary>
		/// <param name="category">Category.</param>
		/// <param name="action">Action.</param>
		public void sendEvent(string category, string action)
		{
			Native.logEventeParams (category, action);
		}

		/// <summary>
		/// Gets the native.
		/// </summary>
		/// <value>The native.</value>
		public AnalyticsGoogleWrappers Native {
			get {
				if (analyticsGoogleWrappers == null) {
					// Built on first access even when inactive, using the current id.
					analyticsGoogleWrappers = new AnalyticsGoogleWrappers (id);
				}
				return analyticsGoogleWrappers;
			}
		}
	}
}
