// A plain stand-in for the Unity engine: time, input, GUI, screen and levels, fed by the PlayerLoop.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		/// <summary>
		/// Fixed at a sixtieth of a second, unlike Unity, where it is the measured length of the
		/// last frame.
		/// </summary>
		public static float deltaTime => 1f / 60;
	}

	public enum KeyCode { F }

	public static class Input {
		internal static HashSet<string> held = new(), before = new();
		internal static Dictionary<string, float> axes = new();

		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
		public static bool GetKey(string name) => held.Contains(name);
		public static bool GetKeyUp(string name) => before.Contains(name) && !held.Contains(name);
		public static bool GetKeyDown(KeyCode key) {
			var name = key.ToString().ToLower();
			return GetKey(name) && !before.Contains(name);
		}
	}

	public static class GUI {
		internal static string pressed;

		public static void Box(Rect position, string text) => PlayerLoop.boxes.Add(text);
		public static bool Button(Rect position, string text) => text == pressed;
	}

	public static class Screen {
		public static int width => 800;
		public static int height => 600;
	}

	public static class Application {
		internal static int pending = -1;

		public static int loadedLevel { get; internal set; }
		public static int levelCount => PlayerLoop.scenes.Length;
		public static void LoadLevel(int index) => pending = index;
		public static void Quit() => PlayerLoop.quit = true;
	}
}
