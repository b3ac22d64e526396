// Stand-in for Unity's GameObject, Component, Behaviour and MonoBehaviour: components with Awake/Start and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A scene object holding its components in the order they were added.</summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		private bool m_active = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Engine.m_objects.Add(this);
		}

		public bool activeSelf { get { return m_active; } }

		/// <summary>Adds a component: Awake runs at once if the object is active, Start before the next frame.</summary>
		public T AddComponent<T>() where T : Component
		{
			T component = (T)Activator.CreateInstance(typeof(T), true);
			component.m_gameObject = this;
			m_components.Add(component);
			if (m_active)
				Engine.Awake(component);
			return component;
		}

		public T GetComponent<T>() { return GetComponents<T>().FirstOrDefault(); }

		public T[] GetComponents<T>() { return m_components.Where(c => !c.m_destroyed).OfType<T>().ToArray(); }

		/// <summary>Activating runs the Awake of the components added while inactive.</summary>
		public void SetActive(bool value)
		{
			m_active = value;
			if (value)
				foreach (Component component in m_components.ToArray())
					Engine.Awake(component);
		}

		internal override void Remove()
		{
			base.Remove();
			foreach (Component component in m_components)
				component.m_destroyed = true;
			m_components.Clear();
			Engine.m_objects.Remove(this);
		}
	}

	/// <summary>Something attached to a GameObject; its name is the GameObject's.</summary>
	public class Component : Object
	{
		internal GameObject m_gameObject;
		internal bool m_awoken;

		public GameObject gameObject { get { return m_gameObject; } }

		public override string name
		{
			get { return m_gameObject?.name; }
			set { if (m_gameObject != null) m_gameObject.name = value; }
		}

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }

		public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }

		internal override void Remove()
		{
			base.Remove();
			m_gameObject.m_components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
	}

	/// <summary>Script component: gets Awake/Start by name and runs coroutines.</summary>
	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine to its first yield now; the engine resumes it in later frames.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
	}
}
