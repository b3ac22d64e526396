using UnityEngine;

namespace Plugin.AudienceNetwork {
	/// <summary>
	/// Audience Network settings.
	/// </summary>
	public static class AdSetting
	{
		/// <summary>
		/// Marks a device (by its hashed id) as a test device, so it gets test ads.
		/// </summary>
		public static void addTestDevice(string hashedId)
		{
			new AndroidJavaClass("com.facebook.ads.AdSettings").CallStatic("addTestDevice", hashedId);
		}
	}
}
