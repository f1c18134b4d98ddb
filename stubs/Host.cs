// Stand-in for the Unity engine's player loop: scenes, messages, Instantiate/Destroy, Invoke,
// coroutines, a plain 2D physics step and the mouse. The example program and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class Host {
		public const float FixedStep = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool building;
		/// <summary>While set, new objects are prefabs: outside the scene, found by nothing and never updated.</summary>
		public static bool makingAsset;
		internal static string pendingLevel;
		public static bool quit;
		public static string loadedLevel;
		static int frameCount;
		static GameObject held;

		internal class Call { public MonoBehaviour owner; public string method; public float time; public IEnumerator routine; public int frame; }
		internal static readonly List<Call> invokes = new List<Call>();
		static readonly List<Call> routines = new List<Call>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static List<GameObject> Active() { return objects.FindAll(g => !g.destroyed && g.activeInHierarchy); }

		/// <summary>Builds the named scene at once: every object goes, then the scene stand-in makes its own and runs its first frame.</summary>
		public static void LoadLevel(string name) {
			foreach (var g in objects.ToArray()) if (!g.destroyed) { Send(g, "OnDestroy"); g.destroyed = true; }
			objects.Clear(); invokes.Clear(); routines.Clear(); doomed.Clear(); Resources.assets.Clear();
			held = null;
			building = true;
			try { Scenes.Build(name); } finally { building = false; makingAsset = false; }
			foreach (var g in objects.ToArray()) if (g.activeInHierarchy) Awaken(g);
			loadedLevel = name;
			Console.WriteLine("scene " + name);
			// The new scene gets its first frame at once, so that it stands ready for the next command.
			Frame();
		}

		internal static IEnumerable<FieldInfo> Fields(Type type) {
			for (Type t = type; t != typeof(Component) && t != typeof(Object) && t != null; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		static MethodInfo Method(Type type, string name) {
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			return methods[key] = found;
		}

		static void Run(MonoBehaviour b, string name, object arg = null) {
			var m = Method(b.GetType(), name);
			if (m == null) return;
			// A Start or other message declared as IEnumerator is only called here and its
			// returned enumerator is dropped, so its body never runs; Unity runs such a method as
			// a coroutine.
			try { m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			// As in Unity, an exception in a script is logged and the frame goes on.
			catch (TargetInvocationException e) { Console.WriteLine("error in " + b.GetType().Name + "." + name + ": " + e.InnerException); }
		}

		static void Send(GameObject g, string name, object arg = null) {
			foreach (var c in g.components.ToArray()) {
				var b = c as MonoBehaviour;
				// Disabled scripts get no message here except OnDestroy, while Unity also sends
				// collision messages to disabled scripts.
				if (b != null && !b.destroyed && (b.enabled || name == "OnDestroy")) Run(b, name, arg);
			}
		}

		internal static void Awaken(GameObject g) {
			foreach (var c in g.components.ToArray())
				if (!c.awoken) { c.awoken = true; if (c is MonoBehaviour) Run((MonoBehaviour)c, "Awake"); }
			foreach (var child in g.transform.children.ToArray()) if (child.gameObject.activeSelf) Awaken(child.gameObject);
		}

		static void StartAll() {
			foreach (var g in Active())
				foreach (var c in g.components.ToArray()) {
					var b = c as MonoBehaviour;
					if (b != null && b.enabled && !b.started && !b.destroyed && g.activeInHierarchy) { b.started = true; Run(b, "Start"); }
				}
		}

		static void SendAll(string name) {
			foreach (var g in Active()) {
				foreach (var c in g.components.ToArray()) {
					var b = c as MonoBehaviour;
					if (b != null && b.started && b.enabled && !b.destroyed && g.activeInHierarchy) Run(b, name);
				}
			}
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator routine) {
			var call = new Call { owner = owner, routine = routine };
			routines.Add(call);
			Step(call);
		}

		internal static void StopRoutines(MonoBehaviour owner) { routines.RemoveAll(call => call.owner == owner); }

		static void Step(Call call) {
			if (!call.routine.MoveNext()) { routines.Remove(call); return; }
			var wait = call.routine.Current as WaitForSeconds;
			// Any yielded value other than WaitForSeconds, a nested coroutine included, resumes on
			// the next frame; Unity waits for a nested coroutine to finish.
			call.time = wait != null ? Time.time + wait.seconds : 0f;
			call.frame = frameCount + 1;
		}

		/// <summary>One frame of 0.02 s scaled time: physics, Start, Update, invokes and coroutines, then the end of frame.</summary>
		public static void Frame() {
			frameCount++;
			// Each frame here is a fixed 0.02 s of scaled time with exactly one FixedUpdate and
			// physics step, while Unity's frame time varies and a frame can hold several fixed
			// steps or none.
			Time.deltaTime = FixedStep * Time.timeScale;
			Time.time += Time.deltaTime;
			StartAll();
			if (Time.timeScale > 0) { SendAll("FixedUpdate"); Physics(FixedStep * Time.timeScale); }
			StartAll();
			SendAll("Update");
			foreach (var call in invokes.ToArray())
				if (call.time <= Time.time) {
					invokes.Remove(call);
					if (!call.owner.destroyed && !call.owner.gameObject.destroyed) Run(call.owner, call.method);
				}
			foreach (var call in routines.ToArray()) {
				if (call.owner.destroyed || call.owner.gameObject.destroyed || !call.owner.gameObject.activeInHierarchy) routines.Remove(call);
				else if (call.frame <= frameCount && call.time <= Time.time) Step(call);
			}
			EndOfFrame();
		}

		static void EndOfFrame() {
			foreach (var d in doomed.ToArray())
				if (d.Value <= Time.time) { doomed.Remove(d); DestroyNow(d.Key); }
			Input.keysDown.Clear();
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadLevel(level); }
		}

		internal static void Destroy(Object o, float t) {
			if (!ReferenceEquals(o, null)) doomed.Add(new KeyValuePair<Object, float>(o, t > 0 ? Time.time + t : float.MinValue));
		}

		static void DestroyNow(Object o) {
			if (o.destroyed) return;
			var g = o as GameObject;
			if (g == null) {
				var c = o as Component;
				if (c != null) { c.destroyed = true; c.gameObject.components.Remove(c); }
				return;
			}
			Send(g, "OnDestroy");
			foreach (var child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
			g.destroyed = true;
			foreach (var c in g.components) c.destroyed = true;
			g.transform.parent = null;
			objects.Remove(g);
		}

		/// <summary>Copies a whole hierarchy into the scene, references inside it pointed at their copies.</summary>
		internal static Object Clone(Object original, Vector3? position) {
			var component = original as Component;
			var root = component != null ? component.gameObject : (GameObject)original;
			var map = new Dictionary<object, object>();
			bool wasBuilding = building;
			building = true;
			var copy = Copy(root, null, map);
			foreach (var pair in map) {
				var c = pair.Value as Component;
				if (c == null || c is Transform) continue;
				foreach (var f in Fields(c.GetType())) f.SetValue(c, Remap(f.GetValue(pair.Key), map));
			}
			building = wasBuilding;
			copy.name = root.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (!building && copy.activeInHierarchy) Awaken(copy);
			return component != null ? (Object)map[component] : copy;
		}

		static GameObject Copy(GameObject g, Transform parent, Dictionary<object, object> map) {
			var copy = new GameObject(g.name) { tag = g.tag };
			copy.SetActive(g.activeSelf);
			map[g] = copy;
			map[g.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = g.transform.localPosition;
			copy.transform.localScale = g.transform.localScale;
			copy.transform.localEulerAngles = g.transform.localEulerAngles;
			foreach (var c in g.components) if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
			foreach (var child in g.transform.children) Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		static object Remap(object value, Dictionary<object, object> map) {
			object mapped;
			if (value is Object && map.TryGetValue(value, out mapped)) return mapped;
			if (value is Material) return new Material { color = ((Material)value).color };
			if (value is Dictionary<string, int>) return new Dictionary<string, int>((Dictionary<string, int>)value);
			var array = value as Array;
			if (array == null) return value;
			var copy = (Array)array.Clone();
			for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
			return copy;
		}

		/// <summary>Plain 2D physics: gravity, velocity, and resting on edge colliders.</summary>
		static void Physics(float dt) {
			var edges = new List<EdgeCollider2D>();
			foreach (var g in Active()) {
				var e = g.GetComponent<EdgeCollider2D>();
				if (e != null && e.enabled && e.points.Length > 1) edges.Add(e);
			}
			foreach (var g in Active()) {
				var body = g.rigidbody2D;
				if (body == null) continue;
				if (!body.isKinematic) body.velocity.y -= 9.81f * dt;
				Vector3 pos = g.transform.position;
				pos.x += body.velocity.x * dt;
				pos.y += body.velocity.y * dt;
				bool touching = false;
				if (!body.isKinematic)
					foreach (var e in edges) {
						float? surface = Surface(e, pos.x);
						if (surface.HasValue && pos.y <= surface.Value) {
							pos.y = surface.Value;
							touching = true;
							if (body.velocity.y < 0) body.velocity.y = 0;
							body.velocity.x = -body.angularVelocity * Mathf.Deg2Rad * 0.5f;
						}
					}
				g.transform.position = pos;
				bool first = touching && !body.touching;
				body.touching = touching;
				// Only edge colliders stop a body here, and only the moving body gets
				// OnCollisionEnter2D, with an empty Collision2D; in Unity both objects get the
				// message, with contact data.
				if (first) Send(g, "OnCollisionEnter2D", new Collision2D());
			}
		}

		static float? Surface(EdgeCollider2D edge, float x) {
			Vector3 offset = edge.transform.position;
			Vector2[] p = edge.points;
			for (int i = 0; i + 1 < p.Length; i++) {
				float x0 = p[i].x + offset.x, x1 = p[i + 1].x + offset.x;
				if (x >= Math.Min(x0, x1) && x <= Math.Max(x0, x1))
					return p[i].y + (p[i + 1].y - p[i].y) * (x - x0) / (x1 - x0) + offset.y;
			}
			return null;
		}

		// ---- input, as the host's commands give it ----

		static bool Pressable(GameObject g) {
			return g != null && g.collider2D != null && g.collider2D.enabled;
		}

		/// <summary>Of the pressable objects so named, the one nearest the screen point gets the press.</summary>
		public static bool MouseDown(string name, Vector3 screen) {
			GameObject g = null;
			Vector3 point = Camera.main != null ? Camera.main.ScreenToWorldPoint(screen) : screen;
			foreach (var o in Active())
				if (o.name == name && Pressable(o) && (g == null || Vector2.Distance(o.transform.position, point) < Vector2.Distance(g.transform.position, point))) g = o;
			if (g == null) return false;
			Input.mousePosition = screen;
			held = g;
			Send(g, "OnMouseDown");
			return true;
		}

		public static bool Click(string name) {
			var g = GameObject.Find(name);
			if (!Pressable(g) || Camera.main == null) return false;
			MouseDown(name, Camera.main.WorldToScreenPoint(g.transform.position));
			MouseUp();
			return true;
		}

		public static void MouseDrag(Vector3 screen) {
			Input.mousePosition = screen;
			if (held != null && held.activeInHierarchy) Send(held, "OnMouseDrag");
		}

		public static void MouseUp() {
			if (held != null && held.activeInHierarchy) Send(held, "OnMouseUp");
			held = null;
		}

		public static void Key(KeyCode key) { Input.keysDown.Add(key); }
		public static void Axis(float value) { Input.horizontal = value; }
	}
}
