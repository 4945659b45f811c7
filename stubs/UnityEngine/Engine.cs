// Stand-in for the engine's player loop, for this build: not an engine API. The one class the example
// host and the tests use to play the engine's part: register scenes, run frames, feed input, read
// what would be shown. Plain working code written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Where every line a player would see goes (Debug.Log, alerts, ads, scene loads).</summary>
		public static Action<string> Output = Console.WriteLine;
		/// <summary>Raised by Reset, so library stand-ins can clear their own static state.</summary>
		public static event Action OnReset;

		public const float FixedStep = 0.02f;
		public static int ScreenWidth = 960;
		public static int ScreenHeight = 640;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly List<KeyValuePair<int, AsyncOperation>> loads = new List<KeyValuePair<int, AsyncOperation>>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static int suspended;
		static List<GameObject> fresh;
		static float fixedTime;
		static int frame;

		public static void Say(string line)
		{
			if (Output != null) { Output(line); }
		}

		/// <summary>Scenes get their build index in the order they are added.</summary>
		public static void AddScene(string name, Action build)
		{
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		public static IEnumerable<string> LoadedScenes { get { return loaded; } }
		static readonly List<string> loaded = new List<string>();

		/// <summary>An object kept out of the scene, to be copied in by Instantiate.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			SetInScene(go, false);
			return go;
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) { if (go.transform.parent == null) { DestroyNow(go); } }
			objects.Clear();
			scenes.Clear();
			invokes.Clear();
			routines.Clear();
			doomed.Clear();
			loads.Clear();
			loaded.Clear();
			suspended = 0;
			fresh = null;
			fixedTime = 0;
			frame = 0;
			Time.time = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			Physics.Clear();
			Input.Clear();
			Input.acceleration = Vector3.zero;
			PlayerPrefs.DeleteAll();
			Random.seed = 1;
			Application.loadedLevel = 0;
			Application.loadedLevelName = string.Empty;
			if (OnReset != null) { OnReset(); }
		}

		/// <summary>One frame: starts, fixed steps with physics, Update, invokes, coroutines,
		/// LateUpdate, then destroys and scene loads asked for during the frame.</summary>
		public static void Step(float dt = 1f / 60f)
		{
			frame++;
			float scaled = dt * Time.timeScale;
			Time.time += scaled;
			RunStarts();
			fixedTime += scaled;
			// Frame time is scaled here but never capped. Unity caps deltaTime at
			// Time.maximumDeltaTime, a third of a second by default. Here, Step(1f) at timeScale 1
			// adds 1 to fixedTime, and the loop then runs 50 FixedUpdate and physics steps of 0.02
			// before Update. The 1e-5 slack lets the last step run despite float rounding.
			while (fixedTime >= FixedStep - 1e-5f)
			{
				fixedTime -= FixedStep;
				Time.deltaTime = FixedStep;
				Broadcast("FixedUpdate");
				Physics.Step(FixedStep);
			}
			Time.deltaTime = scaled;
			RunStarts();
			Broadcast("Update");
			RunInvokes();
			RunRoutines();
			Broadcast("LateUpdate");
			RunDestroys();
			RunLoads();
			Input.Clear();
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds * 60f); i++) { Step(); }
		}

		// Input the host feeds; touches, keys and mouse buttons last one frame.
		public static void Touch(Touch touch) { Input.touchList.Add(touch); }
		public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }
		public static void Tilt(float x) { Input.acceleration = new Vector3(x, Input.acceleration.y, Input.acceleration.z); }
		public static void Mouse(Vector3 screenPosition) { Input.mousePosition = screenPosition; }

		internal static IEnumerable<GameObject> SceneObjects()
		{
			return objects.Where(g => g.inScene && !g.destroyed).ToList();
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			if (fresh != null) { fresh.Add(go); }
		}

		internal static void SetInScene(GameObject go, bool inScene)
		{
			go.inScene = inScene;
			foreach (Transform child in go.transform) { SetInScene(child.gameObject, inScene); }
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform)
			{
				foreach (GameObject g in Tree(child.gameObject)) { yield return g; }
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours(GameObject go)
		{
			return go.components.OfType<MonoBehaviour>().Where(b => !b.destroyed).ToList();
		}

		static void Wake(GameObject go)
		{
			foreach (MonoBehaviour b in Behaviours(go)) { Wake(b); }
		}

		static void Wake(MonoBehaviour b)
		{
			if (!b.gameObject.activeInHierarchy) { return; }
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake", null, false);
			}
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) { Call(b, "OnEnable", null, false); }
		}

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && fresh == null && suspended == 0) { Wake(b); }
		}

		internal static List<GameObject> ActiveTree(GameObject go)
		{
			return Tree(go).Where(g => g.activeInHierarchy).ToList();
		}

		internal static void ActiveChanged(GameObject go, List<GameObject> before)
		{
			if (fresh != null || suspended > 0) { return; }
			List<GameObject> after = ActiveTree(go);
			foreach (GameObject g in before.Except(after))
			{
				foreach (MonoBehaviour b in Behaviours(g)) { if (b.awoken && b.enabled) { Call(b, "OnDisable", null, false); } }
				routines.RemoveAll(r => r.owner.gameObject == g);
			}
			foreach (GameObject g in after.Except(before)) { Wake(g); }
		}

		internal static void EnabledChanged(Behaviour c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || fresh != null || !b.gameObject.activeInHierarchy) { return; }
			if (!b.awoken) { Wake(b); }
			else { Call(b, b.enabled ? "OnEnable" : "OnDisable", null, false); }
		}

		static void RunStarts()
		{
			foreach (GameObject go in SceneObjects())
			{
				if (!go.activeInHierarchy) { continue; }
				foreach (MonoBehaviour b in Behaviours(go))
				{
					if (b.awoken && !b.started && b.enabled && go.activeInHierarchy)
					{
						b.started = true;
						Call(b, "Start", null, false);
					}
				}
			}
		}

		static void Broadcast(string message)
		{
			foreach (GameObject go in SceneObjects())
			{
				foreach (MonoBehaviour b in Behaviours(go))
				{
					if (b.started && b.enabled && !b.destroyed && go.activeInHierarchy) { Call(b, message, null, false); }
				}
			}
		}

		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
				{
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())));
				}
				methods[key] = found = list.ToArray();
			}
			return found;
		}

		/// <summary>Calls a message by name, any access level, with no argument or the one given; an
		/// exception is logged and the frame goes on, as in the engine.</summary>
		internal static bool Call(Component c, string name, object arg, bool withArg)
		{
			MethodInfo[] found = Methods(c.GetType(), name);
			if (found.Length == 0) { return false; }
			MethodInfo m = null;
			if (withArg && arg != null)
			{
				m = found.FirstOrDefault(x => x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(arg));
			}
			m = m ?? found.FirstOrDefault(x => x.GetParameters().Length == 0) ?? found[0];
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				Type p = m.GetParameters()[0].ParameterType;
				args = new object[] { arg != null && !p.IsInstanceOfType(arg) ? Convert.ChangeType(arg, p) : arg ?? (p.IsValueType ? Activator.CreateInstance(p) : null) };
			}
			try
			{
				IEnumerator routine = m.Invoke(c, args) as IEnumerator;
				// Any message whose method returns an IEnumerator is started as a coroutine here,
				// Awake and Update included. Unity runs only Start and certain event messages as
				// coroutines, and reports an error for an Update or Awake that is one.
				if (routine != null && c is MonoBehaviour) { StartCoroutine((MonoBehaviour)c, routine); }
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
			public float repeat;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == owner && i.method == method);
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.OrderBy(x => x.due).ToList())
			{
				if (!invokes.Contains(i) || i.due > Time.time) { continue; }
				if (!i.owner)
				{
					invokes.Remove(i);
					continue;
				}
				if (i.repeat > 0) { i.due += i.repeat; }
				else { invokes.Remove(i); }
				if (!Call(i.owner, i.method, null, false))
				{
					Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
				}
			}
		}

		class Routine
		{
			public MonoBehaviour owner;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object wait;
			public float until;
			public int frame;
			public Coroutine handle = new Coroutine();
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Routine r = new Routine { owner = owner, frame = frame };
			r.stack.Push(routine);
			routines.Add(r);
			Advance(r);
			return r.handle;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Routine r in routines.Where(x => x.owner == owner).ToList())
			{
				routines.Remove(r);
				r.handle.done = true;
			}
		}

		static void Advance(Routine r)
		{
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					moved = false;
					r.stack.Clear();
				}
				if (!moved)
				{
					if (r.stack.Count > 0) { r.stack.Pop(); }
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator)
				{
					r.stack.Push((IEnumerator)current);
					continue;
				}
				r.wait = current;
				r.frame = frame;
				WaitForSeconds seconds = current as WaitForSeconds;
				if (seconds != null) { r.until = Time.time + seconds.seconds; }
				return;
			}
			routines.Remove(r);
			r.handle.done = true;
		}

		static void RunRoutines()
		{
			foreach (Routine r in routines.ToList())
			{
				if (!routines.Contains(r) || r.frame == frame) { continue; }
				if (!r.owner || !r.owner.gameObject.activeInHierarchy)
				{
					routines.Remove(r);
					r.handle.done = true;
					continue;
				}
				// Only WaitForSeconds, Coroutine and WWW keep a routine waiting. Any other yielded
				// value, including the AsyncOperation from LoadLevelAdditiveAsync, resumes the
				// routine on the next frame. Unity instead holds a routine that yields an
				// AsyncOperation until the load is done.
				if (r.wait is WaitForSeconds && Time.time < r.until) { continue; }
				if (r.wait is Coroutine && !((Coroutine)r.wait).done) { continue; }
				if (r.wait is WWW && !((WWW)r.wait).isDone) { continue; }
				Advance(r);
			}
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> d in doomed.ToList())
			{
				if (d.Value > Time.time) { continue; }
				doomed.Remove(d);
				GameObject go = d.Key as GameObject;
				if (go != null) { DestroyNow(go); }
				else if (d.Key is Component && d.Key) { DestroyComponent((Component)d.Key); }
			}
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.awoken)
			{
				if (b.enabled && b.gameObject.activeInHierarchy) { Call(b, "OnDisable", null, false); }
				Call(b, "OnDestroy", null, false);
			}
			c.destroyed = true;
			c.gameObject.components.Remove(c);
			invokes.RemoveAll(i => i.owner == c);
			routines.RemoveAll(r => r.owner == c);
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) { return; }
			foreach (GameObject g in Tree(go).Reverse().ToList())
			{
				foreach (Component c in g.components.ToList()) { if (!(c is Transform)) { DestroyComponent(c); } }
				g.destroyed = true;
				g.transform.destroyed = true;
				objects.Remove(g);
			}
			if (go.transform.parent != null) { go.transform.parent.children.Remove(go.transform); }
		}

		internal static AsyncOperation RequestLoad(int index, bool additive)
		{
			AsyncOperation op = new AsyncOperation { additive = additive };
			if (index < 0 || index >= scenes.Count)
			{
				Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
				op.isDone = true;
				return op;
			}
			loads.Add(new KeyValuePair<int, AsyncOperation>(index, op));
			return op;
		}

		internal static int SceneIndex(string name)
		{
			return scenes.FindIndex(s => s.Key == name);
		}

		static void RunLoads()
		{
			while (loads.Count > 0)
			{
				KeyValuePair<int, AsyncOperation> load = loads[0];
				loads.RemoveAt(0);
				string name = scenes[load.Key].Key;
				if (!load.Value.additive)
				{
					foreach (GameObject go in SceneObjects()) { if (go.transform.parent == null && !go.keep) { DestroyNow(go); } }
					doomed.Clear();
					loaded.Clear();
					Application.loadedLevel = load.Key;
					Application.loadedLevelName = name;
				}
				loaded.Add(name);
				Say("[scene] " + name + " loaded" + (load.Value.additive ? " (additive)" : string.Empty));
				List<GameObject> built = fresh = new List<GameObject>();
				try { scenes[load.Key].Value(); }
				finally { fresh = null; }
				foreach (GameObject go in built) { if (go.inScene && !go.destroyed) { Wake(go); } }
				load.Value.isDone = true;
				RunStarts();
			}
		}

		/// <summary>Instantiate: a deep copy of the object with its children and components; references
		/// that pointed inside the original point inside the copy.</summary>
		internal static Object Clone(Object original, Action<Transform> place)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			suspended++;
			GameObject copy;
			try
			{
				copy = CloneTree(source, null, map);
				foreach (Object o in map.Values.ToList())
				{
					if (o is Component && !(o is Transform)) { Remap(o, map); }
				}
			}
			finally { suspended--; }
			if (place != null) { place(copy.transform); }
			if (fresh == null && suspended == 0)
			{
				foreach (GameObject g in Tree(copy).ToList()) { if (g.activeInHierarchy) { Wake(g); } }
			}
			return map[original];
		}

		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name + (parent == null ? "(Clone)" : string.Empty));
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.active = source.active;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			copy.transform.localScale = source.transform.localScale;
			if (parent != null) { copy.transform.parent = parent; copy.transform.localPosition = source.transform.localPosition; }
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) { continue; }
				// MemberwiseClone copies every field, private and unserialized ones too, and
				// leaves other class instances shared with the original. Remap later repoints only
				// engine objects, arrays and generic lists. Unity's Instantiate copies only
				// serialized fields, deep-copying serializable class fields, and leaves the other
				// fields at their initial values.
				Component cc = (Component)memberwiseClone.Invoke(c, null);
				cc.owner = copy;
				MonoBehaviour b = cc as MonoBehaviour;
				if (b != null) { b.awoken = b.started = false; }
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform) { CloneTree(child.gameObject, copy.transform, map); }
			return copy;
		}

		static void Remap(Object o, Dictionary<Object, Object> map)
		{
			for (Type t = o.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(o);
					if (v is Object)
					{
						Object mapped;
						if (map.TryGetValue((Object)v, out mapped)) { f.SetValue(o, mapped); }
					}
					else if (v is Array)
					{
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++)
						{
							Object e = a.GetValue(i) as Object;
							Object mapped;
							if (e != null && map.TryGetValue(e, out mapped)) { a.SetValue(mapped, i); }
						}
						f.SetValue(o, a);
					}
					else if (v is IList && v.GetType().IsGenericType)
					{
						IList list = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in (IList)v)
						{
							Object mapped;
							list.Add(e is Object && map.TryGetValue((Object)e, out mapped) ? mapped : e);
						}
						f.SetValue(o, list);
					}
				}
			}
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool additive;
		public bool isDone { get; internal set; }
	}
}
