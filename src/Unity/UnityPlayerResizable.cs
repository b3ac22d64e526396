using UnityEngine;

namespace Plugin.Unity {
	/// <summary>
	/// Pads Unity's player view, so a banner can sit beside the game instead of over it.
	/// </summary>
	public static class UnityPlayerResizable
	{
		/// <summary>
		/// Pads the player view by these dp (px = dp x density), on the UI thread.
		/// </summary>
		public static void setPaddingDp(int left, int top, int right, int bottom)
		{
			float density = Density;
			Plugin.Instance.ActivityContext.Call("runOnUiThread", new AndroidJavaRunnable(() => {
				PlayerView.Call("setPadding", ToPx(left, density), ToPx(top, density), ToPx(right, density), ToPx(bottom, density));
			}));
		}

		public static int PaddingDpLeft {
			get { return ToDp(PlayerView.Call<int>("getPaddingLeft")); }
		}

		public static int PaddingDpTop {
			get { return ToDp(PlayerView.Call<int>("getPaddingTop")); }
		}

		public static int PaddingDpRight {
			get { return ToDp(PlayerView.Call<int>("getPaddingRight")); }
		}

		public static int PaddingDpBottom {
			get { return ToDp(PlayerView.Call<int>("getPaddingBottom")); }
		}

		/// <summary>
		/// The player view: the activity's mUnityPlayer.
		/// </summary>
		private static AndroidJavaObject PlayerView {
			get { return Plugin.Instance.ActivityContext.Get<AndroidJavaObject>("mUnityPlayer"); }
		}

		/// <summary>
		/// Pixels per dp.
		/// </summary>
		private static float Density {
			get {
				return Plugin.Instance.ActivityContext.Call<AndroidJavaObject>("getResources").Call<AndroidJavaObject>("getDisplayMetrics").Get<float>("density");
			}
		}

		private static int ToPx(int dp, float density)
		{
			return (int)(dp * density + 0.5f);
		}

		private static int ToDp(int px)
		{
			return (int)(px / Density + 0.5f);
		}
	}
}
