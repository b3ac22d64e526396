using UnityEngine;

namespace Plugin {
	/// <summary>
	/// Plugin.
	/// </summary>
	public class Plugin : Singleton<Plugin>
	{
		public static readonly string 	PAKAGE = "com.plugin.";
		
		private AndroidJavaClass 		m_activityClass;
		private AndroidJavaObject 		m_activityContext;
		private AndroidJavaObject 		m_applicationContext;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Plugin.Plugin"/> class.
		/// </summary>
		public Plugin()
		{
			Debug.Log ("Initialization Plugin");
			// Only works on Android; elsewhere AndroidJavaClass can't reach the Java player class.
			m_activityClass 		= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			// The activity is captured once at construction; later changes of activity aren't
			// picked up.
			m_activityContext 		= m_activityClass.GetStatic<AndroidJavaObject>("currentActivity");
			// Needs the activity to exist already, so the singleton must be built after the player
			// has started.
			m_applicationContext	= m_activityContext.Call<AndroidJavaObject>("getApplicationContext");
		}

		/// <summary>
		/// Gets the activity class.
		/// </summary>
		/// <value>The activity class.</value>
		public AndroidJavaClass ActivityClass
		{
			get {
				return m_activityClass;
			}
		}

		/// <summary>
		/// Gets the activity context.
		/// </summary>
		/// <value>The activity context.</value>
		public AndroidJavaObject ActivityContext
		{
			get {
				return m_activityContext;
			}
		}

		/// <summary>
		/// Gets the application context.
		/// </summary>
		/// <value>The application context.</value>
		public AndroidJavaObject ApplicationContext
		{
			get {
				return m_applicationContext;
			}
		}
	}
}
