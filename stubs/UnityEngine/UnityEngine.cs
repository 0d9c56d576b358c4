// Stand-in for the Unity engine: what src/ and the host (example/) call. No renderer or audio: a
// frame is one fixed step, colliders are boxes, sounds and URLs print.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using static System.Console;
using static System.Math;

namespace UnityEngine;

public struct Vector3
{
	public float x, y, z;

	public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
	public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
}

public struct Quaternion
{
	public static Quaternion identity;
}

public struct Color
{
	public float r, g, b;

	public Color(float r, float g, float b) => (this.r, this.g, this.b) = (r, g, b);
	public static Color Lerp(Color a, Color b, float t) => t >= 1 ? b : t <= 0 ? a : new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t);
	public override string ToString() => $"({r:F2}, {g:F2}, {b:F2})";
}

public static class Random
{
	static System.Random random = new();

	public static float value => (float)random.NextDouble();
	public static float Range(float min, float max) => min + value * (max - min);
	public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time
{
	internal static int frameCount;
	/// <summary>
	/// Fixed at 0.02 seconds a frame here; in Unity deltaTime is measured and varies from frame to
	/// frame.
	/// </summary>
	public static float deltaTime => 0.02f;
}

public enum TouchPhase
{
	Began
}

public struct Touch
{
	public TouchPhase phase;
}

public static class Input
{
	// Set by the host; each lasts one frame.
	public static bool tap, mouseUp;
	public static int touchCount => tap ? 1 : 0;
	/// <summary>
	/// Ignores the index and always gives a touch in phase Began, where Unity returns the actual
	/// touch at that index.
	/// </summary>
	public static Touch GetTouch(int index) => new Touch();
	public static bool GetMouseButtonUp(int button) => mouseUp;
}

public static class PlayerPrefs
{
	static Dictionary<string, int> ints = new();

	/// <summary>
	/// Kept in memory only and lost when the process ends, unlike Unity, whose PlayerPrefs persist
	/// between sessions.
	/// </summary>
	public static int GetInt(string key, int defaultValue = 0) => ints.GetValueOrDefault(key, defaultValue);
	public static void SetInt(string key, int value) => ints[key] = value;
}

public enum SendMessageOptions
{
	DontRequireReceiver
}

public class Object
{
	public string name;

	public static Object Instantiate(Object original) => original.Copy();
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => ((GameObject)original).Clone(position);
	public static T[] FindObjectsOfType<T>() => Application.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
	public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
	internal Object Copy() => (Object)MemberwiseClone();
}

public class Material : Object
{
	public Color color = new Color(1, 1, 1);
}

public class GameObject : Object
{
	public string tag;
	// Set by the host on a prefab: it takes no part in frames or physics, its copies do.
	public bool isPrefab;
	internal List<Component> components = new();

	public GameObject(string name)
	{
		this.name = name;
		AddComponent<Transform>();
		Application.objects.Add(this);
	}

	public Transform transform => (Transform)components[0];
	public bool activeSelf = true;
	public bool activeInHierarchy => activeSelf && !isPrefab && (transform.parent?.gameObject.activeInHierarchy ?? true);
	IEnumerable<GameObject> Tree() => Application.objects.Where(o => o.transform.parent == transform).ToList().SelectMany(o => o.Tree()).Prepend(this);

	public T AddComponent<T>() where T : Component, new()
	{
		T component = new T { gameObject = this };
		components.Add(component);
		return component;
	}

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	public T[] GetComponentsInChildren<T>() => Tree().SelectMany(o => o.components.OfType<T>()).ToArray();
	public bool CompareTag(string tag) => this.tag == tag;
	public static GameObject Find(string name) => Application.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

	public void SetActive(bool value) => activeSelf = value;
	public void SendMessage(string methodName, SendMessageOptions options) => Send(methodName, null);
	public void BroadcastMessage(string methodName, SendMessageOptions options) => Tree().Where(o => o.activeInHierarchy).ToList().ForEach(o => o.Send(methodName, null));

	internal void Send(string methodName, object value) => components.ToList().ForEach(c => Application.Call(c, methodName, value));

	// Fields that point inside the original point at the copy's parts.
	internal GameObject Clone(Vector3 position)
	{
		Dictionary<object, object> map = new();
		foreach (GameObject o in Tree().ToList())
			map[o] = new GameObject(o.name) { tag = o.tag, activeSelf = o.activeSelf, components = o.components.Select(c => (Component)(map[c] = c.Copy())).ToList() };
		foreach (Component c in map.Values.OfType<Component>())
			foreach (FieldInfo f in c.GetType().GetFields(Application.all))
				f.SetValue(c, Remap(f.GetValue(c), map));
		GameObject copy = (GameObject)map[this];
		copy.name += "(Clone)";
		copy.transform.localPosition = position;
		return copy;
	}

	static object Remap(object value, Dictionary<object, object> map) => value is GameObject[] array ? array.Select(o => (GameObject)map[o]).ToArray()
		: value != null && map.TryGetValue(value, out object copy) ? copy : value;
}

public class Component : Object
{
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
	public Transform parent;
	public Vector3 localPosition;

