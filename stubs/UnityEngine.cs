// Stand-in for the Unity engine: the members the scripts call, a plain scene of GameObjects and the engine's loop
// (Engine.Frame), which the host drives. Nothing is drawn, no physics runs; sounds and scene loads are printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		public static Object Instantiate(Object original) { return Engine.Clone(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position); }
		/// <summary>
		/// Only GameObjects clone here: a component given as original throws on the cast, while
		/// Unity clones its object and returns the copy's component.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)(Object)Engine.Clone(original, position); }
		/// <summary>
		/// Destroy waits for the end of Engine.Frame and only takes GameObjects out of the scene; a
		/// destroyed object never reads as null here, unlike in Unity.
		/// </summary>
		public static void Destroy(Object obj) { Engine.destroyed.Add(obj); }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		bool active = true;
		internal List<Component> components = new List<Component>();
		public GameObject(string name) { this.name = name; AddComponent<Transform>(); Engine.scene.Add(this); }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only the flag changes: Awake waits for the next Engine.Frame and no OnEnable or
		/// OnDisable runs, unlike Unity, which runs them at once.
		/// </summary>
		public void SetActive(bool value) { active = value; }
		public Transform transform { get { return (Transform)components[0]; } }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		/// <summary>
		/// Awake waits for the next Engine.Frame, where Unity runs it inside AddComponent on an
		/// active object.
		/// </summary>
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		/// <summary>
		/// The object itself is checked even when inactive, unlike Unity, which only returns
		/// components on active objects.
		/// </summary>
		public T GetComponentInChildren<T>() {
			T c = GetComponent<T>();
			for (int i = 0; c == null && i < transform.childCount; i++)
				if (transform.GetChild(i).gameObject.activeSelf) c = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
			return c;
		}
		/// <summary>
		/// A method no script has is silently skipped; Unity logs an error for a message without a
		/// receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			Send(methodName, value == null ? new object[0] : new[] { value });
		}
		// Calls the method on each MonoBehaviour of the object (with the attribute, when one is given).
		internal void Send(string methodName, object[] args, Type attribute = null) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, methodName, args, attribute);
		}
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		/// <summary>
		/// Yielded values are ignored: a routine steps once per frame and keeps running while its
		/// object is inactive, unlike in Unity.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { if (routine.MoveNext()) Engine.routines.Add((this, routine)); }
		public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Time.time + time)); }
	}

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 position {
			// Parent scale and rotation are ignored: world position is the sum of local positions
			// up the chain.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(); } }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class Collider2D : Behaviour { }

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public static class Physics2D {
		// Each collider is a unit box round its object's position; the scripts cast with a zero direction.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) {
			return new RaycastHit2D { collider = Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>())
				.FirstOrDefault(c => c.enabled && Math.Abs(c.transform.position.x - origin.x) <= 0.5f && Math.Abs(c.transform.position.y - origin.y) <= 0.5f) };
		}
	}

	public class Rigidbody2D : Component {
		public float gravityScale = 1;
		public Vector2 velocity;
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class Renderer : Component {
		public string sortingLayerName;
		public int sortingOrder;
	}

	public class Sprite : Object { }

	public class Shader : Object {
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool mute;
		public void Play() { PlayOneShot(clip); }
		public void PlayOneShot(AudioClip clip) { if (!mute) Console.WriteLine("sound: " + clip.name); }
	}

	public static class Resources {
		public static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) { return assets.GetValueOrDefault(path); }
	}

	public static class Time {
		public static float timeScale = 1, deltaTime, time;
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public enum SystemLanguage { English, French, German, Japanese, Korean, Vietnamese }

	public static class Application {
		public static SystemLanguage systemLanguage {
			get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("vi") ? SystemLanguage.Vietnamese : SystemLanguage.English; }
		}
	}

	// Does the request at once; GAME_SERVER_URL, when set, replaces the scheme and host of every URL.
	public class WWW {
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string text = "";
		public string error;
		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form) {
			string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			if (!string.IsNullOrEmpty(server)) url = new Uri(server).GetLeftPart(UriPartial.Authority) + new Uri(url).PathAndQuery;
			try {
				HttpResponseMessage response = (form == null ? client.GetAsync(url) : client.PostAsync(url, new FormUrlEncodedContent(form.fields))).Result;
				text = response.Content.ReadAsStringAsync().Result;
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			} catch (Exception e) {
				error = (e.InnerException ?? e).Message;
			}
		}
	}

	public class WWWForm {
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	// The engine's own part, which the host drives: the scene, the frame, and the prefabs kept out of the scene.
	public static class Engine {
		public static List<GameObject> scene = new List<GameObject>();
		internal static List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
		internal static List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static List<Object> destroyed = new List<Object>();

		public static void Frame() {
			// Every frame lasts a fixed 0.02 s times timeScale, where Unity measures the real
			// frame time.
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> live = scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in live.Where(b => !b.awoken && b.gameObject.activeInHierarchy)) { b.awoken = true; Call(b, "Awake"); }
			foreach (MonoBehaviour b in live.Where(b => b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy)) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in live.Where(b => b.started && b.enabled && b.gameObject.activeInHierarchy)) Call(b, "Update");
			foreach (var i in invokes.Where(i => i.time <= Time.time).ToList()) { invokes.Remove(i); Call(i.owner, i.method); }
			foreach (var r in routines.ToList()) if (!r.routine.MoveNext()) routines.Remove(r);
			DG.Tweening.Tween.Step(Time.deltaTime);
			if (destroyed.Count == 0) return;
			foreach (GameObject g in destroyed.OfType<GameObject>()) {
				g.transform.parent = null;
				ToAsset(g);
			}
			destroyed.Clear();
			routines.RemoveAll(r => !scene.Contains(r.owner.gameObject));
			invokes.RemoveAll(i => !scene.Contains(i.owner.gameObject));
		}

		public static void Clear() {
			scene.Clear(); routines.Clear(); invokes.Clear(); destroyed.Clear(); DG.Tweening.Tween.running.Clear();
			Time.timeScale = 1;
		}

		// Takes an object and its children out of the scene, as a prefab or a destroyed object is.
		public static GameObject ToAsset(GameObject g) {
			scene.Remove(g);
			foreach (Transform child in g.transform.children) ToAsset(child.gameObject);
			return g;
		}

		internal static void Call(object target, string method, object[] args = null, Type attribute = null) {
			args = args ?? new object[0];
			for (Type t = target.GetType(); t != null; t = t.BaseType) {
				MethodInfo m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length && (attribute == null || x.IsDefined(attribute)));
				if (m != null) { m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); return; }
			}
		}

		// A GameObject is cloned with its children and components; references into the cloned hierarchy point at the clones.
		internal static GameObject Clone(Object original, Vector3? position) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy((GameObject)original, map);
			copy.name += "(Clone)";
			foreach (var pair in map.Where(p => p.Key is Component))
				foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			if (position != null) copy.transform.position = position.Value;
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<Object, Object> map) {
			GameObject g = new GameObject(original.name) { tag = original.tag };
			g.SetActive(original.activeSelf);
			map[original] = g;
			map[original.transform] = g.transform;
			foreach (Component c in original.components.Skip(1)) map[c] = g.AddComponent(c.GetType());
			foreach (Transform child in original.transform.children) Copy(child.gameObject, map).transform.parent = g.transform;
			return g;
		}

		static object Remap(object value, Dictionary<Object, Object> map) {
			if (value is Object o && map.ContainsKey(o)) return map[o];
			if (value is Array a) {
				a = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
				return a;
			}
			return value;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static string loadedScene;
		/// <summary>
		/// Only the name is kept and printed; no objects are unloaded or loaded, unlike Unity.
		/// </summary>
		public static void LoadScene(string sceneName) { loadedScene = sceneName; Console.WriteLine("load scene: " + sceneName); }
	}
}

namespace UnityEngine.Networking {
	// Only named in a using.
	class Unused { }
}
