// Stand-in for the Unity engine's player loop and services: only the members that the scripts in src/
// call, plus the Engine class through which the example host loads scenes, runs frames and reads what
// they drew and printed. Not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// The frame: time goes on; new components get Awake, Main and Start once; Update; rigidbodies move
	/// and slow by their drag; due coroutines resume; LateUpdate; OnGUI; the frame's input is dropped.
	/// Only active objects take part.
	/// </summary>
	public static class Engine
	{
		/// <summary>Lines printed since the host last took them.</summary>
		public static readonly List<string> lines = new List<string>();
		/// <summary>What the last frame's OnGUI drew, one line a call, with screen rects.</summary>
		public static readonly List<string> screen = new List<string>();
		/// <summary>The host's scene builders by name.</summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string scene;
		public static bool quit;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static Vector2? click;
		internal static string typed = string.Empty;
		internal static string pending;
		static readonly HashSet<Component> started = new HashSet<Component>();
		static readonly List<(IEnumerator routine, double due)> waiting = new List<(IEnumerator, double)>();
		static double now;

		public static void Print(string line) { lines.Add(line); }

		/// <summary>Replaces the scene's objects with the named scene's and starts them.</summary>
		public static void Load(string name)
		{
			objects.Clear();
			started.Clear();
			waiting.Clear();
			pending = null;
			scene = name;
			scenes[name]();
			StartNew();
		}

		public static void Frame(Vector2? click = null, string typed = "")
		{
			Time.deltaTime = 0.02f * Time.timeScale;
			now += Time.deltaTime;
			Time.time = (float)now;
			Engine.click = click;
			Engine.typed = typed;
			screen.Clear();
			StartNew();
			Each("Update");
			foreach (Rigidbody body in Live().OfType<Rigidbody>())
			{
				body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
				body.velocity = body.velocity * Math.Max(0f, 1f - Time.deltaTime * body.drag);
			}
			List<(IEnumerator routine, double due)> due = waiting.FindAll(w => w.due <= now + 1e-4);
			waiting.RemoveAll(due.Contains);
			foreach ((IEnumerator routine, double _) in due)
				Resume(routine);
			Each("LateUpdate");
			foreach (Component component in Live())
			{
				GUI.matrix = Matrix4x4.identity;
				Call(component, "OnGUI");
			}
			Engine.click = null;
			Engine.typed = string.Empty;
			if (pending != null)
				Load(pending);
		}

		static List<Component> Live() { return objects.Where(o => o.active).SelectMany(o => o.components).ToList(); }

		static void Each(string method)
		{
			foreach (Component component in Live())
				Call(component, method);
		}

		static void StartNew()
		{
			List<Component> fresh = Live().Where(started.Add).ToList();
			foreach (string method in new[] { "Awake", "Main", "Start" })
				foreach (Component component in fresh)
					Call(component, method);
		}

		/// <summary>Calls the component's method of that name, if it has one; a returned routine is started.</summary>
		internal static bool Call(Component component, string method, object value = null)
		{
			MethodInfo info = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info == null)
				return false;
			object[] args = info.GetParameters().Length == 0 ? null : new[] { value };
			if (info.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine)
				Resume(routine);
			return true;
		}

		/// <summary>Runs the routine to its next yield and keeps it until its wait is over.</summary>
		internal static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
				waiting.Add((routine, now + (routine.Current is WaitForSeconds wait ? wait.seconds : 0f)));
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime = 0.02f;
		public static float timeScale = 1f;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 800;
	}

	public class GUIStyle
	{
		public string name;
	}

	/// <summary>Each call adds a line to the frame's screen list; rects go through matrix to screen pixels.</summary>
	public static class GUI
	{
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static void DrawTexture(Rect position, Texture image) { Show("texture", string.Empty, image ? image.name : "none", position); }

		public static void Label(Rect position, string text, GUIStyle style) { Show("label", text, style.name, position); }

		/// <summary>True when the frame's click falls in it; the click is then used up.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect r = Show("button", text, style.name, position);
			if (Engine.click is Vector2 c && c.x >= r.x && c.x < r.x + r.width && c.y >= r.y && c.y < r.y + r.height)
			{
				Engine.click = null;
				return true;
			}
			return false;
		}

		/// <summary>The text with the frame's typed text appended.</summary>
		public static string TextField(Rect position, string text, GUIStyle style)
		{
			text += Engine.typed;
			Show("textfield", text, style.name, position);
			return text;
		}

		static Rect Show(string kind, string text, string name, Rect position)
		{
			Vector2 a = matrix.MultiplyPoint(position.x, position.y);
			Vector2 b = matrix.MultiplyPoint(position.x + position.width, position.y + position.height);
			Rect r = new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
			Engine.screen.Add(kind + (text.Length > 0 ? " \"" + text + "\" " : " ") + name + " " + r);
			return r;
		}
	}

	/// <summary>Kept in a small file in the working folder, so that choices last between runs.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.json";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get { return values ??= File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>(); }
		}

		public static int GetInt(string key) { return int.TryParse(Values.GetValueOrDefault(key), out int value) ? value : 0; }
		public static string GetString(string key, string defaultValue) { return Values.GetValueOrDefault(key, defaultValue); }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			File.WriteAllText(file, JsonSerializer.Serialize(values));
		}

		public static void DeleteAll()
		{
			Values.Clear();
			File.Delete(file);
		}
	}

	public static class Application
	{
		public static void OpenURL(string url) { Engine.Print("open url " + url); }

		public static void Quit()
		{
			Engine.Print("quit");
			Engine.quit = true;
		}

		/// <summary>The host loads the scene when the frame ends.</summary>
		public static void LoadLevel(string name)
		{
			Engine.Print("load level " + name);
			Engine.pending = name;
		}
	}

	public static class Handheld
	{
		public static void StopActivityIndicator() { }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("log " + message); }
	}
}