	public Vector3 position
	{
		get => localPosition + (parent?.position ?? default);
		set => localPosition = value + (parent?.position ?? default) * -1;
	}
}

public class Behaviour : Component
{
	public bool enabled = true;
	internal bool awoken, started;
}

public class MonoBehaviour : Behaviour
{
	public void Invoke(string methodName, float time) => Application.invokes.Add((this, methodName, Time.frameCount + (int)Round(time / Time.deltaTime)));

	/// <summary>
	/// Each later frame steps the routine once whatever it yields, so a yielded WaitForSeconds does
	/// not delay it as it would in Unity.
	/// </summary>
	public void StartCoroutine(string methodName, object value)
	{
		IEnumerator routine = (IEnumerator)Application.Call(this, methodName, value);
		if (routine.MoveNext())
			Application.routines.Add(routine);
	}
}

public class Rigidbody : Component
{
	public Vector3 velocity;
	public bool useGravity = true;
}

public class Collider : Component
{
	public bool isTrigger;
	public Vector3 size = new Vector3(1, 1, 1);

	internal bool Overlaps(Collider other)
	{
		Vector3 d = (transform.position + other.transform.position * -1) * 2, s = size + other.size;
		return Abs(d.x) < s.x && Abs(d.y) < s.y && Abs(d.z) < s.z;
	}
}

public class Collision
{
	public GameObject gameObject;
}

public class Renderer : Component
{
	public Material material;
}

public class AudioSource : Behaviour
{
	public void Play() => WriteLine("sound: " + gameObject.name);

	public void Stop()
	{
	}
}

public class Animator : Behaviour
{
}

public static class Application
{
	internal const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
	internal static List<GameObject> objects = new();
	internal static List<IEnumerator> routines = new();
	internal static List<(MonoBehaviour target, string method, int frame)> invokes = new();
	static List<(string name, System.Action build)> levels = new();
	static HashSet<(Collider, Collider)> touching = new();
	static int nextLevel = -1;

	public static int loadedLevel;
	public static string loadedLevelName => levels[loadedLevel].name;
	public static bool hasQuit;

	// For the host: the build list.
	public static void AddLevel(string name, System.Action build) => levels.Add((name, build));
	public static void LoadLevel(int index) => nextLevel = index;
	public static void LoadLevel(string name) => nextLevel = levels.FindIndex(l => l.name == name);
	public static void OpenURL(string url) => WriteLine("open: " + url);

	public static void Quit()
	{
		hasQuit = true;
		WriteLine("quit");
	}

	public static void CaptureScreenshot(string filename, int superSize)
	{
		// Writes an empty file, where Unity saves a PNG image of the screen.
		System.IO.File.WriteAllText(filename, "");
		WriteLine($"screenshot: {filename} at {superSize}x");
	}

	// For the host: runs one frame, then loads the scene asked for.
	public static void Frame()
	{
		Each("FixedUpdate");
		Physics();
		Each("Update");
		routines.RemoveAll(r => !r.MoveNext());
		Time.frameCount++;
		foreach (var i in invokes.ToList())
			if (i.frame <= Time.frameCount && invokes.Remove(i))
				Call(i.target, i.method);
		Each("LateUpdate");
		Input.tap = Input.mouseUp = false;
		if (nextLevel < 0)
			return;
		loadedLevel = nextLevel;
		nextLevel = -1;
		objects.Clear();
		routines.Clear();
		invokes.Clear();
		levels[loadedLevel].build();
		Wake();
	}

	internal static object Call(object target, string method, object value = null)
	{
		MethodInfo m = target.GetType().GetMethod(method, all);
		return m?.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
	}

	static IEnumerable<MonoBehaviour> Behaviours() => objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.gameObject.activeInHierarchy);

	internal static void Wake()
	{
		foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken))
		{
			b.awoken = true;
			Call(b, "Awake");
		}
	}

	static void Each(string method)
	{
		foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled))
		{
			if (!b.started)
			{
				b.started = true;
				Call(b, "Start");
			}
			Call(b, method);
		}
	}

	static void Physics()
	{
		foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
		{
			if (body.useGravity)
				body.velocity.y -= 9.81f * Time.deltaTime;
			body.transform.position += body.velocity * Time.deltaTime;
		}
		Collider[] boxes = Object.FindObjectsOfType<Collider>();
		HashSet<(Collider, Collider)> now = new();
		foreach (Collider a in boxes.Where(c => c.GetComponent<Rigidbody>() != null))
			foreach (Collider b in boxes.Where(b => b != a && a.Overlaps(b)))
				now.UnionWith(new[] { (a, b), (b, a) });
		// On a new overlap each side hears of the other.
		foreach ((Collider a, Collider b) in now.Except(touching).ToList())
		{
			bool trigger = a.isTrigger || b.isTrigger;
			// Only enter messages are sent; unlike Unity there is no OnTriggerStay, OnTriggerExit,
			// OnCollisionStay or OnCollisionExit.
			if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
				a.gameObject.Send(trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? b : new Collision { gameObject = b.gameObject });
		}
		touching = now;
	}
}
