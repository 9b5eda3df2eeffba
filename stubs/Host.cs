// Stand-in for the Unity player loop that runs the game's scripts: the scene's objects, the messages
// Unity sends by name (Awake, OnEnable, Start, Update, OnDisable, triggers, animation events),
// coroutines, Instantiate and Destroy, and a fresh start of the process. Its public members are the
// host's handles of shared/HOST.md, used by example/ and the tests only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn {

	public static class Host {
		public const float FrameTime = 1f / 60f;
		static List<GameObject> roots = new List<GameObject>();
		static List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static List<GameObject> pendingDestroy = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<string, GameObject> tagged = new Dictionary<string, GameObject>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool loading;
		internal static float time;
		internal static int frame;
		internal static bool mouseHeld, mouseDown;
		internal static Vector3 mousePosition;

		// What the services and the device were asked since the last look, and the scripts' errors.
		public static List<string> Calls = new List<string>();
		public static List<Exception> Errors = new List<Exception>();
		// Whether the next rewarded videos are watched to the end.
		public static bool VideosWatched = true;

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float resumeAt;
			public int frame;
		}

		// A new process: every static field of the stand-ins and of the given scripts back to its first
		// value, no scene, PlayerPrefs read back from persistentDataPath.
		public static void FreshRun(params Assembly[] scripts) {
			foreach (Assembly assembly in scripts.Prepend(typeof(Host).Assembly))
				foreach (Type type in assembly.GetTypes()) {
					if (type.IsGenericTypeDefinition || type.Name.Contains('<')) continue;
					foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
					if (type.TypeInitializer != null) Rerun(type.TypeInitializer);
				}
			PlayerPrefs.Load();
		}

		// Runs a static constructor again (reflection's Invoke would not).
		static void Rerun(ConstructorInfo typeInitializer) {
			var method = new DynamicMethod("rerun", null, Type.EmptyTypes, typeInitializer.Module, true);
			ILGenerator il = method.GetILGenerator();
			il.Emit(OpCodes.Call, typeInitializer);
			il.Emit(OpCodes.Ret);
			((Action)method.CreateDelegate(typeof(Action)))();
		}

		// Loading a scene: objects made inside build are the scene's; they get their messages once all are made.
		public static void Load(Action build) {
			loading = true;
			try { build(); } finally { loading = false; }
			foreach (GameObject root in roots.ToArray()) Refresh(root);
		}

		// A prefab: an object kept out of the scene, neither found nor updated.
		public static T Prefab<T>(T go) where T : Object {
			GameObject g = go as GameObject ?? ((Component)(Object)go).gameObject;
			RemoveRoot(g);
			g.asset = true;
			return go;
		}

		public static void Frame(Action beforeUpdate = null) {
			frame++;
			// Every frame lasts exactly 1/60 s times timeScale here, where Unity measures real
			// frame time.
			Time.deltaTime = FrameTime * Time.timeScale;
			time += Time.deltaTime;
			while (pendingStart.Count > 0) {
				MonoBehaviour[] starting = pendingStart.ToArray();
				pendingStart.Clear();
				foreach (MonoBehaviour b in starting)
					if (!b.destroyed && !b.started && b.live) {
						b.started = true;
						Call(b, "Start");
					}
			}
			beforeUpdate?.Invoke();
			var updating = new List<MonoBehaviour>();
			foreach (GameObject root in roots.ToArray()) CollectLive(root.transform, updating);
			foreach (MonoBehaviour b in updating)
				if (!b.destroyed && b.live && b.started) Call(b, "Update");
			foreach (Routine r in routines.ToArray()) {
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.frame < frame && time >= r.resumeAt) Step(r);
			}
			EndOfFrame();
			mouseDown = false;
		}

		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
		}

		public static void Press(Vector3 at) { mouseHeld = mouseDown = true; mousePosition = at; }
		public static void Move(Vector3 to) { mousePosition = to; }
		public static void Release() { mouseHeld = mouseDown = false; }

		// A message by name to every script on the object that has the method, private ones too.
		public static int Send(GameObject go, string method, params object[] args) {
			int count = 0;
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) {
				MethodInfo m = Method(b.GetType(), method);
				if (m == null) continue;
				ParameterInfo[] ps = m.GetParameters();
				object[] values = ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
				Invoke(b, m, values);
				count++;
			}
			return count;
		}

		static object Convert(object value, Type type) {
			if (value == null || type.IsInstanceOfType(value)) return value;
			return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		// The physics contact: OnTriggerEnter2D, then OnTriggerStay2D, to the scripts on go, while both
		// colliders are enabled on active objects and one of them is a trigger.
		public static bool Touch(GameObject go, GameObject other) {
			bool Contact() {
				Collider2D mine = go.GetComponent<Collider2D>(), theirs = other.GetComponent<Collider2D>();
				return mine != null && theirs != null && mine.isActiveAndEnabled && theirs.isActiveAndEnabled && (mine.isTrigger || theirs.isTrigger);
			}
			if (!Contact()) return false;
			// Only the scripts on go get the trigger messages, and no Rigidbody2D is needed. Unity
			// sends trigger messages to both objects, and only when one of them has a Rigidbody2D.
			Send(go, "OnTriggerEnter2D", other.GetComponent<Collider2D>());
			if (Contact()) Send(go, "OnTriggerStay2D", other.GetComponent<Collider2D>());
			return true;
		}

		public static GameObject Find(string name, bool activeOnly = false) {
			return All().FirstOrDefault(g => g.name == name && (!activeOnly || g.activeInHierarchy));
		}
		public static IEnumerable<GameObject> FindAll(string name) { return All().Where(g => g.name == name); }
		public static IEnumerable<GameObject> All() {
			foreach (GameObject root in roots.ToArray())
				foreach (GameObject g in Tree(root.transform)) yield return g;
		}
		static IEnumerable<GameObject> Tree(Transform t) {
			yield return t.gameObject;
			foreach (Transform child in t.children.ToArray())
				foreach (GameObject g in Tree(child)) yield return g;
		}

		public static void Log(string line) {
			Calls.Add(line);
			Console.WriteLine(line);
		}

		/// <summary>
		/// Any tag string is accepted and gives null when no active object has it, unlike Unity,
		/// which throws for a tag not defined in the project.
		/// </summary>
		internal static GameObject FindWithTag(string tag) {
			if (tagged.TryGetValue(tag, out GameObject found) && found != null && found.tag == tag && found.activeInHierarchy) return found;
			found = FindAllWithTag(tag).FirstOrDefault();
			tagged[tag] = found;
			return found;
		}
		internal static List<GameObject> FindAllWithTag(string tag) {
			return All().Where(g => g.tag == tag && g.activeInHierarchy).ToList();
		}

		internal static void AddRoot(GameObject go) {
			if (go.asset || go.isRoot) return;
			go.isRoot = true;
			roots.Add(go);
		}
		internal static void RemoveRoot(GameObject go) {
			if (!go.isRoot) return;
			go.isRoot = false;
			roots.Remove(go);
		}

		static bool InScene(GameObject go) {
			Transform t = go.transform;
			while (t.parentTransform != null) t = t.parentTransform;
			return t.gameObject.isRoot;
		}

		// Brings the scripts under go up to date with their object's state: Awake the first time the
		// object is active, OnEnable and OnDisable as the script goes live or not, Start queued.
		internal static void Refresh(GameObject go) {
			if (loading || go.destroyed || !InScene(go)) return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray()) {
				if (!(c is MonoBehaviour b) || b.destroyed) continue;
				if (active && !b.awoken) {
					b.awoken = true;
					Call(b, "Awake");
				}
				bool live = b.awoken && b.enabled && go.activeInHierarchy;
				if (live == b.live) continue;
				b.live = live;
				if (live && !b.started) pendingStart.Add(b);
				Call(b, live ? "OnEnable" : "OnDisable");
			}
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}

		static void CollectLive(Transform t, List<MonoBehaviour> list) {
			if (!t.gameObject.activeInHierarchy) return;
			foreach (Component c in t.gameObject.components)
				if (c is MonoBehaviour b && b.live && Method(b.GetType(), "Update") != null) list.Add(b);
			foreach (Transform child in t.children) CollectLive(child, list);
		}

		internal static void Call(MonoBehaviour b, string name) {
			MethodInfo m = Method(b.GetType(), name);
			if (m != null && m.GetParameters().Length == 0) Invoke(b, m, null);
		}

		static object Invoke(MonoBehaviour b, MethodInfo m, object[] args) {
			try {
				return m.Invoke(b, args);
			} catch (TargetInvocationException e) {
				Errors.Add(e.InnerException);
				Console.WriteLine(e.InnerException);
				return null;
			}
		}

		static MethodInfo Method(Type type, string name) {
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
			return methods[(type, name)] = found;
		}

		internal static void StartCoroutine(MonoBehaviour owner, string name) {
			MethodInfo m = Method(owner.GetType(), name);
			// An inactive owner makes this do nothing, where Unity logs an error.
			if (m == null || !owner.gameObject.activeInHierarchy) return;
			var r = new Routine { owner = owner, steps = (IEnumerator)Invoke(owner, m, null) };
			if (r.steps == null) return;
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r) {
			bool more;
			try {
				more = r.steps.MoveNext();
			} catch (Exception e) {
				Errors.Add(e);
				Console.WriteLine(e);
				more = false;
			}
			if (!more) {
				routines.Remove(r);
				return;
			}
			r.frame = frame;
			// Any yielded value other than WaitForSeconds resumes on the next frame. Unity resumes
			// a WaitForEndOfFrame within the same frame and waits for a yielded Coroutine to
			// finish.
			r.resumeAt = r.steps.Current is WaitForSeconds w ? time + w.seconds : time;
		}

		internal static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component, Component)>();
			GameObject clone = Clone(source, map, pairs);
			foreach ((Component from, Component to) in pairs) CopyFields(from, to, map);
			clone.name = source.name + "(Clone)";
			clone.transform.localPosition = position;
			clone.transform.localRotation = rotation;
			AddRoot(clone);
			Refresh(clone);
			return (T)map[original];
		}

		static GameObject Clone(GameObject source, Dictionary<object, object> map, List<(Component, Component)> pairs) {
			Type[] types = source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes;
			var go = new GameObject(source.name, false, types) { tag = source.tag, active = source.active };
			map[source] = go;
			foreach (Component c in source.components) {
				Component copy = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType());
				if (!(c is Transform)) copy.Attach(go);
				map[c] = copy;
				pairs.Add((c, copy));
			}
			foreach (Transform child in source.transform.children) {
				Transform t = Clone(child.gameObject, map, pairs).transform;
				t.parentTransform = go.transform;
				go.transform.children.Add(t);
			}
			return go;
		}

		// What Instantiate copies: what Unity serializes (a script's public fields; the engine
		// components' state), references into the copied tree pointing at their copies.
		static void CopyFields(Component from, Component to, Dictionary<object, object> map) {
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Non-public script fields are skipped even when they carry SerializeField,
					// which Unity copies. Fields of types Unity does not serialize, such as a
					// Dictionary, are copied here as shared references.
					if (f.Attributes.HasFlag(FieldAttributes.NotSerialized) || f.IsInitOnly || (!f.IsPublic && t.Assembly != typeof(Host).Assembly)) continue;
					f.SetValue(to, MapValue(f.GetValue(from), map));
				}
		}

		static object MapValue(object value, Dictionary<object, object> map) {
			if (value is Object o) return map.TryGetValue(o, out object copy) ? copy : value;
			if (value is Array array) {
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(MapValue(item, map));
				return copy;
			}
			return value;
		}

		internal static void Destroy(Object obj) {
			// Destroying a component here destroys its whole GameObject, unlike Unity, where it
			// removes only that component.
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null && !pendingDestroy.Contains(go)) pendingDestroy.Add(go);
		}

		static void EndOfFrame() {
			foreach (GameObject go in pendingDestroy.ToArray()) {
				if (go.destroyed) continue;
				Kill(go.transform);
				if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
				else RemoveRoot(go);
			}
			pendingDestroy.Clear();
		}

		static void Kill(Transform t) {
			GameObject go = t.gameObject;
			foreach (Component c in go.components) {
				if (c is MonoBehaviour b && b.live) {
					b.live = false;
					Call(b, "OnDisable");
				}
				c.destroyed = true;
			}
			go.destroyed = true;
			foreach (Transform child in t.children) Kill(child);
		}
	}
}
