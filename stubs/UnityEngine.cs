// Stand-in for the Unity engine: a plain scene of game objects and components, run frame by frame,
// so the game's scripts build and run under .NET. No rendering, sound or input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;
		internal virtual bool dead => destroyed;

		/// <summary>
		/// Only the original's own components are copied, not its child objects, unlike Unity,
		/// which clones the whole hierarchy. An original that is not a GameObject throws here.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original, copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.SetActive(false);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in source.components)
				copy.components.Add(c.clone(copy));
			copy.SetActive(true);
			return copy;
		}

		/// <summary>
		/// The object leaves the scene at once, whereas Unity destroys at the end of the frame.
		/// Passing a component throws here, where Unity would remove just that component.
		/// </summary>
		public static void Destroy(Object obj)
		{
			foreach (GameObject g in Engine.objects.ToList())
				if (g.transform.under((GameObject)obj))
				{
					g.destroyed = true;
					Engine.objects.Remove(g);
				}
		}

		public static Object FindObjectOfType(Type type) => Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);

		public static bool operator ==(Object a, Object b) => a is null || a.dead ? b is null || b.dead : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object obj) => obj != null;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Deactivating calls nothing here, unlike Unity, which calls OnDisable.
		/// </summary>
		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			if (activeInHierarchy)
				foreach (GameObject g in Engine.objects.ToList())
					if (g.activeInHierarchy && g.transform.under(this))
						foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
							b.wake();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			if (activeInHierarchy && c is MonoBehaviour b)
				b.wake();
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.GetComponent<T>() is T c)
					return c;
			return default;
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo m = b.GetType().GetMethod(methodName, Engine.flags);
				if (m != null)
				{
					received = true;
					m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null);
				}
			}
			if (!received)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal override bool dead => gameObject.dead;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

		internal Component clone(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			if (c is MonoBehaviour b)
			{
				b.awoken = b.started = false;
				b.routines = new List<IEnumerator>();
			}
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<IEnumerator> routines = new List<IEnumerator>();

		/// <summary>
		/// Every yielded value waits one frame here, unlike Unity, which honours WaitForSeconds and
		/// similar yields. No Coroutine handle is returned.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add(routine);
		}

		public static void print(object message) => Debug.Log(message);

		internal void call(string method) => GetType().GetMethod(method, Engine.flags)?.Invoke(this, null);

		internal void wake()
		{
			if (!awoken)
			{
				awoken = true;
				call("Awake");
			}
			if (enabled)
				call("OnEnable");
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;
		public Vector3 forward = new Vector3(0, 0, 1);

		public void LookAt(Vector3 point)
		{
			float length = (point - position).length;
			if (length > 0)
				forward = (point - position) * (1 / length);
		}

		internal bool under(GameObject root) => ReferenceEquals(gameObject, root) || parent is Transform p && p.under(root);
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero;
		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		internal float length => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		// Approximately equal, as in Unity.
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).length < 1e-5f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = (target - current).length;
			return distance <= maxDistanceDelta || distance == 0 ? target : current + (target - current) * (maxDistanceDelta / distance);
		}
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity;
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) => Debug.Log("sound: " + clip.name);
	}

	public class AudioClip : Object { }
	public class GUISkin : Object { }
	public class HideInInspector : Attribute { }

	public static class PlayerPrefs
	{
		static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static int GetInt(string key) => prefs.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
			save();
		}
		public static void DeleteAll()
		{
			prefs.Clear();
			save();
		}
		static void save() => File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime;
	}

	public static class Mathf
	{
		public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) => min < max ? random.Next(min, max) : min;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
	}

	// Not Unity API: the example and the tests run frames and empty the scene with these.
	public static class Engine
	{
		internal const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static List<GameObject> objects = new List<GameObject>();

		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			List<MonoBehaviour> all = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in all)
				if (b.enabled && !b.started && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					b.call("Start");
				}
			foreach (MonoBehaviour b in all)
				if (b.enabled && b.started && b.gameObject.activeInHierarchy)
					b.call("Update");
			foreach (MonoBehaviour b in all)
				for (int i = 0; i < b.routines.Count && b.gameObject.activeInHierarchy; i++)
					if (!b.routines[i].MoveNext())
						b.routines.RemoveAt(i--);
		}

		public static void Clear()
		{
			foreach (GameObject g in objects)
				g.destroyed = true;
			objects.Clear();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}
