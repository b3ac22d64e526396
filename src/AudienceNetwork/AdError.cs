/*
 * Wraps an error object from the Android Audience Network SDK, reading its code and message by
 * Java calls each time they are asked for.
 */
using UnityEngine;

namespace Plugin.AudienceNetwork {
	/// <summary>
	/// An Audience Network error.
	/// </summary>
	public class AdError
	{
		private AndroidJavaObject m_error;

		public AdError(AndroidJavaObject error)
		{
			m_error = error;
		}

		public int getErrorCode()
		{
			return m_error.Call<int>("getErrorCode");
		}

		public string getErrorMessage()
		{
			return m_error.Call<string>("getErrorMessage");
		}
	}
}
