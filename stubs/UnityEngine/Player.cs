// Stand-in for the Unity engine: the player loop. The host builds scenes and calls Frame(); this
// class calls the scripts' messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable,
// OnDestroy) and runs coroutines, timed destroys and scene loads, in the engine's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int order;
		static int building;

		/// <summary>Exceptions thrown by scripts: logged and counted, as the engine does, and the frame goes on.</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		/// <summary>The project's script execution order: a listed type gets its messages before (below
		/// 0) or after (above 0) the unlisted ones, which keep the order they were made in.</summary>
		public static readonly Dictionary<Type, int> executionOrder = new Dictionary<Type, int>();

		static MonoBehaviour[] InOrder()
		{
			return behaviours.OrderBy(b => executionOrder.TryGetValue(b.GetType(), out int o) ? o : 0).ToArray();
		}

		internal static int NextOrder() { return ++order; }
		internal static void Register(GameObject go) { objects.Add(go); }
		internal static IEnumerable<GameObject> AllGameObjects() { return objects.Where(g => !g.destroyed).ToArray(); }
		internal static IEnumerable<T> Live<T>() where T : Component
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is T t && !c.destroyed && !(c is Behaviour b && !b.enabled)) yield return t;
		}

		/// <summary>While a scene is built, Awake waits until the whole graph and its fields are set.</summary>
		public static void BeginBuild() { building++; }
		public static void EndBuild()
		{
			if (--building > 0) return;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy) Wake(go);
		}

		static void Wake(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed || !go.activeInHierarchy) continue;
				if (!c.awoken) { c.awoken = true; Message(c, "Awake"); }
				if (c is Behaviour b && b.enabled && go.activeInHierarchy) Message(c, "OnEnable");
			}
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour mb) behaviours.Add(mb);
			if (building > 0 || !c.gameObject.activeInHierarchy) return;
			c.awoken = true;
			Message(c, "Awake");
			if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Message(c, "OnEnable");
		}

		internal static List<GameObject> SubtreeActive(GameObject root, bool _)
		{
			var list = new List<GameObject>();
			Collect(root.transform, list);
			return list.Where(g => g.activeInHierarchy).ToList();
		}
		static void Collect(Transform t, List<GameObject> list)
		{
			list.Add(t.gameObject);
			foreach (Transform c in t.children) Collect(c, list);
		}

		/// <summary>Sends OnEnable/OnDisable (and a first Awake) to what changed its activeInHierarchy.</summary>
		internal static void ActivationChanged(List<GameObject> activeBefore)
		{
			if (building > 0) return;
			var touched = new List<GameObject>();
			foreach (GameObject go in activeBefore) Collect(go.transform.root, touched);
			foreach (GameObject go in touched.Distinct().ToArray())
			{
				bool was = activeBefore.Contains(go), now = go.activeInHierarchy;
				if (was == now) continue;
				if (now) Wake(go);
				else
				{
					foreach (Component c in go.components.ToArray())
						if (c is Behaviour b && b.enabled && c.awoken) Message(c, "OnDisable");
					coroutines.RemoveAll(r => r.owner.gameObject == go);
				}
			}
		}

		internal static void BehaviourToggled(Behaviour b, bool wasLive)
		{
			if (building > 0 || b.gameObject == null) return;
			bool now = b.isActiveAndEnabled;
			if (now && !wasLive)
			{
				if (!b.awoken) { b.awoken = true; Message(b, "Awake"); }
				Message(b, "OnEnable");
			}
			else if (!now && wasLive && b.awoken) Message(b, "OnDisable");
		}

		// ---------------------------------------------------------------- messages

		static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + "." + name;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a message on a script if it has one; a returned IEnumerator runs as a coroutine.</summary>
		internal static void Message(Component c, string name, object arg = null)
		{
			object result = Invoke(c, name, arg);
			if (result is IEnumerator routine && c is MonoBehaviour mb && !mb.destroyed) StartCoroutine(mb, routine);
		}

		internal static object Invoke(Component mb, string name, object arg)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null) return null;
			try
			{
				return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return null;
			}
		}

		internal static void Report(Exception e)
		{
			errors.Add(e);
			Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// ---------------------------------------------------------------- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, root = routine };
			co.stack.Push(routine);
			if (!owner.gameObject.activeInHierarchy) { co.done = true; return co; }
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine co in coroutines.Where(r => r.owner == owner && r.root == routine).ToArray()) { co.done = true; coroutines.Remove(co); }
		}

		/// <summary>Runs a coroutine up to its next yield, and notes what it waits on.</summary>
		static void Step(Coroutine co)
		{
			co.steppedFrame = Time.frameCount;
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); co.stack.Clear(); break; }
				if (co.done) return;
				if (!more) { if (co.stack.Count > 0) co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.waitingOn = y;
				if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
				return;
			}
			co.done = true;
			coroutines.Remove(co);
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.waitingOn;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w is WaitForSeconds) return Time.time >= co.resumeAt - 1e-5f;
			if (w is Coroutine other) return other.done;
			if (w is AsyncOperation op) return op.isDone;
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed) { coroutines.Remove(co); continue; }
				if (co.steppedFrame == Time.frameCount && !endOfFrame) continue;
				if (Ready(co, endOfFrame)) Step(co);
			}
		}

		// ---------------------------------------------------------------- destroy

		internal static void QueueDestroy(Object obj, float t) { destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyComponent(c);
				if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c) DestroyComponent(c);
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is Behaviour b && b.isActiveAndEnabled && c.awoken) Message(c, "OnDisable");
			if (c.awoken) Message(c, "OnDestroy");
			c.destroyed = true;
			c.gameObject.components.Remove(c);
			if (c is MonoBehaviour mb) { behaviours.Remove(mb); coroutines.RemoveAll(r => r.owner == mb); }
		}

		/// <summary>Destroys every object but those kept with DontDestroyOnLoad (a scene change).</summary>
		internal static void UnloadScene()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad) DestroyNow(go);
		}

		/// <summary>Host-side: a fresh engine, with no object, time or input left from a former run.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); destroyQueue.Clear(); errors.Clear();
			building = 0;
			Time.Reset();
			Physics.Reset();
			EventSystems.EventSystem.Reset();
			Input.Reset();
			SceneManagement.SceneManager.Reset();
			TouchScreenKeyboard.current = null;
		}

		// ---------------------------------------------------------------- the frame

		/// <summary>One frame: engine parts, Start, Update, coroutines, animation, LateUpdate,
		/// end-of-frame coroutines, a pending scene load, then destroys. Input must be set before.</summary>
		public static void Frame()
		{
			Physics.Step();
			EventSystems.EventSystem.Process();
			foreach (MonoBehaviour mb in InOrder())
				if (!mb.destroyed && !mb.started && mb.isActiveAndEnabled) { mb.started = true; Message(mb, "Start"); }
			foreach (MonoBehaviour mb in InOrder())
				if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Message(mb, "Update");
			RunCoroutines(false);
			Animation.Step();
			AudioSource.Step();
			foreach (MonoBehaviour mb in InOrder())
				if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Message(mb, "LateUpdate");
			RunCoroutines(true);
			// A scene loaded this frame is in before the destroys, so a copy that removes itself in
			// Awake (a singleton kept across loads) is gone before its first Update.
			SceneManagement.SceneManager.FinishLoad();
			foreach (var entry in destroyQueue.ToArray())
				if (entry.Value <= Time.time + 1e-5f) { destroyQueue.Remove(entry); DestroyNow(entry.Key); }
			Input.EndFrame();
			Time.Advance();
		}
	}
}
