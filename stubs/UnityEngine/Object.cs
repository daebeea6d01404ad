// Stand-in for the Unity engine (UnityEngine), not the engine itself: objects, components and the
// scene graph, just enough for the game's scripts to run outside Unity. Engine.cs holds the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		// As in Unity, a destroyed object compares equal to null.
		public static implicit operator bool (Object o)
		{
			return !IsNull (o);
		}

		public static bool operator == (Object a, Object b)
		{
			if (IsNull (a) || IsNull (b))
				return IsNull (a) && IsNull (b);
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object other)
		{
			// This compares references only, so a destroyed object's Equals(null) is false, unlike
			// Unity, whose Equals treats a destroyed object as equal to null.
			return ReferenceEquals (this, other);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		static bool IsNull (Object o)
		{
			return ReferenceEquals (o, null) || o.destroyed;
		}

		public static T Instantiate<T> (T original) where T : Object
		{
			// Only a GameObject can be cloned here: any other original fails the cast, whereas
			// Unity clones a component's whole object and returns the copied component.
			return (T)(Object)Engine.Clone ((GameObject)(Object)original);
		}

		public static void Destroy (Object obj)
		{
			Engine.Destroy (obj);
		}

		public static void DontDestroyOnLoad (Object target)
		{
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true;
		readonly Transform ownTransform;

		public GameObject (string name)
		{
			this.name = name;
			ownTransform = new Transform ();
			Attach (ownTransform);
			Engine.Register (this);
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
				Engine.ActivationChanged (this, activeInHierarchy);
		}

		internal void Attach (Component c)
		{
			c.owner = this;
			components.Add (c);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			Attach (c);
			Engine.Added (c);
			return c;
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T found && !c.destroyed)
					return found;
			return default(T);
		}

		public T GetComponentInChildren<T> ()
		{
			if (!activeInHierarchy)
				return default(T);
			T found = GetComponent<T> ();
			if (found != null)
				return found;
			foreach (Transform child in transform) {
				found = child.gameObject.GetComponentInChildren<T> ();
				if (found != null)
					return found;
			}
			return default(T);
		}

		public void SendMessage (string methodName, object value = null)
		{
			if (!Engine.Send (this, methodName, value))
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject
		{
			get { return owner; }
		}

		public Transform transform
		{
			get { return owner.transform; }
		}

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public T GetComponent<T> ()
		{
			return owner.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> ()
		{
			return owner.GetComponentInChildren<T> ();
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			// The local position is kept as it is; Unity keeps the world position when the parent
			// changes.
			set {
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
			}
		}

		/// <summary>
		/// The child at the path of names below this one ("a/b"), or null.
		/// </summary>
		public Transform Find (string path)
		{
			Transform found = this;
			foreach (string part in path.Split ('/'))
				if (found != null)
					found = found.children.Find (c => c.name == part);
			return found;
		}

		public IEnumerator GetEnumerator ()
		{
			return new List<Transform> (children).GetEnumerator ();
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set {
				if (isEnabled == value)
					return;
				isEnabled = value;
				Engine.EnabledChanged (this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		/// <summary>
		/// Returns nothing, unlike Unity's, which returns a Coroutine handle.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.StartRoutine (this, routine);
		}

		public void StopAllCoroutines ()
		{
			Engine.StopRoutines (this);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.Repeat (this, methodName, time, repeatRate);
		}

		public void CancelInvoke (string methodName)
		{
			Engine.CancelRepeat (this, methodName);
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}
}
