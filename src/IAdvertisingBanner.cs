/*
 * Adds the banner lifecycle to IAdvertising: a network configures once, may fetch on its own
 * unless told not to, then shows, hides and reports its state.
 */
namespace Plugin {
	/// <summary>
	/// A network that shows banners.
	/// </summary>
	public interface IAdvertisingBanner : IAdvertising
	{
		bool EnabledBanner { get; set; }
		bool DisabledAutomaticFetchBanner { get; set; }

		bool ConfigurateBanner(AdvertisingEvent e = null);
		bool isConfigurateBanner();
		void FetchBanner();
		bool ShowBanner();
		void HideBanner();
		bool isAvailableBanner();
		bool isShowBanner();
	}
}
