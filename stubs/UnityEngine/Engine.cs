// Stand-in for Unity's player loop: runs the scene's frames (posted callbacks, Start, coroutines, end of frame) at 60 per game second.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	/// <summary>Runs frames of the one scene; the host and tests drive the game through it.</summary>
	public static class Engine
	{
		/// <summary>Game time of one frame (also about its real time).</summary>
		public const float FrameTime = 1f / 60f;

		internal static readonly List<GameObject> m_objects = new List<GameObject>();
		private static readonly List<MonoBehaviour> m_pendingStart = new List<MonoBehaviour>();
		private static readonly List<Coroutine> m_coroutines = new List<Coroutine>();
		private static readonly List<Object> m_pendingDestroy = new List<Object>();
		private static FrameContext m_context = new FrameContext();
		internal static double m_time;
		private static int m_frame;
		private static bool m_inFrame;
		private static bool m_inEndOfFrame;

		/// <summary>Runs frames for that much game time; returns early once Application.Quit was called.</summary>
		public static void Run(float seconds)
		{
			RunUntil(() => false, seconds);
		}

		/// <summary>Runs frames until done() holds (checked after each frame), the time is up or the app quits; returns done().</summary>
		public static bool RunUntil(Func<bool> done, float maxSeconds)
		{
			m_context.Install();
			double end = m_time + maxSeconds - FrameTime / 2;
			while (m_time < end && !Application.hasQuit) {
				Frame();
				if (done())
					return true;
			}
			return done();
		}

		/// <summary>
		/// A fresh scene: every object destroyed, coroutines and posted callbacks dropped, PlayerPrefs cleared,
		/// time 0, quit flag cleared, default screen size.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in m_objects.ToArray())
				Object.DestroyImmediate(go);
			m_pendingStart.Clear();
			m_coroutines.Clear();
			m_pendingDestroy.Clear();
			m_context = new FrameContext();
			m_context.Install();
			PlayerPrefs.DeleteAll();
			m_time = 0;
			m_frame = 0;
			Application.hasQuit = false;
			Screen.width = 1280;
			Screen.height = 720;
		}

		private static void Frame()
		{
			long start = Stopwatch.GetTimestamp();
			m_frame++;
			m_inFrame = true;
			m_context.RunPosted();

			MonoBehaviour[] starts = m_pendingStart.ToArray();
			m_pendingStart.Clear();
			foreach (MonoBehaviour behaviour in starts)
				if (!behaviour.m_destroyed && SendMessage(behaviour, "Start") is IEnumerator routine)
					behaviour.StartCoroutine(routine);

			foreach (Coroutine c in m_coroutines.ToArray())
				if (!(c.m_wait is WaitForEndOfFrame) && c.m_frame < m_frame && IsOver(c))
					Step(c);
			m_inEndOfFrame = true;
			foreach (Coroutine c in m_coroutines.ToArray())
				if (c.m_wait is WaitForEndOfFrame && c.m_endFrame <= m_frame)
					Step(c);
			m_inEndOfFrame = false;

			foreach (Object obj in m_pendingDestroy.ToArray())
				Object.DestroyImmediate(obj);
			m_pendingDestroy.Clear();
			m_time += FrameTime;
			m_inFrame = false;

			TimeSpan rest = TimeSpan.FromSeconds(FrameTime) - Stopwatch.GetElapsedTime(start);
			if (rest > TimeSpan.Zero)
				Thread.Sleep(rest);
		}

		internal static Object Find(Type type)
		{
			foreach (GameObject go in m_objects)
				if (go.activeSelf)
					foreach (Component component in go.m_components)
						if (!component.m_destroyed && type.IsInstanceOfType(component))
							return component;
			return null;
		}

		internal static void DestroyLater(Object obj)
		{
			m_pendingDestroy.Add(obj);
		}

		/// <summary>Calls Awake once and queues Start for the next frame.</summary>
		internal static void Awake(Component component)
		{
			if (component.m_destroyed || component.m_awoken)
				return;
			component.m_awoken = true;
			if (!(component is MonoBehaviour behaviour))
				return;
			SendMessage(behaviour, "Awake");
			if (!behaviour.m_destroyed)
				m_pendingStart.Add(behaviour);
		}

		/// <summary>Calls the most derived parameterless method of that name, of any visibility; an exception is logged.</summary>
		private static object SendMessage(MonoBehaviour behaviour, string method)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
				MethodInfo info = type.GetMethod(method, flags, null, Type.EmptyTypes, null);
				if (info == null)
					continue;
				try {
					return info.Invoke(behaviour, null);
				} catch (TargetInvocationException e) {
					Debug.LogException(e.InnerException);
					return null;
				}
			}
			return null;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine(owner, routine);
			m_coroutines.Add(c);
			Step(c);
			return c;
		}

		private static bool IsOver(Coroutine c)
		{
			if (c.m_wait is WaitForSeconds)
				return m_time + 1e-6 >= c.m_resumeTime;
			if (c.m_wait is Coroutine nested)
				return nested.m_done;
			return true;
		}

		/// <summary>Runs the routine to its next yield and records what it waits for.</summary>
		private static void Step(Coroutine c)
		{
			if (c.m_done)
				return;
			bool more = false;
			if (!c.m_owner.m_destroyed) {
				try {
					more = c.m_routine.MoveNext();
				} catch (Exception e) {
					Debug.LogException(e);
				}
			}
			if (!more) {
				Finish(c);
				return;
			}
			c.m_wait = c.m_routine.Current;
			c.m_frame = m_frame;
			if (c.m_wait is WaitForSeconds wait)
				c.m_resumeTime = m_time + wait.m_seconds;
			c.m_endFrame = m_inFrame && !m_inEndOfFrame ? m_frame : m_frame + 1;
		}

		/// <summary>Ends the routine; routines waiting on it go on at once.</summary>
		private static void Finish(Coroutine c)
		{
			c.m_done = true;
			m_coroutines.Remove(c);
			foreach (Coroutine waiting in m_coroutines.ToArray())
				if (waiting.m_wait == c)
					Step(waiting);
		}
	}

	/// <summary>
	/// Like UnitySynchronizationContext: callbacks posted from any thread run on the frame thread
	/// at the start of the next frame, so awaited code resumes on the main thread.
	/// </summary>
	internal sealed class FrameContext : SynchronizationContext
	{
		private readonly ConcurrentQueue<(SendOrPostCallback, object)> m_queue = new ConcurrentQueue<(SendOrPostCallback, object)>();
		private Thread m_thread;

		internal void Install()
		{
			m_thread = Thread.CurrentThread;
			SetSynchronizationContext(this);
		}

		public override void Post(SendOrPostCallback d, object state) { m_queue.Enqueue((d, state)); }

		/// <summary>Runs at once on the frame thread; from another thread, queued and waited for.</summary>
		public override void Send(SendOrPostCallback d, object state)
		{
			if (Thread.CurrentThread == m_thread) {
				d(state);
				return;
			}
			ManualResetEventSlim done = new ManualResetEventSlim();
			Post(s => { try { d(s); } finally { done.Set(); } }, state);
			done.Wait();
		}

		public override SynchronizationContext CreateCopy() { return this; }

		/// <summary>Runs the callbacks queued before this frame; later ones wait for the next.</summary>
		internal void RunPosted()
		{
			for (int n = m_queue.Count; n > 0 && m_queue.TryDequeue(out var item); n--) {
				try {
					item.Item1(item.Item2);
				} catch (Exception e) {
					Debug.LogException(e);
				}
			}
		}
	}
}
