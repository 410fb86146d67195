// Stand-in for the Unity engine: the host side (scenes, frames, keys, prefabs) and the life cycle of scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal int seq;
	}

	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<MonoBehaviour> woke = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static int hold, updateSeq, endSeq;
		static float fixedTime;
		internal static int loadedScene = -1, pendingLoad = -1;

		/// <summary>Where PlayerPrefs are kept.</summary>
		public static string PrefsPath = "player.prefs";
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitCalled;
		/// <summary>Exceptions thrown by scripts; the frame goes on, as in Unity.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		public static void AddScene(string name, Action build) => scenes.Add((name, build));
		internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);
		internal static string SceneName(int index) => index < 0 ? "" : scenes[index].name;
		public static void Press(KeyCode key) => Input.Press(key);
		public static void Release(KeyCode key) => Input.Release(key);
		public static Vector3 MousePosition { set => Input.mousePosition = value; }

		/// <summary>Drops every object, scene, prefab, key, clock and saved value.</summary>
		public static void Reset()
		{
			objects.Clear(); toDestroy.Clear(); woke.Clear(); pendingStart.Clear(); routines.Clear(); scenes.Clear(); Errors.Clear();
			hold = updateSeq = endSeq = 0; fixedTime = 0; loadedScene = pendingLoad = -1; QuitCalled = false;
			Time.Reset(); Input.Reset(); PlayerPrefs.Reset(); Physics.Reset();
		}

		/// <summary>Makes objects as a loader does: they wake after build returns, in the order they were made.</summary>
		static void Build(Action build)
		{
			int first = objects.Count;
			hold++;
			try { build(); } finally { hold--; }
			foreach (GameObject go in objects.Skip(first).ToList())
				if (go.activeInHierarchy) WakeObject(go);
		}

		/// <summary>An object kept out of the scene: never woken, updated or found, only cloned.</summary>
		public static GameObject MakePrefab(Func<GameObject> build)
		{
			hold++;
			try
			{
				GameObject go = build();
				foreach (GameObject g in Tree(go)) g.isPrefab = true;
				return go;
			}
			finally { hold--; }
		}

		public static void Load(int index) => pendingLoad = index;

		public static void Frame(float seconds = 1f / 60f)
		{
			if (pendingLoad >= 0) DoLoad();
			Time.unscaledDeltaTime = seconds;
			// A long frame here keeps its whole length in deltaTime and time and runs fixed steps
			// for all of it, so a 5-second frame gives about 250 FixedUpdate calls at the default
			// 0.02; Unity caps deltaTime at Time.maximumDeltaTime, a third of a second by default.
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			FlushStarts();
			for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
			{
				Time.inFixed = true;
				Each("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Time.inFixed = false;
				FlushStarts();
			}
			updateSeq++;
			Each("Update");
			FlushStarts();
			// Any yield other than WaitForSeconds or WaitForEndOfFrame, a started Coroutine
			// included, resumes after the next frame's Update here; in Unity a routine that yields
			// a Coroutine waits until that one ends.
			Resume(r => !(r.wait is WaitForEndOfFrame) && !(r.wait is WaitForSeconds w && Time.time < w.until), r => r.seq < updateSeq);
			FlushStarts();
			Each("LateUpdate");
			FlushStarts();
			endSeq++;
			Resume(r => r.wait is WaitForEndOfFrame, r => r.seq < endSeq);
			foreach (Object o in toDestroy.ToList()) DestroyNow(o);
			toDestroy.Clear();
			Input.EndFrame();
		}

		/// <summary>A trigger contact between two objects, delivered to the scripts of both.</summary>
		public static void Contact(GameObject a, GameObject b, bool enter)
		{
			string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
			if (!a.activeInHierarchy || !b.activeInHierarchy) return;
			foreach (MonoBehaviour mb in a.components.OfType<MonoBehaviour>().ToList()) Call(mb, message, b.GetComponent<Collider>());
			foreach (MonoBehaviour mb in b.components.OfType<MonoBehaviour>().ToList()) Call(mb, message, a.GetComponent<Collider>());
		}

		static void DoLoad()
		{
			int index = pendingLoad;
			pendingLoad = -1;
			foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(go);
			loadedScene = index;
			Console.WriteLine("[scene] " + scenes[index].name);
			Build(scenes[index].build);
		}

		internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => !g.isPrefab && !g.destroyed).ToList();

		internal static IEnumerable<GameObject> Tree(GameObject go) =>
			new[] { go }.Concat(go.transform.Children.SelectMany(c => Tree(c.gameObject)));

		internal static void WakeObject(GameObject go)
		{
			if (hold > 0 || go.isPrefab) return;
			foreach (Component c in go.components.ToList())
			{
				if (c is MonoBehaviour mb)
				{
					if (!mb.awoken)
					{
						mb.awoken = true;
						woke.Add(mb);
						pendingStart.Add(mb);
						Call(mb, "Awake");
					}
					if (mb.enabled && go.activeInHierarchy) Call(mb, "OnEnable");
				}
				else c.OnActivated();
			}
		}

		internal static void Activate(GameObject go)
		{
			if (hold > 0) return;
			WakeObject(go);
			foreach (Transform child in go.transform.Children.ToList())
				if (child.gameObject.activeSelf) Activate(child.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
				StopCoroutines(mb);
			}
			foreach (Transform child in go.transform.Children.ToList())
				if (child.gameObject.activeSelf) Deactivate(child.gameObject);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is Component c)
			{
				if (c is MonoBehaviour mb && mb.awoken)
				{
					if (mb.enabled && c.gameObject.activeInHierarchy) Call(mb, "OnDisable");
					Call(mb, "OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject go = (GameObject)o;
			if (go.activeInHierarchy) Deactivate(go);
			foreach (GameObject g in Tree(go).ToList())
			{
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList()) Call(mb, "OnDestroy");
				foreach (Component comp in g.components) comp.destroyed = true;
				g.destroyed = true;
				objects.Remove(g);
			}
			go.transform.parent?.Children.Remove(go.transform);
			woke.RemoveAll(m => m.destroyed);
		}

		static void FlushStarts()
		{
			List<MonoBehaviour> ready;
			while ((ready = pendingStart.Where(m => !m.destroyed && m.isActiveAndEnabled).ToList()).Count > 0)
				foreach (MonoBehaviour mb in ready)
				{
					pendingStart.Remove(mb);
					mb.started = true;
					Call(mb, "Start");
				}
			pendingStart.RemoveAll(m => m.destroyed);
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in woke.ToList())
				if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, message);
		}

		internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			routines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more) { routines.Remove(c); return; }
			c.wait = c.routine.Current;
			if (c.wait is WaitForSeconds w) w.until = Time.time + w.seconds;
			c.seq = c.wait is WaitForEndOfFrame ? endSeq : updateSeq;
		}

		static void Resume(Func<Coroutine, bool> kind, Func<Coroutine, bool> due)
		{
			foreach (Coroutine c in routines.Where(r => kind(r) && due(r)).ToList())
				if (routines.Contains(c) && !c.owner.destroyed) Step(c);
		}

		internal static void Call(MonoBehaviour mb, string name, params object[] args)
		{
			Type type = mb.GetType();
			if (!methods.TryGetValue((type, name, args.Length), out MethodInfo m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
				methods[(type, name, args.Length)] = m;
			}
			if (m == null) return;
			ParameterInfo[] ps = m.GetParameters();
			for (int i = 0; i < args.Length; i++)
				if (args[i] is IConvertible && !ps[i].ParameterType.IsInstanceOfType(args[i]))
					args[i] = Convert.ChangeType(args[i], ps[i].ParameterType);
			try
			{
				if (m.Invoke(mb, args) is IEnumerator routine) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		static void Report(Exception e)
		{
			Errors.Add(e);
			Console.Error.WriteLine(e);
		}

		internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy;
			hold++;
			try
			{
				copy = CopyTree(source, null, map);
				foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
					CopyFields(pair.Key, pair.Value, map);
			}
			finally { hold--; }
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeSelf) Activate(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component n = go.Attach((Component)Activator.CreateInstance(c.GetType()));
				if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
				map[c] = n;
			}
			foreach (Transform child in source.transform.Children) CopyTree(child.gameObject, go.transform, map);
			if (!source.activeSelf) go.SetActive(false);
			return go;
		}

		/// <summary>
		/// Of a script, only public fields are copied here, and only arrays get new storage, so a
		/// List stays shared with the source; Unity also copies private fields marked
		/// SerializeField, leaves out public fields it cannot serialize, and gives lists and
		/// serializable classes their own copies.
		/// </summary>
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.IsPublic || !(from is MonoBehaviour))
						f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (value is Array a)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}
}
