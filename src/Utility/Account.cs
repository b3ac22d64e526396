using UnityEngine;

namespace Plugin.Utility {
	/// <summary>
	/// The device's accounts, read from Android's AccountManager.
	/// </summary>
	public static class Account
	{
		/// <summary>
		/// Gets the name of the first Google account, "" when none.
		/// </summary>
		public static string getGoogleAccount()
		{
			return getAccountByType("com.google");
		}

		/// <summary>
		/// Gets the name of the first account of that type, "" when none.
		/// </summary>
		public static string getAccountByType(string type)
		{
			AndroidJavaObject manager = new AndroidJavaClass("android.accounts.AccountManager").CallStatic<AndroidJavaObject>("get", Plugin.Instance.ApplicationContext);
			AndroidJavaObject[] accounts = manager.Call<AndroidJavaObject[]>("getAccountsByType", type);
			return (accounts != null && accounts.Length > 0) ? accounts[0].Get<string>("name") : "";
		}
	}
}
