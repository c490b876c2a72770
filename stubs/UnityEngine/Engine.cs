// Stand-in of the Unity engine's API: the frame loop, the keyboard, the screen and the resources.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Component> components = new List<Component> ();
		internal static List<Object> destroyQueue = new List<Object> ();

		// Unloads the scene and the resources.
		public static void Reset ()
		{
			objects.Clear ();
			components.Clear ();
			destroyQueue.Clear ();
			Resources.assets.Clear ();
			Input.keys.Clear ();
			Input.selected = null;
			Time.time = 0;
			Cursor.visible = true;
		}

		// One frame: Awake, every pending Start, a key, every Update, then the deferred destroys.
		public static void Step ()
		{
			foreach (var c in components.Where (c => !c.awake && c.live).ToArray ()) {
				c.awake = true;
				c.Wake ();
			}
			var behaviours = components.OfType<MonoBehaviour> ().ToArray ();
			foreach (var b in behaviours)
				if (!b.started && b.enabled && b.live) {
					b.started = true;
					b.Call ("Start");
				}
			Input.Next ();
			foreach (var b in behaviours)
				if (b.started && b.enabled && b.live)
					b.Call ("Update");
			foreach (var o in destroyQueue.ToArray ())
				Kill (o);
			destroyQueue.Clear ();
			Time.time += Time.deltaTime;
		}

		static void Kill (Object o)
		{
			o.destroyed = true;
			if (o is GameObject g) {
				objects.Remove (g);
				g.transform.parent?.children.Remove (g.transform);
				foreach (var c in g.components) {
					c.destroyed = true;
					components.Remove (c);
				}
				foreach (var child in g.transform.children.ToArray ())
					Kill (child.gameObject);
			} else if (o is Component c) {
				components.Remove (c);
				c.gameObject.components.Remove (c);
			}
		}

		// Runs at 60 frames a second until the program is ended, drawing the view twice a second.
		public static void Run ()
		{
			Input.StartReader ();
			var clock = Stopwatch.StartNew ();
			for (long frame = 1;; frame++) {
				Step ();
				if (frame % 30 == 0)
					Draw ();
				var wait = frame * 1000 / 60 - clock.ElapsedMilliseconds;
				if (wait > 0)
					Thread.Sleep ((int)wait);
			}
		}

		// Takes an object and its children out of the scene: a prefab.
		public static GameObject MakePrefab (GameObject prefab)
		{
			prefab.asset = true;
			foreach (var child in prefab.transform.children)
				MakePrefab (child.gameObject);
			return prefab;
		}

		internal static string Show (Component c, string shown, string text)
		{
			if (text != shown)
				Print (c.gameObject.name + ": " + text);
			return text;
		}

		internal static void Print (string line)
		{
			Console.WriteLine (line);
		}

		// The camera's view of z = 0 at 16:9, each object with a Renderer marked by its name's first letter.
		static void Draw ()
		{
			const int cols = 64, rows = 18;
			var camera = Object.FindObjectOfType<Camera> ();
			if (!camera)
				return;
			var eye = camera.transform.position;
			float h = -eye.z * MathF.Tan (camera.fieldOfView * MathF.PI / 360), w = h * 16 / 9;
			var view = new char[rows][];
			for (int r = 0; r < rows; r++)
				view [r] = new string ('.', cols).ToCharArray ();
			foreach (var renderer in Object.FindObjectsOfType<Renderer> ()) {
				var p = renderer.transform.position - eye;
				int col = (int)Math.Floor ((p.x + w) / (2 * w) * cols), row = (int)Math.Floor ((h - p.y) / (2 * h) * rows);
				if (col >= 0 && col < cols && row >= 0 && row < rows)
					view [row] [col] = renderer.gameObject.name [0];
			}
			var screen = new StringBuilder ();
			foreach (var line in view)
				screen.Append ('|').Append (line).Append ("|\n");
			Console.Write (screen.Append ('+').Append ('-', cols).Append ("+\n"));
		}
	}

	public static class Time
	{
		public static float deltaTime {
			get { return 1f / 60; }
		}

		internal static float time;
	}

	public enum KeyCode
	{
		Return = 13
	}

	// Standard input, a key a frame: Return, the axes (a/d, w/s, arrows) and typing into the selected field.
	public static class Input
	{
		internal static ConcurrentQueue<ConsoleKeyInfo> keys = new ConcurrentQueue<ConsoleKeyInfo> ();
		internal static UnityEngine.UI.InputField selected;
		static float horizontal, vertical;
		static bool returnDown;

		public static float GetAxis (string axisName)
		{
			return axisName == "Horizontal" ? horizontal : axisName == "Vertical" ? vertical : 0;
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return key == KeyCode.Return && returnDown;
		}

		// Queues typed characters as key presses, '\n' being Return.
		public static void Type (string text)
		{
			foreach (char c in text)
				keys.Enqueue (new ConsoleKeyInfo (c, 0, false, false, false));
		}

		internal static void Next ()
		{
			horizontal = vertical = 0;
			returnDown = false;
			if (!keys.TryDequeue (out var key))
				return;
			char c = key.KeyChar;
			returnDown = key.Key == ConsoleKey.Enter || c == '\n' || c == '\r';
			horizontal = key.Key == ConsoleKey.LeftArrow || c == 'a' ? -1 : key.Key == ConsoleKey.RightArrow || c == 'd' ? 1 : 0;
			vertical = key.Key == ConsoleKey.UpArrow || c == 'w' ? 1 : key.Key == ConsoleKey.DownArrow || c == 's' ? -1 : 0;
			if (!selected || !selected.gameObject.activeInHierarchy)
				return;
			if (key.Key == ConsoleKey.Backspace || c == '\b' || c == (char)127) {
				if (selected.text.Length > 0)
					selected.text = selected.text.Substring (0, selected.text.Length - 1);
			} else if (!char.IsControl (c)) {
				selected.text += c;
			}
		}

		internal static void StartReader ()
		{
			new Thread (() => {
				while (true) {
					if (!Console.IsInputRedirected) {
						keys.Enqueue (Console.ReadKey (true));
						continue;
					}
					int c = Console.In.Read ();
					if (c < 0)
						return;
					Type (((char)c).ToString ());
				}
			}) { IsBackground = true }.Start ();
		}
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.Error.WriteLine (message);
		}
	}

	// Assets stored by path, and the text files under Resources/ beside the program.
	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		// Stores an asset; a GameObject becomes a prefab, outside the scene.
		public static void Store (string path, Object asset)
		{
			if (asset is GameObject prefab)
				Engine.MakePrefab (prefab);
			assets [path] = asset;
		}

		public static Object Load (string path)
		{
			if (assets.TryGetValue (path, out var asset))
				return asset;
			var file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists (file) ? new TextAsset { name = path, text = File.ReadAllText (file) } : null;
		}

		public static Object Load (string path, Type systemTypeInstance)
		{
			var asset = Load (path);
			return systemTypeInstance.IsInstanceOfType (asset) ? asset : null;
		}
	}
}
