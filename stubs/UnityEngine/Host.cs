// Stand-in for the Unity engine: the host's entry points (Host: start with the scene builders,
// make a prefab, step a frame, click, hold or let go the mouse, press a key, read what the last
// frame drew, the PlayerPrefs file) and the frame loop behind them (Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static bool quit;
		internal static List<GUIItem> lastDrawn = new List<GUIItem>();
		internal static Vector2? pendingClick;

		/// <summary>
		/// Starts a new run: everything left of an earlier run is gone, the scenes are the given
		/// builders (the index of each is its place in the list) and PlayerPrefs are kept in
		/// prefsFile (null: memory only). No scene is loaded until Application.LoadLevel.
		/// </summary>
		public static void Start(IList<KeyValuePair<string, Action>> scenes, string prefsFile)
		{
			Engine.Reset(scenes);
			PlayerPrefs.Load(prefsFile);
			quit = false;
			lastDrawn = new List<GUIItem>();
			pendingClick = null;
		}

		/// <summary>Builds a prefab: a template outside every scene that Instantiate copies.</summary>
		public static T Prefab<T>(Func<T> build) where T : Object
		{
			Engine.makingPrefab = true;
			try { return build(); }
			finally { Engine.makingPrefab = false; }
		}

		/// <summary>Runs one frame of game time.</summary>
		public static void Step() { Engine.Frame(); }

		/// <summary>Clicks at a point in GUI coordinates (origin top-left) in the next frame.</summary>
		public static void Click(float x, float y) { pendingClick = new Vector2(x, y); }

		/// <summary>Holds the mouse button down at a screen point (origin bottom-left).</summary>
		public static void Hold(float x, float y)
		{
			Input.mouse = new Vector3(x, y, 0);
			Input.held = true;
		}

		public static void Release() { Input.held = false; }

		/// <summary>Presses a key for the next frame.</summary>
		public static void Key(KeyCode key) { Input.down = key; }

		/// <summary>What the last frame's OnGUI passes drew, in order.</summary>
		public static IList<GUIItem> Drawn { get { return lastDrawn; } }

		/// <summary>True once the game has called Application.Quit.</summary>
		public static bool HasQuit { get { return quit; } }
	}

	internal static class Engine
	{
		static readonly List<GameObject> live = new List<GameObject>();
		static readonly List<string> sceneNames = new List<string>();
		static readonly List<Action> builders = new List<Action>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string, bool), Func<object, object, object>> methods = new Dictionary<(Type, string, bool), Func<object, object, object>>();
		static bool building;
		static int frame;
		internal static bool makingPrefab;
		static readonly object NotFound = new object();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator it;
			public string name;
			public float until;
			public int lastFrame;
			public bool done;
		}

		class Invocation
		{
			public MonoBehaviour owner;
			public string name;
			public float due, rate;
			public bool done;
		}

		internal static void Reset(IList<KeyValuePair<string, Action>> scenes)
		{
			foreach (GameObject go in live) Kill(go);
			live.Clear();
			pendingAwake.Clear();
			doomed.Clear();
			routines.Clear();
			invokes.Clear();
			touching.Clear();
			sceneNames.Clear();
			builders.Clear();
			foreach (KeyValuePair<string, Action> s in scenes)
			{
				sceneNames.Add(s.Key);
				builders.Add(s.Value);
			}
			building = makingPrefab = false;
			frame = 0;
			Time.scaled = Time.real = Time.delta = 0;
			Time.timeScale = 1;
			Input.held = false;
			Input.down = KeyCode.None;
			Input.mouse = Vector3.zero;
			GUI.enabled = true;
			GUI.drawn = new List<GUIItem>();
			Application.level = -1;
			Application.pending = null;
			AudioListener.pause = false;
			// Reseeding with the fixed seed 1 makes every run draw the same numbers, unlike Unity,
			// whose Random starts from a different seed on each run.
			Random.source = new System.Random(1);
		}

		internal static string SceneName(int index) { return sceneNames[index]; }

		internal static IEnumerable<GameObject> Live()
		{
			for (int i = 0; i < live.Count; i++)
			{
				if (!live[i].destroyed) yield return live[i];
			}
		}

		internal static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject go in Live())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					Collider col = c as Collider;
					if (col != null && !col.destroyed) yield return col;
				}
			}
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in Live())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null) all.Add(mb);
				}
			}
			return all;
		}

		// ---------------------------------------------------------------- objects

		internal static void Created(GameObject go)
		{
			if (makingPrefab) go.isPrefab = true;
			else live.Add(go);
		}

		internal static void Attach(GameObject go, Component c)
		{
			c.owner = go;
			go.components.Add(c);
			// As the serializer leaves them, a script's array fields are never null.
			if (IsEngineType(c.GetType())) return;
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (f.FieldType.IsArray && Serialized(f) && f.GetValue(c) == null)
				{
					f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				}
			}
		}

		static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

		static bool Serialized(FieldInfo f)
		{
			return !f.IsInitOnly && !f.IsLiteral && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
				&& !f.IsDefined(typeof(NonSerializedAttribute), false);
		}

		static void Subtree(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.transform.children) Subtree(child.gameObject, into);
		}

		/// <summary>Awake (then OnEnable) for every script of the subtree that is now active.</summary>
		internal static void Activate(GameObject go)
		{
			if (go.isPrefab) return;
			List<GameObject> all = new List<GameObject>();
			Subtree(go, all);
			foreach (GameObject g in all)
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.awoken || mb.destroyed) continue;
					if (building) { if (!pendingAwake.Contains(mb)) pendingAwake.Add(mb); }
					else Awake(mb);
				}
			}
		}

		static void Awake(MonoBehaviour mb)
		{
			mb.awoken = true;
			Call(mb, "Awake", null, false, true);
			if (mb.isEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null, false, true);
		}

		internal static void Enabled(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb != null && mb.awoken && !mb.gameObject.isPrefab && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null, false, true);
		}

		internal static void SetActive(GameObject go, bool state, bool recursive)
		{
			List<GameObject> all = new List<GameObject>();
			Subtree(go, all);
			HashSet<GameObject> wasActive = new HashSet<GameObject>();
			foreach (GameObject g in all) if (g.activeInHierarchy) wasActive.Add(g);
			// Deactivating sends no OnDisable to the scripts that leave the active hierarchy,
			// unlike Unity, which calls OnDisable on each enabled one.
			go.activeSelf = state;
			if (recursive) foreach (GameObject g in all) g.activeSelf = state;
			if (go.isPrefab) return;
			foreach (GameObject g in all)
			{
				if (!g.activeInHierarchy || wasActive.Contains(g)) continue;
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed) continue;
					if (!mb.awoken) Activate(g);
					else if (mb.isEnabled) Call(mb, "OnEnable", null, false, true);
				}
			}
			// Deactivating an object stops its coroutines.
			foreach (Routine r in routines)
			{
				if (!r.owner.gameObject.activeInHierarchy) r.done = true;
			}
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool prefab = makingPrefab;
			makingPrefab = false;
			GameObject copy = CloneTree(src, map);
			makingPrefab = prefab;
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				Component c = pair.Key as Component;
				if (c != null && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			}
			copy.name = src.name + "(Clone)";
			copy.transform.position = position ?? src.transform.position;
			copy.transform.rotation = rotation ?? src.transform.rotation;
			Activate(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelf = src.activeSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPos = src.transform.localPos;
			go.transform.localRot = src.transform.localRot;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.owner = go;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.AttachLocal(go.transform);
			}
			return go;
		}

		/// <summary>
		/// A script's public and [SerializeField] fields, and every field of an engine part, are
		/// copied; references into the copied hierarchy point at the copy.
		/// </summary>
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!engine && !Serialized(f)) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
			Behaviour b = src as Behaviour;
			if (b != null) ((Behaviour)dst).isEnabled = b.isEnabled;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if (o != null && map.TryGetValue(o, out mapped)) return mapped;
			Array a = value as Array;
			if (a == null) return value;
			Array copy = (Array)a.Clone();
			if (typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
			}
			return copy;
		}

		internal static void MarkDestroy(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !doomed.Contains(obj)) doomed.Add(obj);
		}

		/// <summary>
		/// Destroying here sends neither OnDisable nor OnDestroy to the scripts involved, unlike
		/// Unity, which calls OnDestroy on each destroyed script that was awake.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null)
			{
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				Kill(go);
				live.RemoveAll(g => g.destroyed);
			}
			else if (c != null)
			{
				// Destroying a Transform takes its whole GameObject with it, unlike Unity, which
				// refuses and logs an error saying to destroy the GameObject instead.
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				c.destroyed = true;
				c.owner.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void Kill(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) Kill(child.gameObject);
		}

		// ---------------------------------------------------------------- messages

		/// <summary>
		/// Calls a script's own method by name (private or not, never an inherited static one). A
		/// method returning IEnumerator runs as a coroutine. Returns NotFound when there is none.
		/// </summary>
		internal static object Call(MonoBehaviour mb, string name, object arg, bool hasArg, bool startRoutine)
		{
			Func<object, object, object> f = Method(mb.GetType(), name, hasArg);
			if (f == null) return NotFound;
			object result = null;
			try { result = f(mb, arg); }
			catch (Exception e) { Console.Error.WriteLine("[exception] " + mb.GetType().Name + "." + name + ": " + e); }
			IEnumerator routine = result as IEnumerator;
			if (routine != null && startRoutine)
			{
				StartRoutine(mb, routine, name);
				return null;
			}
			return result;
		}

		static Func<object, object, object> Method(Type type, string name, bool hasArg)
		{
			Func<object, object, object> f;
			if (methods.TryGetValue((type, name, hasArg), out f)) return f;
			MethodInfo found = null;
			for (Type t = type; found == null && t != null && !IsEngineType(t); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethod) continue;
					int n = m.GetParameters().Length;
					if (n == (hasArg ? 1 : 0)) { found = m; break; }
					if (n == 0 && found == null) found = m;
				}
			}
			if (found != null)
			{
				ParameterExpression target = Expression.Parameter(typeof(object));
				ParameterExpression arg = Expression.Parameter(typeof(object));
				Expression[] args = found.GetParameters().Length == 1
					? new Expression[] { Expression.Convert(arg, found.GetParameters()[0].ParameterType) }
					: new Expression[0];
				Expression call = Expression.Call(Expression.Convert(target, type), found, args);
				Expression body = found.ReturnType == typeof(void)
					? (Expression)Expression.Block(call, Expression.Constant(null))
					: Expression.Convert(call, typeof(object));
				f = Expression.Lambda<Func<object, object, object>>(body, target, arg).Compile();
			}
			methods[(type, name, hasArg)] = f;
			return f;
		}

		/// <summary>Every script of the object gets it, disabled ones too.</summary>
		internal static void SendMessage(GameObject go, string name, object value, bool hasArg)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				if (Call(mb, name, value, hasArg, true) != NotFound) received = true;
			}
			if (!received) Console.Error.WriteLine("SendMessage " + name + " has no receiver! (" + go.name + ")");
		}

		internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator it, string name)
		{
			Routine r = new Routine { owner = mb, it = it, name = name };
			routines.Add(r);
			Advance(r);
			return new Coroutine();
		}

		static void Advance(Routine r)
		{
			r.lastFrame = frame;
			bool more;
			try { more = r.it.MoveNext(); }
			catch (Exception e)
			{
				Console.Error.WriteLine("[exception] " + r.owner.GetType().Name + " coroutine: " + e);
				more = false;
			}
			if (!more) { r.done = true; return; }
			WaitForSeconds wait = r.it.Current as WaitForSeconds;
			// Only WaitForSeconds delays a coroutine; any other yielded value, the Coroutine
			// returned by StartCoroutine included, resumes it in the next frame, unlike Unity,
			// where yielding a started Coroutine waits until that coroutine has finished.
			r.until = wait == null ? 0 : Time.time + wait.seconds;
		}

		internal static void StopRoutines(MonoBehaviour mb, string name)
		{
			foreach (Routine r in routines)
			{
				if (r.owner == mb && (name == null || r.name == name)) r.done = true;
			}
		}

		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
		{
			invokes.Add(new Invocation { owner = mb, name = name, due = Time.time + time, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			foreach (Invocation i in invokes)
			{
				if (i.owner == mb && (name == null || i.name == name)) i.done = true;
			}
		}

		internal static bool IsInvoking(MonoBehaviour mb, string name)
		{
			return invokes.Exists(i => i.owner == mb && i.name == name && !i.done);
		}

		// ---------------------------------------------------------------- the frame

		internal static void Frame()
		{
			frame++;
			Time.real += Time.frameTime;
			Time.delta = Time.frameTime * Time.timeScale;
			Time.scaled += Time.delta;
			Starts();
			// FixedUpdate runs exactly once per frame, unlike Unity, which runs it zero or more
			// times per frame to keep a fixed timestep.
			Phase("FixedUpdate");
			Starts();
			Phase("Update");
			Routines();
			Invokes();
			Phase("LateUpdate");
			Triggers();
			Gui();
			foreach (Object o in doomed.ToArray()) DestroyNow(o);
			doomed.Clear();
			Loads();
			Input.down = KeyCode.None;
		}

		static void Starts()
		{
			foreach (MonoBehaviour mb in Scripts())
			{
				if (mb.started || !mb.awoken || !mb.isEnabled || mb.destroyed) continue;
				mb.started = true;
				Call(mb, "Start", null, false, true);
			}
		}

		static void Phase(string name)
		{
			foreach (MonoBehaviour mb in Scripts())
			{
				if (!mb.isEnabled || !mb.started || mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
				Call(mb, name, null, false, true);
			}
		}

		static void Routines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (r.done || r.lastFrame == frame) continue;
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { r.done = true; continue; }
				if (Time.time < r.until) continue;
				Advance(r);
			}
			routines.RemoveAll(r => r.done);
		}

		static void Invokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.done) continue;
				if (i.owner.destroyed) { i.done = true; continue; }
				if (Time.time < i.due || !i.owner.gameObject.activeInHierarchy) continue;
				if (i.rate < 0) i.done = true;
				else i.due += i.rate;
				Call(i.owner, i.name, null, false, true);
			}
			invokes.RemoveAll(i => i.done);
		}

		/// <summary>Overlapping colliders: OnTriggerEnter in the first frame, then OnTriggerStay.</summary>
		static void Triggers()
		{
			List<Collider> all = new List<Collider>(Colliders());
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (Collider.Overlap(a, b)) now.Add((a, b));
				}
			}
			foreach ((Collider a, Collider b) in now)
			{
				string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
				Tell(a, message, b);
				Tell(b, message, a);
			}
			// Pairs that stop overlapping just drop out of touching, so OnTriggerExit is never
			// sent, unlike Unity; trigger messages also come after LateUpdate here, while Unity
			// sends them from its physics step before Update.
			touching = now;
		}

		static void Tell(Collider to, string message, Collider other)
		{
			if (to.destroyed || other.destroyed) return;
			foreach (Component c in to.gameObject.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed) Call(mb, message, other, true, true);
			}
		}

		static void Gui()
		{
			GUI.drawn = new List<GUIItem>();
			GUI.click = Host.pendingClick;
			Host.pendingClick = null;
			foreach (MonoBehaviour mb in Scripts())
			{
				if (!mb.isEnabled || !mb.started || mb.destroyed) continue;
				GUI.enabled = true;
				// OnGUI is called once per frame, unlike Unity, which calls it for the layout and
				// repaint passes and again for each input event.
				Call(mb, "OnGUI", null, false, true);
			}
			GUI.click = null;
			Host.lastDrawn = GUI.drawn;
		}

		static void Loads()
		{
			if (Application.pending == null) return;
			if (Application.pendingFrames-- > 0) return;
			string name = Application.pending;
			Application.pending = null;
			foreach (GameObject go in new List<GameObject>(Live()))
			{
				if (go.transform.parent == null && !go.keep) DestroyNow(go);
			}
			int index = sceneNames.IndexOf(name);
			building = true;
			try { builders[index](); }
			finally { building = false; }
			Application.level = index;
			MonoBehaviour[] waiting = pendingAwake.ToArray();
			pendingAwake.Clear();
			foreach (MonoBehaviour mb in waiting)
			{
				if (!mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy) Awake(mb);
			}
		}
	}
}
