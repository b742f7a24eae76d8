// Stands in for the Unity engine's objects, which no registry serves: GameObjects, their components
// and transforms, and the MonoBehaviour life cycle, with only what the game calls. No renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// Only GameObjects can be cloned here; Unity's Instantiate also accepts a component
			// and clones its GameObject.
			GameObject clone = Clone (original as GameObject, null);
			clone.name += "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone as T;
		}

		static GameObject Clone (GameObject original, Transform parent)
		{
			var clone = new GameObject (original.name, original.transform.GetType ()) { tag = original.tag };
			clone.activeSelf = original.activeSelf;
			clone.transform.parent = parent;
			clone.transform.localPosition = original.transform.localPosition;
			clone.transform.localRotation = original.transform.localRotation;
			foreach (Component component in original.components.Where (c => !(c is Transform))) {
				var copy = (Component)component.MemberwiseClone ();
				(copy as MonoBehaviour)?.Forget ();
				clone.Attach (copy);
			}
			foreach (Transform child in original.transform.children)
				Clone (child.gameObject, clone.transform);
			return clone;
		}

		public static void Destroy (Object obj, float t = 0f)
		{
			Host.After (t, () => {
				if (obj is Component c) {
					// Removes the component without calling OnDestroy, which Unity calls.
					c.gameObject.components.Remove (c);
				} else if (obj is GameObject g) {
					g.transform.parent = null;
					g.activeSelf = false;
					// The children stay in Host.objects and are hidden only by their inactive
					// parent; Unity destroys them too.
					Host.objects.Remove (g);
				}
			});
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; }
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			transform = Attach (components.Contains (typeof (RectTransform)) ? new RectTransform () : new Transform ());
			foreach (Type type in components.Where (t => !typeof (Transform).IsAssignableFrom (t)))
				Attach ((Component)Activator.CreateInstance (type));
			Host.objects.Add (this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			// Only sets the flag: Awake and Start wait for the next Host.Step, while Unity calls
			// Awake and OnEnable during SetActive.
			activeSelf = value;
		}

		internal T Attach<T> (T component) where T : Component
		{
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			return Attach (new T ());
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public static GameObject Find (string name)
		{
			return Host.objects.FirstOrDefault (o => o.activeInHierarchy && o.name == name);
		}

		public static GameObject FindWithTag (string tag)
		{
			return Host.objects.FirstOrDefault (o => o.activeInHierarchy && o.tag == tag);
		}

		public void SendMessageUpwards (string methodName)
		{
			bool received = false;
			for (Transform t = transform; t != null; t = t.parent)
				foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour> ().ToList ())
					received |= b.Call (methodName);
			if (!received)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: changing it calls no OnEnable or OnDisable, which Unity calls when
		/// enabled changes.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		List<(IEnumerator routine, string name)> routines = new List<(IEnumerator, string)> ();

		internal void Forget ()
		{
			awoken = started = false;
			routines = new List<(IEnumerator, string)> ();
		}

		// Calls a method of this script by name, private ones too; a returned IEnumerator runs as a coroutine.
		internal bool Call (string methodName)
		{
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null && method.Invoke (this, null) is IEnumerator routine)
				Run (routine, methodName);
			return method != null;
		}

		void Run (IEnumerator routine, string name)
		{
			routines.Add ((routine, name));
			if (!routine.MoveNext ())
				routines.Remove ((routine, name));
		}

		internal void Resume ()
		{
			if (!gameObject.activeInHierarchy)
				routines.Clear ();
			foreach (var r in routines.ToList ())
				if (routines.Contains (r) && !(r.routine.Current is YieldInstruction y && y.keepWaiting) && !r.routine.MoveNext ())
					routines.Remove (r);
		}

		/// <summary>
		/// Returns nothing, where Unity returns a Coroutine.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			Run (routine, null);
		}

		public void StartCoroutine (string methodName)
		{
			Call (methodName);
		}

		public void StopCoroutine (string methodName)
		{
			routines.RemoveAll (r => r.name == methodName);
		}

		public void StopAllCoroutines ()
		{
			routines.Clear ();
		}

		public void Invoke (string methodName, float time)
		{
			Host.After (time, () => Call (methodName));
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				parentTransform?.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public Vector3 TransformDirection (Vector3 direction)
		{
			return rotation * direction;
		}

		public void Rotate (float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}
	}

	public class RectTransform : Transform
	{
	}
}
