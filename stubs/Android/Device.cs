// Stand-in for the Android device as the plug-in reads it through the bridge: Unity's player activity and view, connectivity, build version and accounts.
using System.Collections.Generic;
using System.Linq;

namespace Stubs
{
	/// <summary>
	/// Puts the device and the Java-side SDKs back as new.
	/// </summary>
	public static class AndroidDevice
	{
		/// <summary>
		/// Connected Wi-Fi, SDK 23, no accounts, density 2, no padding; the SDKs' switches and records cleared.
		/// </summary>
		public static void Reset()
		{
			android.net.ConnectivityManager.ActiveNetwork = new android.net.NetworkInfo(android.net.ConnectivityManager.TYPE_WIFI, true);
			android.os.Build.VERSION.SDK_INT = 23;
			android.accounts.AccountManager.Accounts.Clear();
			com.unity3d.player.UnityPlayer.currentActivity.getResources().getDisplayMetrics().density = 2f;
			com.unity3d.player.UnityPlayer.currentActivity.mUnityPlayer.setPadding(0, 0, 0, 0);
			com.facebook.ads.InterstitialAd.Reset();
			com.flurry.android.FlurryAgent.Reset();
			com.google.android.gms.analytics.Tracker.Reset();
		}
	}
}

namespace com.unity3d.player
{
	/// <summary>
	/// The player's view; its class holds the current activity.
	/// </summary>
	public class UnityPlayer
	{
		public static readonly android.app.Activity currentActivity = new android.app.Activity();

		private int[] m_padding = new int[4];

		public void setPadding(int left, int top, int right, int bottom) { m_padding = new[] { left, top, right, bottom }; }
		public int getPaddingLeft() { return m_padding[0]; }
		public int getPaddingTop() { return m_padding[1]; }
		public int getPaddingRight() { return m_padding[2]; }
		public int getPaddingBottom() { return m_padding[3]; }
	}
}

namespace android.content
{
	public class Context
	{
		/// <summary>
		/// "connectivity" gives the ConnectivityManager; other services aren't here.
		/// </summary>
		public object getSystemService(string name)
		{
			return name == "connectivity" ? new android.net.ConnectivityManager() : null;
		}
	}
}

namespace android.content.res
{
	public class Resources
	{
		private readonly android.util.DisplayMetrics m_metrics = new android.util.DisplayMetrics();

		public android.util.DisplayMetrics getDisplayMetrics() { return m_metrics; }
	}
}

namespace android.util
{
	public class DisplayMetrics
	{
		/// <summary>
		/// Pixels per dp.
		/// </summary>
		public float density = 2f;
	}
}

namespace android.app
{
	/// <summary>
	/// Unity's activity: holds the player view in mUnityPlayer.
	/// </summary>
	public class Activity : android.content.Context
	{
		public com.unity3d.player.UnityPlayer mUnityPlayer = new com.unity3d.player.UnityPlayer();

		private readonly android.content.Context m_application = new android.content.Context();
		private readonly android.content.res.Resources m_resources = new android.content.res.Resources();

		public android.content.Context getApplicationContext() { return m_application; }
		public android.content.res.Resources getResources() { return m_resources; }

		/// <summary>
		/// Runs it at once: the stand-in has only one thread.
		/// </summary>
		public void runOnUiThread(UnityEngine.AndroidJavaRunnable action) { action(); }
	}
}

namespace android.net
{
	public class ConnectivityManager
	{
		public const int TYPE_MOBILE = 0;
		public const int TYPE_WIFI = 1;

		/// <summary>
		/// The device's network, set by the host and tests: null when offline.
		/// </summary>
		public static NetworkInfo ActiveNetwork = new NetworkInfo(TYPE_WIFI, true);

		public NetworkInfo getActiveNetworkInfo() { return ActiveNetwork; }
	}

	public class NetworkInfo
	{
		private readonly int m_type;
		private readonly bool m_connected;

		public NetworkInfo(int type, bool connected)
		{
			m_type = type;
			m_connected = connected;
		}

		public int getType() { return m_type; }
		public bool isConnected() { return m_connected; }
	}
}

namespace android.os
{
	public static class Build
	{
		public static class VERSION
		{
			/// <summary>
			/// The device's API level, settable.
			/// </summary>
			public static int SDK_INT = 23;
		}
	}
}

namespace android.accounts
{
	public class Account
	{
		public readonly string name;
		public readonly string type;

		public Account(string name, string type)
		{
			this.name = name;
			this.type = type;
		}
	}

	public class AccountManager
	{
		/// <summary>
		/// The device's accounts, set by the host and tests; none by default.
		/// </summary>
		public static readonly List<Account> Accounts = new List<Account>();

		public static AccountManager get(android.content.Context context) { return new AccountManager(); }

		public Account[] getAccountsByType(string type) { return Accounts.Where(a => a.type == type).ToArray(); }
	}
}
