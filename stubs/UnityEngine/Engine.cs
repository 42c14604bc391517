// Stand-in for the Unity engine: the player loop that the host drives. It keeps the live objects,
// runs the script callbacks in Unity's order, the Invokes and coroutines, destroys and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class WaitForEndOfFrame : YieldInstruction { }
	public class AsyncOperation : YieldInstruction { public bool isDone { get; internal set; } }

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string method;
		internal IEnumerator routine;
		internal object waitFor;
		internal float resumeAt;
		internal bool done;
	}

	internal class PendingInvoke
	{
		public MonoBehaviour owner;
		public string method;
		public float time, repeat;
	}

	/// <summary>The frame loop: the host calls RunFrame 50 times a second of game.</summary>
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Tuple<Object, float>> timedDestroy = new List<Tuple<Object, float>>();
		internal static int pendingLevel = -1;
		internal static AsyncOperation pendingAsync;
		static float fixedTimeAhead;

		/// <summary>Builds the objects of a scene by its index; set by the host.</summary>
		public static Action<int> SceneBuilder;

		public static IEnumerable<GameObject> LiveObjects { get { return objects; } }

		public static void LoadLevelNow(int index)
		{
			pendingLevel = index;
			FinishFrame();
		}

		internal static void MakeLive(GameObject root)
		{
			var all = new List<GameObject>();
			CollectObjects(root, all);
			foreach (GameObject go in all)
			{
				go.live = true;
				objects.Add(go);
				foreach (Component c in go.components)
				{
					if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
				}
			}
			ActiveChanged(root, false);
		}

		static void CollectObjects(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform t in go.transform) CollectObjects(t.gameObject, all);
		}

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			behaviours.Add(mb);
			if (!c.gameObject.activeInHierarchy) return;
			mb.awoken = true;
			Call(mb, "Awake", null);
			if (mb.enabled) Call(mb, "OnEnable", null);
		}

		internal static void SetActive(GameObject go, bool value, bool recursive)
		{
			var all = new List<GameObject>();
			CollectObjects(go, all);
			var before = all.ToDictionary(g => g, g => g.activeInHierarchy);
			if (recursive) foreach (GameObject g in all) g.activeSelfFlag = value;
			else go.activeSelfFlag = value;
			Notify(all, before);
		}

		/// <summary>Calls Awake/OnEnable or OnDisable where a change of parent or state moved an object in or out of the active hierarchy.</summary>
		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			if (go.activeInHierarchy == wasActive) return;
			var all = new List<GameObject>();
			var before = new Dictionary<GameObject, bool>();
			Before(go, wasActive, all, before);
			Notify(all, before);
		}

		static void Before(GameObject go, bool active, List<GameObject> all, Dictionary<GameObject, bool> before)
		{
			all.Add(go);
			before[go] = active;
			foreach (Transform t in go.transform) Before(t.gameObject, active && t.gameObject.activeSelfFlag, all, before);
		}

		static void Notify(List<GameObject> all, Dictionary<GameObject, bool> before)
		{
			foreach (GameObject g in all)
			{
				bool now = g.activeInHierarchy;
				if (now == before[g]) continue;
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed) continue;
					if (now)
					{
						if (!g.activeInHierarchy) break;
						if (!mb.awoken)
						{
							mb.awoken = true;
							Call(mb, "Awake", null);
						}
						if (mb.enabled && g.activeInHierarchy) Call(mb, "OnEnable", null);
					}
					else
					{
						foreach (Coroutine co in coroutines) if (co.owner == mb) co.done = true;
						if (mb.enabled && mb.awoken) Call(mb, "OnDisable", null);
					}
				}
			}
		}

		internal static void EnabledChanged(Behaviour b, bool enabled)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null) return;
			Call(mb, enabled ? "OnEnable" : "OnDisable", null);
		}

		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (methodCache.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
			{
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(mi => mi.Name == name && mi.GetParameters().Length <= 1)
					.OrderBy(mi => mi.GetParameters().Length).FirstOrDefault();
			}
			methodCache[key] = m;
			return m;
		}

		/// <summary>Calls a script method by name, as Unity's messages do; returns whether it exists.</summary>
		internal static bool Call(Component target, string name, object arg)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return false;
			object result = Run(target, m, arg);
			IEnumerator routine = result as IEnumerator;
			if (routine != null) StartCoroutine((MonoBehaviour)target, routine, name);
			return true;
		}

		internal static object Invoke(Component target, string name, object arg)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null)
			{
				Debug.LogError("Method " + name + " not found on " + target.GetType().Name);
				return null;
			}
			return Run(target, m, arg);
		}

		static object Run(Component target, MethodInfo m, object arg)
		{
			try
			{
				object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
				return null;
			}
		}

		public static void LogException(Exception e)
		{
			Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new PendingInvoke { owner = owner, method = method, time = Time.time + time, repeat = repeat });
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			var co = new Coroutine { owner = owner, method = method };
			if (routine == null) return co;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return co;
			}
			co.routine = routine;
			coroutines.Add(co);
			Step(co);
			return co;
		}

		/// <summary>Runs a coroutine up to its next yield and records what it waits for.</summary>
		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (!more)
			{
				co.done = true;
				return;
			}
			object y = co.routine.Current;
			co.waitFor = y;
			if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object y = co.waitFor;
			if (endOfFrame) return y is WaitForEndOfFrame;
			if (y is WaitForEndOfFrame) return false;
			if (y is WaitForSeconds) return Time.time >= co.resumeAt;
			if (y is AsyncOperation) return ((AsyncOperation)y).isDone;
			// Anything else, including a yielded Coroutine, resumes on the next frame in this
			// stub. Unity instead waits for a yielded coroutine to finish.
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed || !Ready(co, endOfFrame)) continue;
				Step(co);
			}
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
		}

		static void CallAll(string name)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (!mb.isActiveAndEnabled || !mb.awoken) continue;
				if (!mb.started) continue;
				Call(mb, name, null);
			}
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.started || !mb.isActiveAndEnabled || !mb.awoken) continue;
				mb.started = true;
				Call(mb, "Start", null);
			}
		}

		/// <summary>One frame of 0.02 s of real time.</summary>
		public static void RunFrame()
		{
			// Every frame here lasts exactly 0.02 s of unscaled time. Unity instead measures the
			// real time between frames.
			Time.unscaledDeltaTime = FrameTime;
			Time.realtimeSinceStartup += FrameTime;
			float dt = FrameTime * Time.timeScale;

			fixedTimeAhead += dt;
			RunStarts();
			while (fixedTimeAhead >= Time.fixedDeltaTime - 1e-5f)
			{
				fixedTimeAhead -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				// During FixedUpdate, Time.time here still holds the previous frame's time,
				// because it advances only after the fixed loop. Unity instead returns the
				// fixed-step time inside FixedUpdate.
				CallAll("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}

			Time.time += dt;
			Time.deltaTime = dt;
			RunStarts();
			CallAll("Update");
			RunInvokes();
			RunCoroutines(false);
			RunStarts();
			CallAll("LateUpdate");
			Input.EndFrame();
			FinishFrame();
		}

		static void RunInvokes()
		{
			foreach (PendingInvoke inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv)) continue;
				if (inv.owner.destroyed)
				{
					invokes.Remove(inv);
					continue;
				}
				if (Time.time + 1e-5f < inv.time || Time.timeScale == 0f) continue;
				if (inv.repeat < 0f) invokes.Remove(inv);
				else inv.time += Mathf.Max(inv.repeat, 0.001f);
				Invoke(inv.owner, inv.method, null);
			}
		}

		static void FinishFrame()
		{
			RunCoroutines(true);
			foreach (var due in timedDestroy.Where(d => d.Item2 <= Time.time).ToList())
			{
				timedDestroy.Remove(due);
				pendingDestroy.Add(due.Item1);
			}
			foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
			pendingDestroy.Clear();
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				foreach (GameObject go in objects.ToArray())
				{
					if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
				}
				Application.loadedLevel = level;
				if (pendingAsync != null) pendingAsync.isDone = true;
				pendingAsync = null;
				if (SceneBuilder != null) SceneBuilder(level);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			Component c = o as Component;
			if (go != null)
			{
				if (go.activeInHierarchy) SetActive(go, false, false);
				var all = new List<GameObject>();
				CollectObjects(go, all);
				foreach (GameObject g in all)
				{
					foreach (Component gc in g.components) DestroyComponent(gc);
					g.destroyed = true;
					objects.Remove(g);
				}
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
			}
			else if (c != null)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.enabled && c.gameObject.activeInHierarchy) Call(mb, "OnDisable", null);
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.awoken) Call(mb, "OnDestroy", null);
			c.destroyed = true;
			if (mb != null)
			{
				behaviours.Remove(mb);
				invokes.RemoveAll(i => i.owner == mb);
			}
			Physics.Forget(c);
		}

		/// <summary>Sends a message to every live script, as Unity does for OnApplicationPause and OnApplicationQuit.</summary>
		public static void Broadcast(string name, object arg)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.isActiveAndEnabled) Call(mb, name, arg);
			}
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
	}
}
