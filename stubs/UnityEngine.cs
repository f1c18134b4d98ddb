// Stand-in for the Unity engine: only the members that the game's scripts call, with plain
// behaviour (see README). The frame loop that drives them is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		public static bool operator ==(Object a, Object b) {
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return Host.Clone(original, null); }
		/// <summary>
		/// The rotation argument is ignored here; Unity gives the copy that rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone(original, position); }
		public static void Destroy(Object o, float t = 0f) { Host.Destroy(o, t); }
		public static Object[] FindObjectsOfType(Type type) {
			var found = new List<Object>();
			foreach (GameObject g in Host.Active()) found.AddRange(g.GetComponents(type));
			return found.ToArray();
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene = true;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") {}
		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.owner = this;
			components.Add(transform);
			if (!Host.makingAsset) Host.objects.Add(this);
			else inScene = false;
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeSelf; } set { SetActive(value); } }
		public void SetActive(bool value) {
			activeSelf = value;
			if (value && inScene && activeInHierarchy && !Host.building) Host.Awaken(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			foreach (var f in Host.Fields(type))
				if (f.IsPublic && f.FieldType.IsArray && f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			components.Add(c);
			if (inScene && activeInHierarchy && !Host.building) Host.Awaken(this);
			return c;
		}
		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type type) {
			foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public Component GetComponent(string type) {
			foreach (var c in components) if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : class { return Array.ConvertAll(GetComponents(typeof(T)), c => c as T); }
		public Component[] GetComponents(Type type) { return components.FindAll(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray(); }
		public Component GetComponentInChildren(Type type) {
			var all = GetComponentsInChildren(type);
			return all.Length > 0 ? all[0] : null;
		}
		public Component[] GetComponentsInChildren(Type type) {
			var found = new List<Component>();
			if (activeInHierarchy || !inScene) found.AddRange(GetComponents(type));
			foreach (var child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren(type));
			return found.ToArray();
		}
		public T[] GetComponentsInChildren<T>() where T : class { return Array.ConvertAll(GetComponentsInChildren(typeof(T)), c => c as T); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public static GameObject Find(string name) {
			foreach (var g in Host.Active()) if (g.name == name) return g;
			return null;
		}
		/// <summary>
		/// A tag that no object carries gives an empty array in this stub, while Unity throws for a
		/// tag that is not defined in the project.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Active().FindAll(g => g.tag == tag).ToArray(); }
	}

	public class Component : Object {
		internal GameObject owner;
		internal bool awoken, started;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T[] GetComponents<T>() where T : class { return owner.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return owner.GetComponentsInChildren<T>(); }
		public Renderer renderer { get { return owner.renderer; } }
		public Collider2D collider2D { get { return owner.collider2D; } }
		public Rigidbody2D rigidbody2D { get { return owner.rigidbody2D; } }
		public Camera camera { get { return owner.GetComponent<Camera>(); } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke(string method, float time) { Host.invokes.Add(new Host.Call { owner = this, method = method, time = Time.time + time }); }
		public void StartCoroutine(IEnumerator routine) { Host.StartRoutine(this, routine); }
		public void StopAllCoroutines() { Host.StopRoutines(this); }
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localEulerAngles;

		public Transform parent {
			get { return _parent; }
			// Setting the parent keeps localPosition, so the world position moves with the new
			// parent; Unity keeps the world position when transform.parent is set.
			set {
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
			}
		}
		public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }
		public Vector3 eulerAngles {
			get { return parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
		}
		public Vector3 position {
			get {
				if (parent == null) return localPosition;
				Vector3 s = Vector3.Scale(parent.lossyScale, localPosition);
				// Only the parent's z angle turns the local offset here, and Euler angles simply
				// add up; Unity composes the parent's full rotation.
				float a = parent.eulerAngles.z * Mathf.Deg2Rad, c = Mathf.Cos(a), n = Mathf.Sin(a);
				return parent.position + new Vector3(s.x * c - s.y * n, s.x * n + s.y * c, s.z);
			}
			set {
				if (parent == null) { localPosition = value; return; }
				Vector3 d = value - parent.position, ls = parent.lossyScale;
				float a = -parent.eulerAngles.z * Mathf.Deg2Rad, c = Mathf.Cos(a), n = Mathf.Sin(a);
				localPosition = new Vector3((d.x * c - d.y * n) / ls.x, (d.x * n + d.y * c) / ls.y, d.z / ls.z);
			}
		}
		public int GetChildCount() { return children.Count; }
		public Transform GetChild(int index) { return children[index]; }
	}

	public class Material {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component {
		public string sortingLayerName = "Default";
		public int sortingLayerID;
		public int sortingOrder;
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class LineRenderer : Renderer {
		public bool useWorldSpace;
		public Vector3[] positions = new Vector3[0];
		public Color startColor, endColor;
		public float startWidth, endWidth;
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class Texture2D : Object {
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	/// <summary>Placeholder art: a blank image of a pixel size, 100 pixels a world unit.</summary>
	public class Sprite : Object {
		public Texture2D texture;
		public Rect rect;
		public Vector2 pivot;
		public float pixelsPerUnit = 100f;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite { texture = texture, rect = rect, pivot = pivot };
		}
	}

	public class Animator : Behaviour {
		Dictionary<string, int> values = new Dictionary<string, int>();
		public void SetBool(string key, bool value) { values[key] = value ? 1 : 0; }
		public void SetInteger(string key, int value) { values[key] = value; }
		public int GetInteger(string key) { int v; return values.TryGetValue(key, out v) ? v : 0; }
	}

	public class ParticleSystem : Component {
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class Collider2D : Behaviour {}
	public class BoxCollider2D : Collider2D {}
	public class EdgeCollider2D : Collider2D {
		public Vector2[] points = new Vector2[0];
	}
	public class Collision2D {}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;
		internal bool touching;
		/// <summary>
		/// Mass is ignored and the force changes velocity at once, one fixed step's worth; Unity
		/// divides by the body's mass and applies the force during the physics step.
		/// </summary>
		public void AddForce(Vector2 force) { velocity += force * Host.FixedStep; }
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public static Camera main {
			get {
				foreach (var g in Host.Active()) {
					var c = g.GetComponent<Camera>();
					if (g.tag == "MainCamera" && c != null && c.enabled) return c;
				}
				return null;
			}
		}
		float unit { get { return 2f * orthographicSize / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / unit + Screen.width / 2f, (p.y - c.y) / unit + Screen.height / 2f, p.z - c.z);
		}
	}

	public static class Screen {
		public static int width = 1280, height = 720;
	}

	public static class Time {
		public static float time, deltaTime, timeScale = 1f;
	}

	public enum KeyCode { Escape, Space }

	public static class Input {
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static float horizontal;
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		/// <summary>
		/// Any axis name other than Horizontal gives 0 in this stub, while Unity throws for an axis
		/// that is not set up in its input settings.
		/// </summary>
		public static float GetAxis(string axis) { return axis == "Horizontal" ? horizontal : 0f; }
	}

	public static class Application {
		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "artillery");
				Directory.CreateDirectory(path);
				return path;
			}
		}
		public static void LoadLevel(string name) { Host.pendingLevel = name; }
		public static void Quit() { Host.quit = true; }
		/// <summary>
		/// Only an empty file is written, while Unity saves a PNG of the screen.
		/// </summary>
		public static void CaptureScreenshot(string path) { File.WriteAllBytes(path, new byte[0]); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>Integers kept as "key=value" lines in prefs.txt under persistentDataPath.</summary>
	public static class PlayerPrefs {
		static string path { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }
		static Dictionary<string, int> read() {
			var values = new Dictionary<string, int>();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path)) {
					int eq = line.IndexOf('=');
					values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
				}
			return values;
		}
		public static int GetInt(string key, int defaultValue = 0) { int v; return read().TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) {
			var values = read();
			values[key] = value;
			var lines = new List<string>();
			foreach (var kv in values) lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(path, lines);
		}
	}

	public static class Resources {
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) { Object o; return assets.TryGetValue(path, out o) ? o : null; }
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {}

	public static class Mathf {
		public const float PI = (float)Math.PI, Deg2Rad = PI / 180f;
		public static float Abs(float v) { return Math.Abs(v); }
		public static float Sin(float v) { return (float)Math.Sin(v); }
		public static float Cos(float v) { return (float)Math.Cos(v); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Sqrt(float v) { return (float)Math.Sqrt(v); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		/// <summary>
		/// The result never reaches max here, while Unity's float Range can return max itself.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static float Distance(Vector2 a, Vector2 b) { return Mathf.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		/// <summary>
		/// The comparison is exact, unlike Unity's Vector3 ==, which treats nearly equal vectors as
		/// equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return Mathf.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
		public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		/// <summary>
		/// Points on the right and top edges count as inside here, while Unity's Rect.Contains
		/// leaves xMax and yMax out.
		/// </summary>
		public bool Contains(Vector2 p) { return p.x >= x && p.x <= xMax && p.y >= y && p.y <= yMax; }
	}
}
