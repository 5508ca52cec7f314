// Engine stand-in: the engine's static services (time, input, screen, GUI, application, log,
// physics queries) as the scripts call them. Engine.cs drives them frame by frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	// The device: what the current input line holds, and what the line before held.
	public static class Input
	{
		internal static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Vector2 mouse;

		public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString()); }
		public static bool GetKeyDown(string key) { return held.Contains(key) && !before.Contains(key); }
		public static bool GetButton(string button) { return held.Contains(button); }
		public static bool GetButtonDown(string button) { return GetKeyDown(button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown("Mouse" + button); }
		public static bool GetMouseButtonUp(int button) { return before.Contains("Mouse" + button) && !held.Contains("Mouse" + button); }

		public static float GetAxis(string axis)
		{
			float v;
			return axes.TryGetValue(axis, out v) ? v : 0;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1400 by 1050, unlike Unity, which reports the real window size.
		/// </summary>
		public static int width { get { return 1400; } }
		public static int height { get { return 1050; } }
		public static bool showCursor = true;
		public static bool lockCursor;
	}

	// What OnGUI draws goes on the frame's screen list.
	public static class GUI
	{
		public static int depth;
		public static GUISkin skin = new GUISkin();
		internal static List<string> drawn = new List<string>();

		static void Draw(string kind, Rect rect, string what) { drawn.Add(kind + " " + what + " " + rect); }

		public static void DrawTexture(Rect position, Texture image) { Draw("texture", position, image == null ? "(none)" : image.name); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }
		public static void Label(Rect position, string text, GUIStyle style) { Draw("label", position, text); }
		public static void Label(Rect position, Texture image) { Draw("label", position, image == null ? "(none)" : image.name); }

		public static bool Button(Rect position, Texture image)
		{
			Draw("button", position, image == null ? "(none)" : image.name);
			// True when the mouse goes down over the button, unlike Unity's GUI.Button, which
			// reports the click on release.
			return Input.GetMouseButtonDown(0) && position.Contains(Input.mouse);
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void Quit() { Engine.quitting = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Output("log: " + message); }
		public static void LogWarning(object message) { Engine.Output("warning: " + message); }
		public static void LogError(object message) { Engine.Output("error: " + message); }
		/// <summary>
		/// Draws nothing, unlike Unity, which shows the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Gizmos
	{
		public static void DrawIcon(Vector3 center, string name) { }
	}

	public static class Physics
	{
		// Every collider that the segment enters within distance, in no set order; one that holds
		// the origin is not hit.
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			direction.Normalize();
			if (direction == Vector3.zero) return hits.ToArray();
			foreach (Collider c in Engine.Colliders())
			{
				float enter = Engine.Enter(c, origin, direction);
				if (enter > 0 && enter <= distance)
					hits.Add(new RaycastHit { transform = c.transform, point = origin + direction * enter, distance = enter });
			}
			return hits.ToArray();
		}
	}
}
