// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. EngineHost plays the engine loop around them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Mimics Unity's object model on top of lists kept by EngineHost. A new GameObject registers
	/// itself with the host unless it is built as a template. Destroy queues objects for the host
	/// to remove. Lookups walk each object's component list and its transform's children.
	/// </summary>
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object compares equal to null and is false as a bool, as in Unity.
		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool (Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public override bool Equals (object o)
		{
			return ReferenceEquals (this, o);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		public static Object Instantiate (Object original)
		{
			return EngineHost.Current.Instantiate (original);
		}

		/// <summary>
		/// When the copy is not a GameObject, this stub drops the position and rotation, whereas
		/// Unity places the clone's GameObject at them.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate (original);
			GameObject go = copy as GameObject;
			if (go != null) {
				go.transform.position = position;
				go.transform.rotation = rotation;
			}
			return copy;
		}

		public static void Destroy (Object obj)
		{
			if (obj)
				EngineHost.Current.destroyQueue.Add (obj);
		}

		public static void DestroyImmediate (Object obj)
		{
			EngineHost.Current.DestroyNow (obj);
		}

		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			foreach (GameObject go in EngineHost.Current.objects.ToArray ()) {
				if (go.activeInHierarchy) {
					foreach (Component c in go.components) {
						if (c is T)
							return (T)(Object)c;
					}
				}
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true;
		internal bool keepOnLoad;
		// A blank placeholder stands in for missing art: lookups of stand-in parts fill it.
		internal bool placeholder;
		internal Prefab prefab;
		internal List<Component> components = new List<Component> ();

		public Transform transform { get; private set; }

		public GameObject gameObject { get { return this; } }

		public GameObject (string name) : this (name, true)
		{
		}

		internal GameObject (string name, bool inScene)
		{
			this.name = name;
			transform = new Transform ();
			Attach (transform);
			if (inScene)
				EngineHost.Current.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
				EngineHost.Current.ActiveChanged (this, !was);
		}

		public bool CompareTag (string tag)
		{
			return this.tag == tag;
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			Attach (c);
			EngineHost.Current.Added (c);
			return c;
		}

		void Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
		}

		public T GetComponent<T> () where T : Component
		{
			return (T)GetComponent (typeof(T));
		}

		public Component GetComponent (Type type)
		{
			foreach (Component c in components) {
				if (type.IsInstanceOfType (c))
					return c;
			}
			return placeholder && EngineHost.IsStandIn (type) && !type.IsAbstract ? AddComponent (type) : null;
		}

		public T GetComponentInChildren<T> () where T : Component
		{
			T found = Search<T> (this);
			return found != null || !placeholder ? found : GetComponent<T> ();
		}

		static T Search<T> (GameObject go) where T : Component
		{
			if (!go.activeInHierarchy)
				return null;
			foreach (Component c in go.components) {
				if (c is T)
					return (T)c;
			}
			foreach (Transform child in go.transform.children) {
				T found = Search<T> (child.gameObject);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Unlike Unity, which matches only active GameObjects by default, this walk also searches
		/// inactive ancestors and the object itself.
		/// </summary>
		public T GetComponentInParent<T> () where T : Component
		{
			for (Transform t = transform; t != null; t = t.parent) {
				foreach (Component c in t.gameObject.components) {
					if (c is T)
						return (T)c;
				}
			}
			return null;
		}

		public T[] GetComponentsInChildren<T> () where T : Component
		{
			List<T> found = new List<T> ();
			Collect (this, found);
			return found.ToArray ();
		}

		static void Collect<T> (GameObject go, List<T> found) where T : Component
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components) {
				if (c is T)
					found.Add ((T)c);
			}
			foreach (Transform child in go.transform.children)
				Collect (child.gameObject, found);
		}

		public void SendMessage (string methodName, object value = null)
		{
			if (!activeInHierarchy)
				return;
			foreach (Component c in components.ToArray ()) {
				if (c is MonoBehaviour)
					EngineHost.Call (c, methodName, value);
			}
		}

		public static GameObject Find (string name)
		{
			return EngineHost.Current.objects.Find (go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return EngineHost.Current.objects.Find (go => go.tag == tag && go.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return EngineHost.Current.objects.FindAll (go => go.tag == tag && go.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () where T : Component
		{
			return gameObject.GetComponentInChildren<T> ();
		}

		public T GetComponentInParent<T> () where T : Component
		{
			return gameObject.GetComponentInParent<T> ();
		}

		public T[] GetComponentsInChildren<T> () where T : Component
		{
			return gameObject.GetComponentsInChildren<T> ();
		}

	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value)
					return;
				isEnabled = value;
				MonoBehaviour script = this as MonoBehaviour;
				if (script != null && script.awoken && gameObject.activeInHierarchy)
					EngineHost.Call (script, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return EngineHost.Current.StartCoroutine (this, routine);
		}

		public Coroutine StartCoroutine (string methodName)
		{
			return StartCoroutine ((IEnumerator)GetType ().GetMethod (methodName, EngineHost.Members).Invoke (this, null));
		}

		public void Invoke (string methodName, float time)
		{
			EngineHost.Current.invokes.Add (new Invocation { owner = this, method = methodName, time = Time.time + time });
		}
	}

	public sealed class Transform : Component
	{
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		// Parents add their position only: the stand-in neither rotates nor scales children.
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				position = world;
			}
		}

		public Transform root { get { return parent == null ? this : parent.root; } }

		public Vector3 forward { get { return rotation * new Vector3 (0, 0, 1); } }

		public Transform FindChild (string name)
		{
			Transform child = children.Find (c => c.name == name);
			// On a placeholder object a missing child is created blank here, where Unity would
			// give null.
			if (child == null && gameObject.placeholder)
				child = EngineHost.Blank (typeof(Transform), name, gameObject) as Transform;
			return child;
		}

		public void Rotate (float x, float y, float z)
		{
			rotation = rotation * Quaternion.Euler (x, y, z);
		}
	}
}
