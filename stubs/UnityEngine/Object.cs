// Stand-in for Unity's UnityEngine.Object: a named scene object that compares equal to null once destroyed.
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>Editor/scene flags; only kept on the object.</summary>
	[Flags]
	public enum HideFlags
	{
		None = 0,
		HideAndDontSave = 61
	}

	/// <summary>Base of everything in the scene; once destroyed it is == null, as in Unity.</summary>
	public class Object
	{
		private string m_name;
		internal bool m_destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }
		public HideFlags hideFlags { get; set; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		/// <summary>Same object, or null for a destroyed one (hash codes stay per reference).</summary>
		public override bool Equals(object other) { return other == null ? IsNull(this) : ReferenceEquals(this, other); }

		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }

		/// <summary>First live component of that type on an active GameObject, or null.</summary>
		public static Object FindObjectOfType(Type type) { return Engine.Find(type); }

		public static T FindObjectOfType<T>() where T : Object { return (T)Engine.Find(typeof(T)); }

		/// <summary>Nothing to do: there are no scene loads here, every object lives until destroyed.</summary>
		public static void DontDestroyOnLoad(Object target) { }

		/// <summary>Destroys at once: a GameObject takes its components with it; a component leaves its GameObject.</summary>
		public static void DestroyImmediate(Object obj)
		{
			if (!IsNull(obj))
				obj.Remove();
		}

		/// <summary>Destroys at the end of the current (or next) frame.</summary>
		public static void Destroy(Object obj) { Engine.DestroyLater(obj); }

		internal virtual void Remove() { m_destroyed = true; }
	}
}
