namespace Plugin {
	/// <summary>
	/// Outcomes a network reports through AdvertisingEvent.
	/// </summary>
	public enum EventTypes
	{
		FetchSuccess,
		FetchFailed,
		Failed,
		Opened,
		Skipped,
		Finished,
		Closed
	}
}
