using UnityEngine;

namespace Plugin.Utility {
	/// <summary>
	/// Android's Build.
	/// </summary>
	public static class Build
	{
		public static class VERSION
		{
			/// <summary>
			/// The device's API level (android.os.Build.VERSION.SDK_INT).
			/// </summary>
			public static int SDK_INIT {
				get {
					return new AndroidJavaClass("android.os.Build$VERSION").GetStatic<int>("SDK_INT");
				}
			}
		}
	}
}
