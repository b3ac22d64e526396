using System.Collections.Generic;

namespace Plugin {
	/// <summary>
	/// A network that reports installs.
	/// </summary>
	public interface IAdvertisingTracking : IAdvertising
	{
		string TrackingCode { get; }

		void InitializateTracking(Tracking tracking, Dictionary<string, object> config);
		void InitializateTracking(Tracking tracking);
	}
}
