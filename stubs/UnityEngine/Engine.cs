// Stand-in for the Unity engine's player loop (not part of Unity's API): the host builds the scene,
// calls Load, then runs frames. Awake and OnEnable of every scene object come before any Start, Start
// before a component's first Update, then Update, coroutines and repeating invokes on simulated time.
// The game's scripts have no OnDisable, OnDestroy or LateUpdate, so none is called.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string method;
			public double resumeAt;
			public float rate;
			public int frame;
		}

		static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>> ();
		static bool loaded;
		static int frame;
		static double now;

		/// <summary>
		/// Destroys every object and starts a new, empty scene.
		/// </summary>
		public static void Reset ()
		{
			foreach (GameObject go in new List<GameObject> (objects))
				go.destroyed = true;
			objects.Clear ();
			routines.Clear ();
			loaded = false;
			frame = 0;
			now = 0;
			Time.time = 0;
		}

		/// <summary>
		/// Takes the object and its children out of the scene, to serve as a prefab for Instantiate.
		/// </summary>
		public static void MakePrefab (GameObject prefab)
		{
			objects.Remove (prefab);
			foreach (Transform child in prefab.transform)
				MakePrefab (child.gameObject);
		}

		/// <summary>
		/// Loads the scene built so far: Awake, then OnEnable, of each active object in creation order.
		/// </summary>
		public static void Load ()
		{
			loaded = true;
			foreach (GameObject go in new List<GameObject> (objects))
				if (go.activeInHierarchy)
					Wake (go);
		}

		public static void Run (float seconds)
		{
			for (int i = 0; i < Math.Round (seconds / FrameTime); i++)
				Frame (FrameTime);
		}

		public static void Frame (float deltaTime)
		{
			frame++;
			now += deltaTime;
			Time.deltaTime = deltaTime;
			Time.time = (float)now;

			List<MonoBehaviour> live = new List<MonoBehaviour> ();
			foreach (GameObject go in new List<GameObject> (objects))
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour mb)
							live.Add (mb);
			foreach (MonoBehaviour mb in live)
				if (Running (mb) && !mb.started) {
					mb.started = true;
					Call (mb, "Start");
				}
			foreach (MonoBehaviour mb in live)
				if (Running (mb) && mb.started)
					Call (mb, "Update");

			foreach (Routine r in new List<Routine> (routines)) {
				if (!routines.Contains (r))
					continue;
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) {
					routines.Remove (r);
					continue;
				}
				while (routines.Contains (r) && r.frame < frame && now >= r.resumeAt - 1e-6) {
					if (r.body != null) {
						Step (r);
						break;
					}
					r.resumeAt += r.rate;
					Invoke (r.owner, Find (r.owner.GetType (), r.method), null);
				}
			}
		}

		static bool Running (MonoBehaviour mb)
		{
			return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		internal static void Register (GameObject go)
		{
			objects.Add (go);
		}

		internal static GameObject Clone (GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = CopyTree (original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields (pair.Key, pair.Value, map);
			if (loaded && copy.activeInHierarchy)
				WakeTree (copy);
			return copy;
		}

		static GameObject CopyTree (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject (parent == null ? source.name + "(Clone)" : source.name);
			go.active = source.active;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.parent = parent;
			map [source] = go;
			map [source.transform] = go.transform;
			foreach (Component c in source.components) {
				if (c is Transform)
					continue;
				Component clone = (Component)Activator.CreateInstance (c.GetType (), true);
				go.Attach (clone);
				map [c] = clone;
			}
			foreach (Transform child in source.transform)
				CopyTree (child.gameObject, go.transform, map);
			return go;
		}

		// Copies the component's own fields, pointing references inside the copied hierarchy at their copies.
		static void CopyFields (Object source, Object target, Dictionary<Object, Object> map)
		{
			// All instance fields are copied, private and unserialized ones too, whereas Unity's
			// Instantiate copies only serialized fields.
			for (Type t = source.GetType (); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue (source);
					if (value is Object o && map.TryGetValue (o, out Object copied))
						value = copied;
					f.SetValue (target, value);
				}
			}
			if (source is Behaviour b)
				((Behaviour)target).enabled = b.enabled;
		}

		/// <summary>
		/// Destruction takes effect at once, not after the current frame's updates as in Unity.
		/// </summary>
		internal static void Destroy (Object obj)
		{
			if (obj is GameObject go) {
				foreach (Transform child in go.transform)
					Destroy (child.gameObject);
				foreach (Component c in go.components)
					c.destroyed = true;
				go.transform.parent = null;
				objects.Remove (go);
			} else if (obj is Component c) {
				c.gameObject.components.Remove (c);
			}
			obj.destroyed = true;
		}

		internal static void Added (Component c)
		{
			if (loaded && c.gameObject.activeInHierarchy && objects.Contains (c.gameObject))
				Wake (c.gameObject);
		}

		internal static void ActivationChanged (GameObject go, bool active)
		{
			if (active && loaded && objects.Contains (go))
				WakeTree (go);
		}

		internal static void EnabledChanged (Behaviour b)
		{
			if (b is MonoBehaviour mb && mb.awoken && b.enabled && loaded && b.gameObject.activeInHierarchy)
				Call (mb, "OnEnable");
		}

		static void WakeTree (GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			Wake (go);
			foreach (Transform child in go.transform)
				WakeTree (child.gameObject);
		}

		static void Wake (GameObject go)
		{
			foreach (Component c in new List<Component> (go.components)) {
				if (!(c is MonoBehaviour mb))
					continue;
				if (!mb.awoken) {
					mb.awoken = true;
					Call (mb, "Awake");
				}
				if (mb.enabled && !mb.destroyed)
					Call (mb, "OnEnable");
			}
		}

		internal static void StartRoutine (MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add (r);
			Step (r);
		}

		static void Step (Routine r)
		{
			bool more;
			try {
				more = r.body.MoveNext ();
			} catch (Exception e) {
				Debug.LogError (e);
				more = false;
			}
			if (!more) {
				routines.Remove (r);
				return;
			}
			// Any yielded value other than WaitForSeconds resumes on the next frame; Unity instead
			// waits for a yielded coroutine or IEnumerator to finish.
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = frame;
			r.resumeAt = now + (wait != null ? wait.seconds : 0);
		}

		internal static void StopRoutines (MonoBehaviour owner)
		{
			routines.RemoveAll (r => r.owner == owner && r.body != null);
		}

		internal static void Repeat (MonoBehaviour owner, string method, float time, float rate)
		{
			routines.Add (new Routine { owner = owner, method = method, resumeAt = now + time, rate = rate, frame = frame });
		}

		internal static void CancelRepeat (MonoBehaviour owner, string method)
		{
			routines.RemoveAll (r => r.owner == owner && r.method == method);
		}

		internal static bool Send (GameObject go, string method, object value)
		{
			bool received = false;
			foreach (Component c in new List<Component> (go.components)) {
				MethodInfo m = c is MonoBehaviour ? Find (c.GetType (), method) : null;
				if (m == null)
					continue;
				received = true;
				ParameterInfo[] p = m.GetParameters ();
				Invoke (c, m, p.Length == 0 ? null : new object[] { value == null ? null : Convert.ChangeType (value, p [0].ParameterType) });
			}
			return received;
		}

		static void Call (MonoBehaviour mb, string method)
		{
			MethodInfo m = Find (mb.GetType (), method);
			if (m != null && m.GetParameters ().Length == 0)
				Invoke (mb, m, null);
		}

		static void Invoke (Component target, MethodInfo m, object[] args)
		{
			try {
				m.Invoke (target, args);
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
			}
		}

		// The most derived class that declares the method wins, as in Unity.
		static MethodInfo Find (Type type, string name)
		{
			if (!methods.TryGetValue (type, out Dictionary<string, MethodInfo> known))
				methods [type] = known = new Dictionary<string, MethodInfo> ();
			if (known.TryGetValue (name, out MethodInfo found))
				return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters ().Length <= 1) {
						found = m;
						break;
					}
			return known [name] = found;
		}
	}
}
