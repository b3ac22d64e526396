namespace Plugin {
	/// <summary>
	/// A network that shows rewarded videos.
	/// </summary>
	public interface IAdvertisingVideo : IAdvertising
	{
		bool EnabledVideo { get; set; }
		bool DisabledAutomaticFetchVideo { get; set; }

		bool ShowVideo(AdvertisingEvent e);
		void FetchVideo(AdvertisingEvent e = null);
		bool isAvailableVideo();
	}
}
