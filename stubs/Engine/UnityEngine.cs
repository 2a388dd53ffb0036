// Stand-in for the Unity engine (UnityEngine): a plain replacement, not Unity, holding only what the
// game's scripts and the host example call, with the Unity semantics the game relies on. The player
// loop that runs a scene is in Scene.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }
	}

	public class GameObject : Object
	{
		public string tag;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(RectTransform));
			foreach (Type t in types) AddComponent(t);
			Scene.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
			if (value) Scene.Wake(this);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			if (transform != null) Scene.Wake(this);
			return c;
		}

		public static GameObject Find(string name) { return Scene.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag(string tag) { return Scene.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		/// <summary>This object's and its active descendants' components of type T.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = gameObject.components.OfType<T>().ToList();
			foreach (Transform child in transform.children)
				if (child.gameObject.activeInHierarchy) found.AddRange(child.GetComponentsInChildren<T>());
			return found.ToArray();
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public void Rotate(float x, float y, float z)
		{
			localEulerAngles = new Vector3((localEulerAngles.x + x) % 360, (localEulerAngles.y + y) % 360, (localEulerAngles.z + z) % 360);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 offsetMin, offsetMax;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Scene.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { Scene.routines.RemoveAll(c => c.owner == this); }
		public void Invoke(string methodName, float time) { Scene.invokes.Add(new Scene.Invocation { owner = this, method = methodName, at = Scene.clock + time }); }
		public void CancelInvoke() { Scene.invokes.RemoveAll(i => i.owner == this); }
		public void CancelInvoke(string methodName) { Scene.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal int frame;
		internal double at;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float magnitude { get { return Mathf.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }

		/// <summary>Turns a towards b as directions, and blends their lengths.</summary>
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			float ma = a.magnitude, mb = b.magnitude;
			Vector3 na = a * (1 / ma), nb = b * (1 / mb);
			float dot = Math.Clamp(na.x * nb.x + na.y * nb.y + na.z * nb.z, -1f, 1f);
			Vector3 ortho = nb - na * dot;
			if (ma == 0 || mb == 0 || ortho.magnitude < 1e-6f) return Lerp(a, b, t);
			float angle = (float)Math.Acos(dot) * t;
			return (na * Mathf.Cos(angle) + ortho * (Mathf.Sin(angle) / ortho.magnitude)) * (ma + (mb - ma) * t);
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Clamp01(float f) { return Math.Clamp(f, 0f, 1f); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		/// <summary>An int from min included to max excluded.</summary>
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Debug
	{
		/// <summary>Where every visible effect prints its line.</summary>
		public static Action<string> output = Console.WriteLine;
		public static void Log(object message) { output(message + ""); }
		public static void LogError(object message) { output("Error: " + message); }
	}

	public struct LocationInfo
	{
		public float latitude, longitude;
	}

	public enum LocationServiceStatus { Stopped, Running }

	public class LocationService
	{
		/// <summary>The last fix, as the device (here the host) reports it; 0,0 until it has one.</summary>
		public LocationInfo lastData;
		public LocationServiceStatus status;
		public void Start() { status = LocationServiceStatus.Running; }
	}

	public class Compass
	{
		public bool enabled;
		public float trueHeading;
	}

	public class Gyroscope
	{
		public bool enabled;
	}

	public static class Input
	{
		public static LocationService location = new LocationService();
		public static Compass compass = new Compass();
		public static Gyroscope gyro = new Gyroscope();
	}

	/// <summary>Saved values, kept in a JSON file so that they outlive the program.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string file = Environment.GetEnvironmentVariable("UND_PREFS") ?? "playerprefs.json";

		/// <summary>The file; setting it reads what was saved there.</summary>
		public static string path
		{
			get { return file; }
			set { file = value; values = null; }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
				return values;
			}
		}

		static void Set(string key, string value) { Values[key] = value; Save(); }
		public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(Values)); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
		public static int GetInt(string key) { string v; return Values.TryGetValue(key, out v) ? int.Parse(v) : 0; }
	}

	public static class Application
	{
		public static string version = "1.0";
		public static void OpenURL(string url) { Debug.output("Open URL: " + url); }
	}

	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddField(string name, string value) { fields[name] = value; }
		public void AddField(string name, int value) { fields[name] = value.ToString(); }
	}

	/// <summary>
	/// A real HTTP GET, or a form POST. The request is made when the WWW is created, so a coroutine
	/// that yields it resumes on the next frame with text and error set.
	/// </summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public readonly string text = "";
		public readonly string error = "";

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage response = form == null ? client.GetAsync(url).Result
					: client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
				text = response.Content.ReadAsStringAsync().Result;
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		public void Play() { isPlaying = true; Debug.output("Sound: " + (clip ? clip.name : "none")); }
		public void Stop() { isPlaying = false; }
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	/// <summary>
	/// Parameters, and the rules a controller would hold: "param=value" leads to a state.
	/// </summary>
	public class Animator : Behaviour
	{
		public readonly Dictionary<string, int> parameters = new Dictionary<string, int>();
		public readonly Dictionary<string, string> rules = new Dictionary<string, string>();
		public string state = "";

		public void SetInteger(string name, int value)
		{
			parameters[name] = value;
			string next;
			if (rules.TryGetValue(name + "=" + value, out next)) state = next;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = state }; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }
	public class Sprite : Object { }
	public class CanvasRenderer : Component { }
}
