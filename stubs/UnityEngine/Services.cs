// Stand-in for the Unity engine's static services: time, input, application, saved settings, physics
// settings, screen and log. The host (Engine.cs) moves time, hands in input and loads scenes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape = 27 }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public int tapCount;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static KeyCode? keyUp;

		/// <summary>The touches of this frame, handed in by Engine.Frame.</summary>
		public static Touch[] touches { get; internal set; }
		public static int touchCount { get { return touches.Length; } }

		/// <summary>The device's tilt; the host sets it and it stays until changed.</summary>
		public static Vector3 acceleration { get; set; }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return keyUp == key;
		}
	}

	public enum SystemLanguage { English, French, Spanish }

	public static class Application
	{
		/// <summary>Set by the host.</summary>
		public static SystemLanguage systemLanguage { get; set; }

		/// <summary>Asks for a scene; the host loads it at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Engine.sceneRequested = name;
			Engine.pendingScene = name;
		}

		public static void OpenURL(string url)
		{
			Engine.urls.Add(url);
		}

		public static void Quit()
		{
			Engine.quit = true;
		}
	}

	/// <summary>
	/// Saved settings, kept in memory for the run. An unset key, or one saved as another type, reads 0.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static float GetFloat(string key)
		{
			object value;
			return values.TryGetValue(key, out value) && value is float ? (float)value : 0;
		}

		public static int GetInt(string key)
		{
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; }
	}

	public static class Screen
	{
		/// <summary>Set by the host.</summary>
		public static int width { get; set; }
		public static int height { get; set; }
	}

	public static class Debug
	{
		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
