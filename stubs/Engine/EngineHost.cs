// Stand-in for the Unity engine loop, played on the host side: it registers and loads scenes,
// steps frames (Start, FixedUpdate, Update, coroutines, Invoke, end-of-frame destroys and loads),
// sends the engine's messages by name and sets the input of the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal int frame;
		internal double resumeAt;
		internal bool done;
	}

	class Invocation
	{
		internal MonoBehaviour owner;
		internal string method;
		internal double time;
	}

	public sealed class EngineHost
	{
		internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static EngineHost Current { get; private set; }

		internal List<GameObject> objects = new List<GameObject> ();
		internal List<Object> destroyQueue = new List<Object> ();
		internal List<Invocation> invokes = new List<Invocation> ();
		List<Coroutine> coroutines = new List<Coroutine> ();
		List<MonoBehaviour> pendingAwake = new List<MonoBehaviour> ();
		int building;
		Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		Dictionary<int, string> sceneNames = new Dictionary<int, string> ();
		internal object pendingLoad;
		internal int loadedLevel;
		internal double time;
		int frame;
		int tapFrames;

		// A new host ends the last one's world and starts the engine's settings afresh.
		public EngineHost (string prefsFile = null)
		{
			if (Current != null) {
				foreach (GameObject go in Current.objects.ToArray ())
					Kill (go);
			}
			Current = this;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			Input.acceleration = new Vector3 ();
			Input.deviceOrientation = DeviceOrientation.Unknown;
			PlayerPrefs.Open (prefsFile);
		}

		public void AddScene (string name, int index, Action build)
		{
			scenes [name] = build;
			sceneNames [index] = name;
		}

		// The first scene: unlike a later load, it sends no OnLevelWasLoaded.
		public void LoadLevel (object scene)
		{
			pendingLoad = scene;
			Load (false);
		}

		// Input of the next frames: a tap is the mouse button held one frame and let go the next.
		public void Tap ()
		{
			tapFrames = 2;
		}

		public void Tilt (Vector3 acceleration)
		{
			Input.acceleration = acceleration;
		}

		public void Orient (DeviceOrientation orientation)
		{
			Input.deviceOrientation = orientation;
		}

		// Steps frames of dt real seconds until the given real time has passed.
		public void Run (float seconds, float dt = 0.02f)
		{
			for (float t = 0; t < seconds - dt / 2; t += dt)
				Step (dt);
		}

		public void Step (float dt = 0.02f)
		{
			frame++;
			Input.mouseHeld = tapFrames == 2;
			Input.mouseUp = tapFrames == 1;
			if (tapFrames > 0)
				tapFrames--;
			Time.deltaTime = dt * Time.timeScale;
			time += Time.deltaTime;
			foreach (MonoBehaviour script in Scripts ()) {
				if (!script.started && Runs (script)) {
					script.started = true;
					Call (script, "Start");
				}
			}
			foreach (MonoBehaviour script in Scripts ()) {
				// FixedUpdate runs exactly once per step, whatever dt is, unlike Unity, which runs
				// it at its fixed timestep zero or more times a frame.
				if (script.started && Runs (script))
					Call (script, "FixedUpdate");
			}
			foreach (MonoBehaviour script in Scripts ()) {
				if (script.started && Runs (script))
					Call (script, "Update");
			}
			// No LateUpdate is sent after Update here, unlike Unity, which calls it on every
			// running script each frame.
			foreach (Invocation invoke in invokes.ToArray ()) {
				if (!invoke.owner)
					invokes.Remove (invoke);
				else if (invoke.time <= time) {
					invokes.Remove (invoke);
					Call (invoke.owner, invoke.method);
				}
			}
			foreach (Coroutine co in coroutines.ToArray ()) {
				co.done |= !co.owner || !co.owner.gameObject.activeInHierarchy;
				if (!co.done && !(co.wait is WaitForEndOfFrame) && frame > co.frame && co.resumeAt <= time)
					Advance (co);
			}
			foreach (Coroutine co in coroutines.ToArray ()) {
				if (!co.done && co.owner && co.wait is WaitForEndOfFrame)
					Advance (co);
			}
			coroutines.RemoveAll (co => co.done);
			EndOfFrame ();
		}

		void EndOfFrame ()
		{
			while (destroyQueue.Count > 0 || pendingLoad != null) {
				Object[] queue = destroyQueue.ToArray ();
				destroyQueue.Clear ();
				foreach (Object obj in queue)
					DestroyNow (obj);
				if (pendingLoad != null)
					Load (true);
			}
		}

		void Load (bool notify)
		{
			string name = pendingLoad as string ?? sceneNames [(int)pendingLoad];
			pendingLoad = null;
			foreach (GameObject go in objects.ToArray ()) {
				if (go.transform.parent == null && !go.keepOnLoad)
					DestroyNow (go);
			}
			foreach (KeyValuePair<int, string> scene in sceneNames) {
				if (scene.Value == name)
					loadedLevel = scene.Key;
			}
			Build (scenes [name]);
			foreach (MonoBehaviour script in notify ? Scripts () : new List<MonoBehaviour> ()) {
				if (Runs (script))
					Call (script, "OnLevelWasLoaded", loadedLevel);
			}
		}

		List<MonoBehaviour> Scripts ()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
			foreach (GameObject go in objects.ToArray ()) {
				foreach (Component c in go.components) {
					if (c is MonoBehaviour)
						scripts.Add ((MonoBehaviour)c);
				}
			}
			return scripts;
		}

		static bool Runs (MonoBehaviour script)
		{
			return script && script.awoken && script.enabled && script.gameObject.activeInHierarchy;
		}

		// Objects built here get their placeholders, then Awake, as the engine loads a scene.
		internal void Build (Action build)
		{
			building++;
			try {
				build ();
			} finally {
				building--;
			}
			if (building > 0)
				return;
			MonoBehaviour[] built = pendingAwake.ToArray ();
			pendingAwake.Clear ();
			foreach (MonoBehaviour script in built) {
				if (!IsStandIn (script.GetType ()))
					FillFields (script, script.gameObject);
			}
			foreach (MonoBehaviour script in built) {
				if (script && script.gameObject.activeInHierarchy)
					Wake (script);
			}
		}

		internal void Added (Component c)
		{
			MonoBehaviour script = c as MonoBehaviour;
			if (script == null)
				return;
			if (building > 0)
				pendingAwake.Add (script);
			else if (c.gameObject.activeInHierarchy)
				Wake (script);
		}

		static void Wake (MonoBehaviour script)
		{
			script.awoken = true;
			Call (script, "Awake");
			if (script.enabled)
				Call (script, "OnEnable");
		}

		internal void ActiveChanged (GameObject go, bool active)
		{
			foreach (Component c in go.components.ToArray ()) {
				MonoBehaviour script = c as MonoBehaviour;
				if (script == null)
					continue;
				if (active && !script.awoken && building == 0)
					Wake (script);
				else if (script.awoken && script.enabled)
					Call (script, active ? "OnEnable" : "OnDisable");
			}
			if (!active)
				coroutines.ForEach (co => co.done |= co.owner.gameObject == go);
			foreach (Transform child in go.transform.children.ToArray ()) {
				if (child.gameObject.active)
					ActiveChanged (child.gameObject, active);
			}
		}

		internal void DestroyNow (Object obj)
		{
			if (!obj)
				return;
			GameObject go = obj as GameObject;
			if ((object)go == null) {
				// A component destroyed on its own gets neither OnDisable nor OnDestroy here,
				// unlike Unity, which sends both to a MonoBehaviour it destroys.
				Component c = (Component)obj;
				c.gameObject.components.Remove (c);
				Kill (c);
				return;
			}
			// Only OnDestroy is sent here, unlike Unity, which first sends OnDisable to every
			// enabled script on an active object it destroys.
			foreach (Component c in go.components.ToArray ()) {
				MonoBehaviour script = c as MonoBehaviour;
				if (script != null && script.awoken)
					Call (script, "OnDestroy");
			}
			foreach (Transform child in go.transform.children.ToArray ())
				DestroyNow (child.gameObject);
			if (go.transform.parent != null)
				go.transform.parent.children.Remove (go.transform);
			Kill (go);
		}

		void Kill (Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject go) {
				objects.Remove (go);
				go.components.ForEach (c => c.destroyed = true);
			}
		}

		internal Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			Advance (co);
			if (!co.done)
				coroutines.Add (co);
			return co;
		}

		void Advance (Coroutine co)
		{
			try {
				// Deactivating its own object inside the step also ends the coroutine.
				bool more = co.routine.MoveNext ();
				co.done |= !more;
			} catch (Exception e) {
				Debug.LogError (e);
				co.done = true;
			}
			if (co.done)
				return;
			co.wait = co.routine.Current;
			co.frame = frame;
			WaitForSeconds seconds = co.wait as WaitForSeconds;
			co.resumeAt = seconds == null ? 0 : time + seconds.seconds;
		}

		// Messages are found by name on the script's class and its bases; an exception thrown in
		// one is logged and the loop goes on.
		internal static void Call (Component c, string message, object value = null)
		{
			MethodInfo method = null;
			for (Type t = c.GetType (); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				method = t.GetMethod (message, Members | BindingFlags.DeclaredOnly);
			if (method == null)
				return;
			try {
				object result = method.Invoke (c, method.GetParameters ().Length == 0 ? null : new object[] { value });
				if (result is IEnumerator)
					((MonoBehaviour)c).StartCoroutine ((IEnumerator)result);
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
			}
		}

		internal Object Instantiate (Object original)
		{
			GameObject go = original as GameObject;
			GameObject copy = null;
			if (go.prefab != null)
				Build (() => copy = go.prefab.Create (null));
			else
				Build (() => copy = Clone (go, go.name + "(Clone)", null));
			return copy;
		}

		GameObject Clone (GameObject go, string name, Transform parent)
		{
			GameObject copy = new GameObject (name) { tag = go.tag, placeholder = go.placeholder };
			copy.transform.parent = parent;
			copy.transform.position = go.transform.position;
			copy.transform.rotation = go.transform.rotation;
			// The copy gets new components of the same types but none of their field values,
			// unlike Unity's Instantiate, which copies the serialized fields.
			foreach (Component c in go.components) {
				if (!(c is Transform))
					copy.AddComponent (c.GetType ());
			}
			foreach (Transform child in go.transform.children)
				Clone (child.gameObject, child.name, copy.transform);
			return copy;
		}

		internal static bool IsStandIn (Type type)
		{
			return type.Assembly == typeof(Object).Assembly;
		}

		static bool IsSerializable (Type type)
		{
			return type.IsClass && type.IsDefined (typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly && !IsStandIn (type);
		}

		// Public fields of engine or stand-in types still empty get blank placeholders, null
		// elements of sized arrays too; [Serializable] classes are created, as Unity does.
		static void FillFields (object owner, GameObject go)
		{
			// Unlike Unity, where an unassigned public object reference stays null, these fields
			// get placeholders here.
			foreach (FieldInfo field in owner.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
				Type type = field.FieldType;
				object value = field.GetValue (owner);
				if (type.IsArray && (IsStandIn (type.GetElementType ()) || IsSerializable (type.GetElementType ()))) {
					Array array = (Array)value ?? Array.CreateInstance (type.GetElementType (), 0);
					for (int i = 0; i < array.Length; i++) {
						if (array.GetValue (i) == null)
							array.SetValue (Fill (type.GetElementType (), field.Name, go), i);
					}
					field.SetValue (owner, array);
				} else if (value == null && (IsStandIn (type) && typeof(Object).IsAssignableFrom (type) || IsSerializable (type)))
					field.SetValue (owner, Fill (type, field.Name, go));
			}
		}

		static object Fill (Type type, string name, GameObject go)
		{
			if (IsStandIn (type))
				return Blank (type, name, go);
			object value = Activator.CreateInstance (type);
			FillFields (value, go);
			return value;
		}

		internal static Object Blank (Type type, string name, GameObject parent)
		{
			if (!typeof(Component).IsAssignableFrom (type) && type != typeof(GameObject)) {
				Object asset = (Object)Activator.CreateInstance (type);
				asset.name = name;
				return asset;
			}
			GameObject go = new GameObject (name) { placeholder = true };
			go.transform.parent = parent.transform;
			if (type == typeof(GameObject))
				return go;
			return type.IsAbstract ? null : go.GetComponent (type);
		}
	}
}
