using UnityEngine;

namespace Plugin
{
	/// <summary>
	/// Generic singleton component: the first instance found or created is kept for the whole
	/// session, and any later copy destroys its own GameObject in Awake.
	/// </summary>
	public class SingletonDontDestroy<T> : MonoBehaviour where T : Component
	{
		private static volatile T m_instance = null;
		private static object syncRoot = new object ();

		public static T Instance {
			get {
				if (m_instance == null) {
					lock (syncRoot) {
						if (m_instance == null) {
							m_instance = (T)FindObjectOfType (typeof(T));
							if (m_instance == null) {
								GameObject singleton = new GameObject ();
								singleton.hideFlags = HideFlags.HideAndDontSave;
								m_instance = singleton.AddComponent<T> ();
							}
						}
					}
				}
				return m_instance;
			}
		}

		public virtual void Awake ()
		{
			if (m_instance == null) {
				lock (syncRoot) {
					if (m_instance == null) {
						m_instance = this as T;
						DontDestroyOnLoad (this);
					}
				}
			} else if (m_instance != this) {
				DestroyImmediate (this.gameObject);
			}
		}
	}
}
