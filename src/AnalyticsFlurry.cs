using UnityEngine;

namespace Plugin {
	/// <summary>
	/// Flurry analytics.
	/// </summary>
	public class AnalyticsFlurry : SingletonDontDestroy<AnalyticsFlurry>, IAnalytics
	{
		private AnalyticsFlurryWrappers analyticsFlurryWrappers;

		[HeaderAttribute("Configuration Flurry Analytics:")]
		public bool actived;

		public string id					= "xxxxxxxxxxxxx";

		[HeaderAttribute("Configuration view initial:")]
		public bool sendViewInitial			= true;
		public string nameViewInitial		= "Home Screen";

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Plugin.AnalyticsFlurry"/> is actived.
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
			// The base Awake runs first for the singleton setup, and the wrapper is built only
			// when actived.
			base.Awake();
			if (actived) {
				analyticsFlurryWrappers = new AnalyticsFlurryWrappers (id);
			}
		}

		/// <summary>
		/// Start this instance.
		/// </summary>
		void Start() {
			// Sent once at Start, only if Awake created the wrapper.
			if (analyticsFlurryWrappers != null && actived && sendViewInitial) {
				analyticsFlurryWrappers.logEvent (nameViewInitial);
			}
		}

		/// <summary>
		/// Sends the event.
		/// </summary>
		/// <param name="eventName">Event name.</param>
		public void sendEvent(string eventName)
		{
			// Goes through Native, so an event is logged even when actived is false.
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
		public AnalyticsFlurryWrappers Native {
			get {
				// Built lazily, so calls work without activation by creating the wrapper with the
				// current id.
				if (analyticsFlurryWrappers == null) {
					analyticsFlurryWrappers = new AnalyticsFlurryWrappers (id);
				}
				return analyticsFlurryWrappers;
			}
		}
	}
}
