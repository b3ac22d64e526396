// Stand-in for Unity's Debug (stdout), PlayerPrefs (in memory), Random, Application, Screen and Time (game time of Engine's frames).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

		public static void LogError(object message) { Console.WriteLine("Error: " + message); }

		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> m_ints = new Dictionary<string, int>();

		public static bool HasKey(string key) { return m_ints.ContainsKey(key); }

		public static void SetInt(string key, int value) { m_ints[key] = value; }

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue) { return m_ints.TryGetValue(key, out int value) ? value : defaultValue; }

		/// <summary>Nothing to write: the values live in memory.</summary>
		public static void Save() { }

		public static void DeleteAll() { m_ints.Clear(); }
	}

	public static class Random
	{
		private static readonly System.Random m_random = new System.Random();

		/// <summary>Uniform in [0, 1).</summary>
		public static float value { get { return m_random.Next(1 << 24) / (float)(1 << 24); } }
	}

	public static class Application
	{
		/// <summary>True once Quit was called (until Engine.Reset); Engine stops running frames.</summary>
		public static bool hasQuit { get; internal set; }

		public static void Quit()
		{
			Debug.Log("Application.Quit()");
			hasQuit = true;
		}
	}

	/// <summary>The device's screen in pixels, set by the host.</summary>
	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public static class Time
	{
		/// <summary>Game time at the start of this frame.</summary>
		public static float time { get { return (float)Engine.m_time; } }

		public static float deltaTime { get { return Engine.FrameTime; } }
	}
}
