// Stand-in for Unity's engine, not Unity: objects, components and the frame loop that the start (play/) runs,
// with only the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : (object)a == b;

		public static bool operator !=(Object a, Object b) => !(a == b);

		public override string ToString() => name;

		public static void Destroy(Object obj, float t = 0f) => Engine.destroys.Add((obj, Time.time + t));

		public static void DestroyImmediate(Object obj) => Engine.Kill(obj);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject from = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject(from.name + "(Clone)") { tag = from.tag, active = from.active };
			foreach (Component c in from.comps.Skip(1))
			{
				// Components are copied shallowly: fields pointing at the original's objects keep
				// pointing there, while Unity remaps references inside the copied object to the
				// copy.
				copy.Add((Component)c.MemberwiseClone());
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return original is GameObject ? copy : copy.comps[from.comps.IndexOf((Component)original)];
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";

		internal bool active = true;

		internal readonly List<Component> comps = new List<Component>();

		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;

		public void SetActive(bool value) => active = value;

		public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

		public Component AddComponent(Type type) => Add((Component)Activator.CreateInstance(type));

		internal Component Add(Component c)
		{
			c.gameObject = this;
			c.name = name;
			comps.Add(c);
			return c;
		}

		public void SendMessage(string methodName, object value = null)
		{
			// A message that no component takes is silently dropped, unlike Unity, whose default
			// option logs an error.
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
			{
				Engine.Call(b, methodName, value);
			}
		}

		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.active && o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		// No hierarchy here: an object's children are the object itself.
		public T GetComponentInChildren<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) => Engine.Later(this, time, () => Engine.Call(this, methodName));

		/// <summary>
		/// A yield of anything but WaitForSeconds resumes after 0 s, in the same frame's timer pass
		/// when started from Start or Update, whereas Unity resumes after yield null in the next
		/// frame.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class HideInInspector : Attribute
	{
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1f;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1280 × 720 screen; in Unity these are read-only and follow the real display.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	/// <summary>
	/// Only two keys exist, unlike Unity's full KeyCode list, so Input can report only Return.
	/// </summary>
	public enum KeyCode { None, Return }

	public static class Input
	{
		// Set by the start for the next frame only.
		public static KeyCode keyDown;

		public static bool mouseDown;

		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode key) => key == keyDown;

		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
	}

	public static class PlayerPrefs
	{
		const string path = "PlayerPrefs.txt";

		static Dictionary<string, int> Read() => File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

		public static int GetInt(string key) => Read().TryGetValue(key, out int value) ? value : 0;

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Any file of that name with any extension under Resources gives an AudioClip, whatever
		/// the file holds; Unity loads the asset as its own type.
		/// </summary>
		public static Object Load(string path) => Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").Length > 0 ? new AudioClip { name = path } : null;
	}

	public static class Application
	{
		public static int loadedLevel;

		internal static int? next;

		public static void LoadLevel(int index) => next = index;

		// The renderer is not rebuilt: the shot is a blank (black) PNG of the screen's size times superSize.
		public static void CaptureScreenshot(string filename, int superSize)
		{
			int w = Screen.width * superSize, h = Screen.height * superSize;
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
			{
				for (int y = 0; y < h; y++)
				{
					z.Write(new byte[1 + (w + 7) / 8]);
				}
			}
			using FileStream f = File.Create(filename);
			f.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(f, "IHDR", Int(w).Concat(Int(h)).Concat(new byte[] { 1, 0, 0, 0, 0 }).ToArray());
			Chunk(f, "IDAT", pixels.ToArray());
			Chunk(f, "IEND", new byte[0]);
		}

		static byte[] Int(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };

		static void Chunk(Stream f, string type, byte[] data)
		{
			byte[] body = type.Select(c => (byte)c).Concat(data).ToArray();
			uint crc = ~0u;
			foreach (byte b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
				{
					crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1u)));
				}
			}
			f.Write(Int(data.Length));
			f.Write(body);
			f.Write(Int((int)~crc));
		}
	}

	// Unity's part: the scene, the timers and one frame; the start registers the scenes and runs the frames.
	public static class Engine
	{
		public const float step = 0.02f;

		public static Func<int, Action> scenes = n => null;

		public static readonly List<GameObject> objects = new List<GameObject>();

		static readonly List<(Object owner, float at, Action run)> timers = new List<(Object, float, Action)>();

		internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();

		public static void Load(int level)
		{
			objects.ToList().ForEach(Kill);
			timers.Clear();
			destroys.Clear();
			Application.next = null;
			Application.loadedLevel = level;
			scenes(level)?.Invoke();
			Begin();
		}

		// Start runs before the first Update; for a new scene, before anything else can reach it.
		static void Begin()
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
		}

		public static void Frame()
		{
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			Begin();
			Each("Update");
			foreach (var t in timers.Where(t => t.at <= Time.time).OrderBy(t => t.at).ToList())
			{
				timers.Remove(t);
				if (t.owner != null)
				{
					t.run();
				}
			}
			Live<NavMeshAgent>().ForEach(a => a.Walk());
			Live<Rigidbody>().ForEach(r => r.transform.position += r.velocity * Time.deltaTime);
			Each("OnGUI");
			foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
			{
				destroys.Remove(d);
				Kill(d.obj);
			}
			Input.keyDown = KeyCode.None;
			Input.mouseDown = false;
			if (Application.next is int level)
			{
				Load(level);
			}
		}

		// The components of active objects, enabled ones only where they can be switched off.
		internal static List<T> Live<T>() => objects.Where(o => o.active).SelectMany(o => o.comps).OfType<T>().Where(c => !(c is Behaviour b) || b.enabled).ToList();

		static void Each(string method)
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
			{
				if (b.started && b.enabled && b.gameObject.active)
				{
					Call(b, method);
				}
			}
		}

		internal static void Call(MonoBehaviour b, string method, object arg = null)
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
		}

		internal static void Later(Object owner, float delay, Action run) => timers.Add((owner, Time.time + delay, run));

		internal static void Resume(MonoBehaviour b, IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				Later(b, (routine.Current as WaitForSeconds)?.seconds ?? 0f, () => Resume(b, routine));
			}
		}

		internal static void Kill(Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject g)
			{
				objects.Remove(g);
				g.comps.ForEach(c => c.destroyed = true);
			}
			else if (obj is Component c)
			{
				c.gameObject.comps.Remove(c);
			}
		}
	}
}
