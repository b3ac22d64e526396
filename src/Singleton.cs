using System;

namespace Plugin {
	/// <summary>
	/// Lazy singleton for plain classes: the instance is built on first use.
	/// </summary>
	public class Singleton<T> where T : class, new()
	{
		private static readonly Lazy<T> m_instance = new Lazy<T>(() => new T());

		public static T Instance {
			get {
				return m_instance.Value;
			}
		}
	}
}
