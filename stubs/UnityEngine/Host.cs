// Stand-in for the Unity engine: the frame loop a host drives (Host), and Time, Input, Screen, Application, Debug, PlayerPrefs, Resources, Gizmos.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static Action<string> Print = Console.WriteLine;
		public static bool QuitRequested;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly HashSet<Object> destroyQueue = new HashSet<Object>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), pendingKeys = new HashSet<KeyCode>();
		internal static string pendingScene;
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly List<(int kind, Vector3 pos)> pointer = new List<(int, Vector3)>();
		static bool building, holding;
		static GameObject held;

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => g.Live).ToList(); }
		internal static void SendAll(GameObject g, string message, params object[] args)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) b.Send(message, args);
		}
		static List<MonoBehaviour> Behaviours() { return Live().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.awoken).ToList(); }

		internal static void Wake(GameObject g)
		{
			if (building || !g.Live) return;
			foreach (GameObject o in g.Tree(false).ToList()) WakeOne(o);
		}
		static void WakeOne(GameObject g)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				if (!b.awoken && g.Live) { b.awoken = true; b.Send("Awake"); }
		}

		public static GameObject Prefab(GameObject go) { go.asset = true; return go; }
		public static void RegisterScene(string name, Action build)
		{
			int i = scenes.FindIndex(s => s.name == name);
			if (i < 0) scenes.Add((name, build));
			else scenes[i] = (name, build);
		}

		public static void LoadScene(string name)
		{
			int index = scenes.FindIndex(s => s.name == name);
			if (index < 0) throw new ArgumentException("No scene registered as " + name);
			foreach (GameObject g in objects.Where(g => !g.Asset && g.transform.parent == null).ToList()) Kill(g);
			destroyQueue.Clear();
			held = null;
			Physics.Clear();
			building = true;
			try { scenes[index].build(); }
			finally { building = false; }
			foreach (GameObject g in objects.ToList()) WakeOne(g);
			Application.loadedLevelName = name;
			foreach (MonoBehaviour b in Behaviours()) b.Send("OnLevelWasLoaded", index);
		}

		public static void PointerDown(Vector3 screenPos) { pointer.Add((0, screenPos)); }
		public static void PointerMove(Vector3 screenPos) { pointer.Add((1, screenPos)); }
		public static void PointerUp() { pointer.Add((2, Vector3.zero)); }
		public static void KeyDown(KeyCode key) { pendingKeys.Add(key); }

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			keys = pendingKeys;
			pendingKeys = new HashSet<KeyCode>();
			bool pressed = false;
			foreach (var (kind, pos) in pointer.ToList())
			{
				if (kind != 2) Input.mousePosition = pos;
				if (kind == 0)
				{
					holding = pressed = true;
					held = HitTest(pos);
					if (held) SendAll(held, "OnMouseDown");
				}
				else if (kind == 2)
				{
					holding = false;
					if (held) SendAll(held, "OnMouseUp");
					held = null;
				}
			}
			pointer.Clear();
			if (holding && !pressed && held) SendAll(held, "OnMouseDrag");

			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.enabled && b.gameObject.Live) { b.started = true; b.Send("Start"); }
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.enabled && b.gameObject.Live) b.Send("Update");
			Physics.Step(Time.deltaTime);
			keys.Clear();

			foreach (Object o in destroyQueue.ToList())
			{
				if (o is GameObject g) Kill(g);
				else if (o is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; }
				else o.destroyed = true;
			}
			destroyQueue.Clear();
			if (pendingScene != null)
			{
				string s = pendingScene;
				pendingScene = null;
				LoadScene(s);
			}
		}

		// The enabled collider under the pointer nearest the camera (smallest z), within the far clip plane.
		static GameObject HitTest(Vector3 screenPos)
		{
			Camera cam = Camera.main;
			if (cam == null) return null;
			var p = new Bounds(cam.ScreenToWorldPoint(screenPos), Vector3.zero);
			return Live().Where(g => g.transform.position.z - cam.transform.position.z <= Camera.farClipPlane && g.components.Any(c =>
					c is Collider2D c2 && c2.enabled && Physics.Overlap2D(c2.Box, p) || c is Collider c3 && c3.enabled && Physics.Overlap2D(c3.bounds, p)))
				.OrderBy(g => g.transform.position.z).FirstOrDefault();
		}

		public static void Reset()
		{
			foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) Kill(g);
			destroyQueue.Clear();
			pointer.Clear();
			keys.Clear();
			pendingKeys.Clear();
			Physics.Clear();
			held = null;
			holding = QuitRequested = false;
			pendingScene = null;
			Application.loadedLevelName = null;
			Input.mousePosition = Vector3.zero;
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			PlayerPrefs.Forget();
		}

		static void Kill(GameObject g)
		{
			foreach (Transform t in g.transform.children.ToList()) Kill(t.gameObject);
			foreach (Component c in g.components) c.destroyed = true;
			g.destroyed = true;
			g.transform.SetParent(null);
			objects.Remove(g);
		}

		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(source, null, map);
			root.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c) CopyFields(c, pair.Value, typeof(Component), map, 0);
			Wake(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject g, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(g.name) { activeSelf = g.activeSelf, layer = g.layer };
			copy.transform.SetParent(parent);
			map[g] = copy;
			map[g.transform] = copy.transform;
			foreach (Component c in g.components.Where(c => !(c is Transform)))
			{
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Add(n);
				map[c] = n;
			}
			foreach (Transform t in g.transform.children) CloneTree(t.gameObject, copy.transform, map);
			return copy;
		}

		// Copies what Unity serialises: all state of built-in types, public fields of project types.
		static void CopyFields(object from, object to, Type stop, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = from.GetType(); t != stop; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && !f.IsInitOnly && (t.Assembly == typeof(Host).Assembly || f.IsPublic && Serialised(f.FieldType)))
						f.SetValue(to, Copy(f.GetValue(from), map, depth));
		}

		static bool Serialised(Type t)
		{
			if (t.IsArray) return Serialised(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialised(t.GetGenericArguments()[0]);
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| t.IsClass && t.IsSerializable && !t.IsAbstract && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object Copy(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (depth > 7) return null;
			if (v is Array a)
			{
				var b = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) b.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
				return b;
			}
			if (v is IList list)
			{
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in list) n.Add(Copy(x, map, depth + 1));
				return n;
			}
			object c = Activator.CreateInstance(v.GetType(), true);
			CopyFields(v, c, typeof(object), map, depth + 1);
			return c;
		}
	}

	public enum KeyCode { Escape }

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 960 by 640 in this stub, whatever the display; Unity reports the real screen or
		/// window size.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	public static class Application
	{
		/// <summary>
		/// Always true in this stub; in Unity it is false while the editor is not in play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { Host.pendingScene = name; }
		/// <summary>
		/// Only raises QuitRequested for the host to read; Unity's Quit closes the player.
		/// </summary>
		public static void Quit() { Host.QuitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;
		static string FilePath
		{
			get
			{
				return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity-standin", "playerprefs.txt");
			}
		}
		static Dictionary<string, object> Data
		{
			get
			{
				if (data != null) return data;
				data = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] p = line.Split('\t');
						string v = Uri.UnescapeDataString(p[2]);
						data[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
					}
				return data;
			}
		}
		public static float GetFloat(string key) { return Data.TryGetValue(key, out object v) && v is float f ? f : 0; }
		public static int GetInt(string key) { return Data.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static string GetString(string key) { return Data.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetFloat(string key, float value) { Data[key] = value; }
		public static void SetInt(string key, int value) { Data[key] = value; }
		public static void SetString(string key, string value) { Data[key] = value; }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		// A new start of the program reads the saved file again.
		internal static void Forget() { data = null; }
		/// <summary>
		/// The stub writes its file only here; Unity also writes the preferences when the
		/// application quits.
		/// </summary>
		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
			File.WriteAllLines(FilePath, Data.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t"
				+ Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Any file whose name without extension matches comes back as a TextAsset of its text,
		/// whatever its type, unlike Unity, which returns the asset as its own type.
		/// </summary>
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string name = Path.GetFileName(path);
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir).OrderBy(f => f).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name) : null;
			return file == null ? null : new TextAsset(name, File.ReadAllText(file));
		}
	}

	public static class Gizmos
	{
		/// <summary>
		/// Every Gizmos member here ignores its arguments and draws nothing; Unity draws them in
		/// the scene view.
		/// </summary>
		public static Color color { set { } }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
