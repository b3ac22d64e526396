/*
 * Extends the ad network contract with interstitial on/off switches, plus fetch, show and
 * availability calls.
 */
namespace Plugin {
	/// <summary>
	/// A network that shows interstitials.
	/// </summary>
	public interface IAdvertisingInterstitial : IAdvertising
	{
		bool EnabledInterstitial { get; set; }
		bool DisabledAutomaticFetchInterstitial { get; set; }

		/// <summary>
		/// Unlike ShowVideo, the event may be left out here; the implementation then receives null.
		/// </summary>
		bool ShowInterstitial(AdvertisingEvent e = null);
		void FetchInterstitial(AdvertisingEvent e = null);
		bool isAvailableInterstitial();
	}
}
