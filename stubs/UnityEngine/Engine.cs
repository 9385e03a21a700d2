// Stand-in for the Unity engine's player loop: scene loading, Awake/OnEnable/Start/Update/
// FixedUpdate/OnDisable, SendMessage by method name, coroutines and Invoke, Destroy and
// Instantiate. The host drives it through Host; the scripts never see it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Invoked { public MonoBehaviour owner; public string method; public float at, repeat; }

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invoked> invokes = new List<Invoked>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static bool building;
		internal static string pendingLevel;
		internal static int frame;
		static float fixedClock;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Active objects, parents before children.
		internal static void Walk(GameObject go, Action<GameObject> visit)
		{
			if (!go.activeInHierarchy) return;
			visit(go);
			foreach (Transform t in go.transform.children.ToArray()) Walk(t.gameObject, visit);
		}

		internal static List<GameObject> All()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject r in roots.ToArray()) Walk(r, all.Add);
			return all;
		}

		static List<MonoBehaviour> Behaviours()
		{
			return All().SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		static MethodInfo Method(Type type, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name), out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[(type, name)] = m;
		}

		// Calls a method by name, with or without the argument; an IEnumerator it returns runs as a coroutine.
		internal static bool Call(MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1) {
				Type pt = ps[0].ParameterType;
				if (arg != null && !pt.IsInstanceOfType(arg)) { Debug.LogError(name + ": " + arg.GetType().Name + " does not fit " + pt.Name); return true; }
				args = new[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			try {
				IEnumerator routine = m.Invoke(b, args) as IEnumerator;
				if (routine != null) StartCoroutine(b, routine);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException.ToString());
			}
			return true;
		}

		internal static void SendMessage(GameObject go, string name, object arg, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeInHierarchy)
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray()) received |= Call(b, name, arg);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void Wake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled && !b.live && b.gameObject.activeInHierarchy) { b.live = true; Call(b, "OnEnable"); }
		}

		internal static void Propagate(GameObject go, bool active)
		{
			if (building || go.isAsset) return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray()) {
				if (active) Wake(b);
				else if (b.live) { b.live = false; Call(b, "OnDisable"); }
			}
			foreach (Transform t in go.transform.children.ToArray())
				if (t.gameObject.activeSelf) Propagate(t.gameObject, active);
		}

		internal static void Destroy(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (go == null) {
				Component c = obj as Component;
				if (c != null) c.gameObject.components.Remove(c);
				obj.destroyed = true;
				return;
			}
			if (go.activeInHierarchy) Propagate(go, false);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform); else roots.Remove(go);
			MarkDestroyed(go);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform t in go.transform.children) MarkDestroyed(t.gameObject);
		}

		internal static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject;
			// A component is copied alone, and its copy still points at the same GameObject
			// without being in its list; Unity clones the whole GameObject the component belongs
			// to and returns the new object's component.
			if (source == null) return original.ShallowCopy();
			GameObject copy = Clone(source, null);
			copy.name = source.name + "(Clone)";
			if (copy.activeInHierarchy) Propagate(copy, true);
			return copy;
		}

		static GameObject Clone(GameObject source, Transform parent)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			go.transform.position = source.transform.position;
			go.transform.rotation = source.transform.rotation;
			if (parent != null) go.transform.parent = parent;
			foreach (Component c in source.components.Where(c => !(c is Transform))) {
				// The copy is shallow, so reference fields still point at the source's objects;
				// Unity remaps references inside the cloned hierarchy to the new copies.
				Component copy = (Component)c.ShallowCopy();
				copy.gameObject = go;
				MonoBehaviour b = copy as MonoBehaviour;
				if (b != null) b.awoken = b.started = b.live = false;
				go.components.Add(copy);
			}
			foreach (Transform t in source.transform.children) Clone(t.gameObject, go.transform);
			return go;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			Advance(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			try {
				if (!c.routine.MoveNext()) { c.done = true; return; }
			} catch (Exception e) {
				Debug.LogError(e.ToString());
				c.done = true;
				return;
			}
			c.wait = c.routine.Current;
			c.frame = frame;
			WaitForSeconds w = c.wait as WaitForSeconds;
			if (w != null) c.until = Time.time + w.seconds;
			IEnumerator nested = c.wait as IEnumerator;
			if (nested != null) c.wait = StartCoroutine(c.owner, nested);
		}

		static bool Ready(Coroutine c)
		{
			if (c.frame >= frame) return false;
			if (c.wait is WaitForSeconds) return Time.time >= c.until - 0.0001f;
			if (c.wait is WWW) return ((WWW)c.wait).isDone;
			if (c.wait is Coroutine) return ((Coroutine)c.wait).done;
			return true;
		}

		internal static void Step(float frameTime)
		{
			frame++;
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
			for (fixedClock += Time.deltaTime; fixedClock >= Time.fixedDeltaTime - 0.0001f; fixedClock -= Time.fixedDeltaTime)
				foreach (MonoBehaviour b in Behaviours()) if (b.started) Call(b, "FixedUpdate");
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done) continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
				else if (Ready(c)) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (Invoked i in invokes.ToArray()) {
				if (!invokes.Contains(i) || Time.time < i.at - 0.0001f) continue;
				if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
				if (i.owner && i.owner.gameObject.activeInHierarchy) Call(i.owner, i.method);
			}
			invokes.RemoveAll(i => !i.owner);
			Input.EndFrame();
			if (pendingLevel != null) Load();
		}

		// The scene's objects destroyed, its coroutines and Invokes stopped, no load pending.
		internal static void Unload()
		{
			pendingLevel = null;
			foreach (GameObject r in roots.ToArray()) Destroy(r);
			coroutines.Clear();
			invokes.Clear();
		}

		static void Load()
		{
			string level = pendingLevel;
			Unload();
			building = true;
			try { scenes[level](); } finally { building = false; }
			Application.loadedLevelName = level;
			foreach (GameObject r in roots.ToArray()) if (r.activeInHierarchy) Propagate(r, true);
		}
	}
}
