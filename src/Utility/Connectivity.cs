using UnityEngine;

namespace Plugin.Utility {
	/// <summary>
	/// The device's network, read from Android's ConnectivityManager.
	/// </summary>
	public static class Connectivity
	{
		/// <summary>
		/// Gets the active network, or null when there is none.
		/// </summary>
		public static NetworkInfo getActiveNetworkInfo()
		{
			AndroidJavaObject manager = Plugin.Instance.ApplicationContext.Call<AndroidJavaObject>("getSystemService", "connectivity");
			AndroidJavaObject info = manager.Call<AndroidJavaObject>("getActiveNetworkInfo");
			return info != null ? new NetworkInfo(info) : null;
		}

		/// <summary>
		/// Whether there is an active network and it is connected.
		/// </summary>
		public static bool isNetworkConnected()
		{
			NetworkInfo info = getActiveNetworkInfo();
			return info != null && info.isConnected();
		}
	}

	/// <summary>
	/// An Android NetworkInfo.
	/// </summary>
	public class NetworkInfo
	{
		private AndroidJavaObject m_info;

		public NetworkInfo(AndroidJavaObject info)
		{
			m_info = info;
		}

		/// <summary>
		/// The network type (ConnectivityManager.TYPE_*: 1 is Wi-Fi).
		/// </summary>
		public int getType()
		{
			return m_info.Call<int>("getType");
		}

		public bool isConnected()
		{
			return m_info.Call<bool>("isConnected");
		}
	}
}
