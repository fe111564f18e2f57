// Stand-in for the Unity 4.6 engine's player loop, not the engine itself: scenes, lifecycle messages,
// coroutines, invokes and destruction. The host program registers its scenes here and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal static readonly object NoArg = new object();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<Object> toDestroy = new List<Object>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingScene;
		internal static int hold;
		static int frame;

		/// <summary>Where the engine prints its logs, scene loads, opened addresses and sounds.</summary>
		public static Action<string> Output = Console.WriteLine;
		/// <summary>Set by Application.Quit.</summary>
		public static bool quit;

		internal class Invocation {
			internal MonoBehaviour owner;
			internal string method;
			internal float at;
		}

		public static void Print(string line) { Output(line); }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Makes a hierarchy an asset: out of every scene, no messages, never found, each Instantiate gives a scene copy.</summary>
		public static void MakePrefab(GameObject go) {
			go.inScene = false;
			go.keepOnLoad = true;
			foreach (Transform child in go.transform) MakePrefab(child.gameObject);
		}

		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(go => go.inScene && !go.destroyed); }

		/// <summary>Builds a registered scene with no message running, then sends Awake and OnEnable to its active objects.</summary>
		public static void LoadScene(string name) {
			if (!scenes.ContainsKey(name)) {
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.Where(o => !o.keepOnLoad && o.transform.parent == null).ToList()) DestroyNow(go);
			Build(scenes[name]);
			Application.loadedLevelName = name;
			Print("Scene loaded: " + name);
			foreach (GameObject go in objects.ToList()) {
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) RefreshOne(b);
			}
		}

		/// <summary>As when the program starts again: no scene object, coroutine or invoke is left; assets stay.</summary>
		public static void Reset() {
			foreach (GameObject go in SceneObjects().Where(o => o.transform.parent == null).ToList()) DestroyNow(go);
			coroutines.Clear();
			invokes.Clear();
			toDestroy.Clear();
			pendingScene = null;
			quit = false;
			Time.timeScale = 1;
			AudioListener.pause = false;
		}

		/// <summary>Runs build with no message sent, as while a scene or an asset is built.</summary>
		public static void Build(Action build) {
			hold++;
			try {
				build();
			} finally {
				hold--;
			}
		}

		/// <summary>
		/// Runs one frame of dt seconds: Start, then the host's input (as the UI's events run in Unity), Update,
		/// invokes, coroutines, LateUpdate, destruction, level load.
		/// </summary>
		public static void Frame(float dt, Action input = null) {
			// No FixedUpdate is ever sent in this stub, unlike Unity, which calls FixedUpdate on
			// its fixed time step, so code that relies on it does not run here.
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> all = SceneObjects().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in all) {
				if (b.live && !b.started && !b.destroyed) {
					b.started = true;
					Message(b, "Start");
				}
			}
			if (input != null) input();
			foreach (MonoBehaviour b in all) {
				if (b.live && b.started && !b.destroyed) Message(b, "Update");
			}
			foreach (Invocation i in invokes.Where(i => Time.time >= i.at - 0.0001f).ToList()) {
				invokes.Remove(i);
				if (i.owner) Call(i.owner, FindMethod(i.owner.GetType(), i.method, NoArg), NoArg);
			}
			foreach (Coroutine c in coroutines.ToList()) {
				if (c.done || !c.owner || !c.owner.gameObject.activeInHierarchy) {
					c.done = true;
				} else if (c.stepFrame < frame && Time.time >= c.resumeAt - 0.0001f) {
					Step(c);
				}
			}
			coroutines.RemoveAll(c => c.done);
			foreach (MonoBehaviour b in all) {
				if (b.live && b.started && !b.destroyed) Message(b, "LateUpdate");
			}
			Input.EndFrame();
			foreach (Object o in toDestroy.ToList()) DestroyNow(o);
			toDestroy.Clear();
			if (pendingScene != null) {
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
		}

		internal static void RequestScene(string name) { pendingScene = name; }

		// Awake on first activation, OnEnable/OnDisable when the object or the behaviour turns on or off.
		internal static void Refresh(GameObject go) {
			if (hold > 0 || !go.inScene || go.destroyed) return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) RefreshOne(b);
			foreach (Transform child in go.transform) Refresh(child.gameObject);
		}

		internal static void RefreshOne(MonoBehaviour b) {
			GameObject go = b.gameObject;
			if (hold > 0 || !go.inScene || go.destroyed || b.destroyed) return;
			if (go.activeInHierarchy && !b.awoken) {
				b.awoken = true;
				Message(b, "Awake");
			}
			bool on = go.activeInHierarchy && b.enabled && !b.destroyed && !go.destroyed;
			if (on && !b.live) {
				b.live = true;
				Message(b, "OnEnable");
			} else if (!on && b.live) {
				b.live = false;
				Message(b, "OnDisable");
			}
		}

		internal static void Destroy(Object obj) {
			if ((object)obj != null) toDestroy.Add(obj);
		}

		/// <summary>
		/// Destroying here sends OnDisable but never OnDestroy, unlike Unity, which sends OnDestroy
		/// to the scripts of a destroyed component or object.
		/// </summary>
		static void DestroyNow(Object obj) {
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null) {
				Component c = (Component)obj;
				c.destroyed = true;
				if (c is MonoBehaviour && ((MonoBehaviour)c).live) Message((MonoBehaviour)c, "OnDisable");
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform) DestroyNow(child.gameObject);
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => b.live).ToList()) {
				b.live = false;
				Message(b, "OnDisable");
			}
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			objects.Remove(go);
		}

		// As Unity's serialization does: public strings, arrays and lists start as "" or empty, never null.
		internal static void InitSerialized(Component c) {
			foreach (FieldInfo f in SerializedFields(c.GetType())) {
				if (f.GetValue(c) != null) continue;
				if (f.FieldType == typeof(string)) f.SetValue(c, "");
				else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
			}
		}

		static IEnumerable<FieldInfo> SerializedFields(Type t) {
			for (; t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly) yield return f;
				}
			}
		}

		internal static void CopyFields(Object from, Object to, Dictionary<Object, Object> map) {
			foreach (FieldInfo f in SerializedFields(from.GetType())) f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map) {
			Object o = value as Object;
			if ((object)o != null) return map.ContainsKey(o) ? map[o] : o;
			Array a = value as Array;
			if (a != null) {
				Array copy = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			if (value is IList && value.GetType().IsGenericType) {
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) list.Add(Remap(item, map));
				return list;
			}
			return value;
		}

		internal static bool Deliver(GameObject go, string name, object arg) {
			if (!go.inScene || go.destroyed || !go.activeInHierarchy) return false;
			bool received = false;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) {
				MethodInfo m = FindMethod(b.GetType(), name, arg);
				if (m != null && !b.destroyed) {
					received = true;
					Call(b, m, arg);
				}
			}
			return received;
		}

		static void Message(MonoBehaviour b, string name) {
			MethodInfo m = FindMethod(b.GetType(), name, NoArg);
			if (m != null) Call(b, m, NoArg);
		}

		// A method with the name that takes the argument, else one with no parameters; private and inherited ones too.
		internal static MethodInfo FindMethod(Type type, string name, object arg) {
			string key = type.FullName + "." + name + "/" + (arg == NoArg ? "-" : arg == null ? "null" : arg.GetType().FullName);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				MethodInfo[] named = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name).ToArray();
				found = arg == NoArg ? null : named.FirstOrDefault(m => m.GetParameters().Length == 1 && Accepts(m.GetParameters()[0].ParameterType, arg));
				found = found ?? named.FirstOrDefault(m => m.GetParameters().Length == 0);
			}
			return methods[key] = found;
		}

		static bool Accepts(Type t, object arg) { return arg == null ? !t.IsValueType : t.IsInstanceOfType(arg); }

		internal static object[] Args(object arg) { return arg == NoArg ? new object[0] : new[] { arg }; }

		// Exceptions are logged and the frame goes on, as in Unity; a method returning IEnumerator runs as a coroutine.
		internal static void Call(MonoBehaviour b, MethodInfo m, object arg) {
			try {
				object result = m.Invoke(b, m.GetParameters().Length == 0 ? new object[0] : Args(arg));
				if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result);
			} catch (TargetInvocationException e) {
				LogException(e.InnerException);
			}
		}

		static void LogException(Exception e) {
			string where = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			Debug.LogError(e.GetType().Name + ": " + e.Message + " " + where);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			var c = new Coroutine { owner = owner, routine = routine };
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				c.done = true;
				return c;
			}
			Step(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		static void Step(Coroutine c) {
			c.stepFrame = frame;
			try {
				if (!c.routine.MoveNext()) {
					c.done = true;
					return;
				}
			} catch (Exception e) {
				c.done = true;
				LogException(e);
				return;
			}
			// Only WaitForSeconds delays a coroutine in this stub: any other yielded value,
			// including the Coroutine that a nested StartCoroutine returns, resumes on the next
			// frame, whereas Unity waits for a nested coroutine to finish before resuming.
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
		}
	}
}
