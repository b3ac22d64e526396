using UnityEngine;

namespace Plugin {
	/// <summary>
	/// Install tracking through the Supersonic agent.
	/// </summary>
	public static class SupersonicWrapper
	{
		/// <summary>
		/// Reports the app start to the Supersonic agent.
		/// </summary>
		public static void Traking()
		{
			Debug.Log ("SupersonicWrapper::Traking()");
			Supersonic.Agent.reportAppStarted();
		}
	}
}
