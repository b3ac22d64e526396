using UnityEngine;

namespace Plugin {
	public class Tracking
	{
		/// <summary>
		/// The PlayerPrefs key is this prefix plus TrackingCode, e.g. "tracking_TJ".
		/// </summary>
		private static readonly string KEY_PEFFIX		= "tracking_";
		
		public bool force					= false;
		/// <summary>
		/// Tracking needs SDK_INIT of at least this value unless force is set.
		/// </summary>
		public int build					= 17;
		/// <summary>
		/// All zeros by default, so Random.value &lt; 0 never holds and unforced tracking never
		/// fires.
		/// </summary>
		public float[] values				= new float[3];
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Plugin.Tracking"/> class.
		/// </summary>
		public Tracking () {
			
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Plugin.Tracking"/> class.
		/// </summary>
		/// <param name="force">If set to <c>true</c> force.</param>
		public Tracking (bool force)
		{
			this.force = force;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Plugin.Tracking"/> class.
		/// </summary>
		/// <param name="values">Values.</param>
		public Tracking (float[] values)
		{
			this.values = values;
		}
		
		/// <summary>
		/// Determines whether this instance is tracking.
		/// </summary>
		/// <returns><c>true</c> if this instance is tracking; otherwise, <c>false</c>.</returns>
		/// <param name="tracking">Tracking.</param>
		public bool IsTracking (IAdvertisingTracking tracking) {
			// Three independent draws; with values {0.5,0.5,0.5} the chance is 0.125. force skips
			// every check, even the already-done flag.
			if (force || (global::Plugin.Utility.Build.VERSION.SDK_INIT >= build && Random.value < values[0] && Random.value < values[1] && Random.value < values[2] && !this.getTrackingInitializate(tracking))) {
				// Saved before the request runs, so a failed request is not retried.
				this.setTrackingInitializate(tracking);
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Sets the tracking initializate.
		/// </summary>
		/// <param name="tracking">Tracking.</param>
		public void setTrackingInitializate (IAdvertisingTracking tracking) {
			PlayerPrefs.SetInt(KEY_PEFFIX + tracking.TrackingCode, 1);
			PlayerPrefs.Save();
		}
		
		/// <summary>
		/// Gets the tracking initializate.
		/// </summary>
		/// <returns><c>true</c>, if tracking initializate was gotten, <c>false</c> otherwise.</returns>
		/// <param name="tracking">Tracking.</param>
		public bool getTrackingInitializate (IAdvertisingTracking tracking) {
			if (!PlayerPrefs.HasKey(KEY_PEFFIX + tracking.TrackingCode)) {
				// Writes 0 for a missing key, so the key exists from the first check on.
				PlayerPrefs.SetInt(KEY_PEFFIX + tracking.TrackingCode, 0);
				PlayerPrefs.Save();
			}
			return PlayerPrefs.GetInt(KEY_PEFFIX + tracking.TrackingCode) == 1 ? true : false;
		}

		/// <summary>
		/// Gets the force.
		/// </summary>
		/// <value>The force.</value>
		public static Tracking FORCE
		{
			get {
				// Makes a new forced instance on each access.
				return new Tracking (true);
			}
		}
	}
}
