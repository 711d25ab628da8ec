// Stand-in for the engine's time, screen, input, storage folder and scene loading.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public enum KeyCode { Escape = 27 }

	public enum TouchPhase { Moved = 1, Stationary }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}

	/// <summary>Input state as the host set it for the current frame.</summary>
	public static class Input
	{
		private static bool _mouseButton0;
		private static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();
		private static Touch[] _touches = new Touch[0];

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return _touches.Length; } }
		public static bool GetMouseButton(int button) { return button == 0 && _mouseButton0; }
		public static bool GetKey(KeyCode key) { return _keys.Contains(key); }
		public static Touch GetTouch(int index) { return _touches[index]; }

		// The host's side.
		public static void SetMouse(bool down, float x, float y)
		{
			_mouseButton0 = down;
			mousePosition = new Vector3(x, y, 0f);
		}

		public static void SetKey(KeyCode key, bool down)
		{
			if (down) _keys.Add(key); else _keys.Remove(key);
		}

		public static void SetTouches(params Touch[] touches) { _touches = touches; }
	}

	public static class Application
	{
		/// <summary>The folder the game keeps its files in; the host may point it elsewhere.</summary>
		public static string persistentDataPath { get; set; } =
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "submarine");
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The scene is built by the host's builder at the end of the frame.</summary>
		public static void LoadSceneAsync(string sceneName) { Host.requestScene(sceneName); }
	}
}
