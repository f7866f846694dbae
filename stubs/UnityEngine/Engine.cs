// Stand-in for the Unity engine's player loop, written for this game: the host registers a builder
// for each scene and steps fixed frames of 1/60 s; each frame runs Start, Update, the coroutines,
// the trigger checks and LateUpdate, then the pending destroys and scene load. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;

		/// <summary>Exceptions thrown by scripts: logged, and the frame goes on, as in the engine.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static bool QuitRequested;
		public static int FrameCount { get; private set; }
		public static string SceneName { get; private set; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingScene;
		static int pendingFrame;

		class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public object wait;
			public double until;
			public int frame;
			public Coroutine handle = new Coroutine();
		}

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		/// <summary>Clears the scene, the clock, the input and the log; a test starts from here.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects) Kill(g);
			objects.Clear(); routines.Clear(); doomed.Clear(); touching.Clear(); Exceptions.Clear();
			pendingScene = null; SceneName = null; QuitRequested = false; FrameCount = 0;
			Time.Reset();
			Input.acceleration = Vector3.zero;
			Input.held.Clear();
		}

		public static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed).ToList(); }

		internal static void Register(GameObject g) { if (!g.prefab) objects.Add(g); }

		/// <summary>Keeps an object and its children as a template: out of the scene, sent no messages.</summary>
		public static void MakePrefab(GameObject g)
		{
			g.prefab = true;
			objects.Remove(g);
			foreach (Transform child in g.transform) MakePrefab(child.gameObject);
		}

		public static void LoadScene(string name)
		{
			foreach (GameObject g in objects.Where(g => !g.transform.root.gameObject.keep)) Kill(g);
			Sweep();
			touching.Clear();
			pendingScene = null;
			SceneName = name;
			scenes[name]();
		}

		internal static void RequestLoad(string name) { pendingScene = name; pendingFrame = FrameCount + 30; }

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames && !QuitRequested; i++) Step();
		}

		public static void Step()
		{
			FrameCount++;
			Time.Advance();
			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour mb in scripts)
				if (!mb.started && Alive(mb))
				{
					mb.started = true;
					object result = Call(mb, "Start", null);
					if (result is IEnumerator) StartCoroutine(mb, (IEnumerator)result, null);
				}
			foreach (MonoBehaviour mb in scripts) if (mb.started && Alive(mb)) Call(mb, "Update", null);
			foreach (Routine r in routines.ToList()) Resume(r);
			Triggers();
			foreach (MonoBehaviour mb in scripts) if (mb.started && Alive(mb)) Call(mb, "LateUpdate", null);
			foreach (var d in doomed.ToList())
				if (d.Value <= Time.now + 1e-6) { doomed.Remove(d); Destroy(d.Key); }
			Sweep();
			Input.held.Clear();
			if (pendingScene != null && FrameCount >= pendingFrame) LoadScene(pendingScene);
		}

		static List<MonoBehaviour> Scripts()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static bool Alive(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		internal static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			Call(mb, "Awake", null);
		}

		internal static MethodInfo Find(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			methods[key] = m;
			return m;
		}

		/// <summary>Calls a script's method by name with one argument (or none); a throw is logged.</summary>
		internal static object Call(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = value == null ? null : Find(mb.GetType(), name, 1);
			object[] args = null;
			if (m != null)
			{
				Type p = m.GetParameters()[0].ParameterType;
				args = new[] { p.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p) };
			}
			else m = Find(mb.GetType(), name, 0);
			if (m == null) return null;
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Log(e.InnerException); }
			return null;
		}

		public static void Log(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body, string name)
		{
			Routine r = new Routine { owner = owner, body = body, name = name, frame = FrameCount };
			routines.Add(r);
			Advance(r);
			return r.handle;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Routine r in routines.Where(r => r.owner == owner && (name == null || r.name == name)).ToList()) End(r);
		}

		static void End(Routine r) { routines.Remove(r); r.handle.done = true; }

		static void Resume(Routine r)
		{
			if (!routines.Contains(r)) return;
			if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { End(r); return; }
			if (r.frame == FrameCount) return;
			if (r.wait is WaitForSeconds && Time.now + 1e-6 < r.until) return;
			if (r.wait is Coroutine && !((Coroutine)r.wait).done) return;
			if (r.wait is WWW && !((WWW)r.wait).isDone) return;
			Advance(r);
		}

		static void Advance(Routine r)
		{
			r.frame = FrameCount;
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Log(e); more = false; }
			if (!more) { End(r); return; }
			r.wait = r.body.Current;
			if (r.wait is WaitForSeconds) r.until = Time.now + ((WaitForSeconds)r.wait).seconds;
		}

		/// <summary>A CharacterController starting to overlap a trigger's circle in x and y sends OnTriggerEnter to both.</summary>
		static void Triggers()
		{
			List<Collider> all = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
			var now = new HashSet<Tuple<Collider, Collider>>();
			foreach (CharacterController cc in all.OfType<CharacterController>())
				foreach (Collider t in all.Where(c => c.isTrigger && !(c is CharacterController) && c.gameObject != cc.gameObject))
				{
					if (!Alive(cc) || !Alive(t)) continue;
					Vector3 a = cc.transform.position, b = t.transform.position;
					float dx = a.x - b.x, dy = a.y - b.y, reach = cc.Reach + t.Reach;
					if (dx * dx + dy * dy >= reach * reach) continue;
					var key = Tuple.Create((Collider)cc, t);
					now.Add(key);
					if (touching.Contains(key)) continue;
					t.gameObject.SendMessage("OnTriggerEnter", cc);
					cc.gameObject.SendMessage("OnTriggerEnter", t);
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		static bool Alive(Collider c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

		internal static void QueueDestroy(Object obj, float delay)
		{
			doomed.Add(new KeyValuePair<Object, double>(obj, delay <= 0f ? double.MinValue : Time.now + delay));
		}

		static void Destroy(Object obj)
		{
			if (obj.destroyed) return;
			GameObject g = obj as GameObject;
			if (g != null)
			{
				if (g.transform.parentTransform != null) g.transform.parentTransform.children.Remove(g.transform);
				Kill(g);
				return;
			}
			Component c = obj as Component;
			if (c != null) c.gameObject.components.Remove(c);
			obj.destroyed = true;
		}

		static void Kill(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform child in g.transform.children) Kill(child.gameObject);
		}

		static void Sweep()
		{
			objects.RemoveAll(g => g.destroyed);
			routines.RemoveAll(r => r.owner.destroyed);
			doomed.RemoveAll(d => d.Key.destroyed);
		}
	}
}
