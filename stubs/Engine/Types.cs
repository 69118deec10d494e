// Stand-in for the rest of the Unity engine the game calls: maths, time, input, application,
// saved prefs, audio, cameras and the physics parts (no simulation, no rendering).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Holds the Unity value types, static services and component classes the game compiles
	/// against, mostly as plain holders of state. Time comes from EngineHost, and a level load only
	/// sets a pending request on it. Prefs live in a dictionary that Save writes out as key=value
	/// lines.
	/// </summary>
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }

		public float magnitude { get { return (float)Math.Sqrt (sqrMagnitude); } }

		public Vector3 normalized { get { float m = magnitude; return m > 0 ? this * (1 / m) : new Vector3 (); } }

		public static float Dot (Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		static Quaternion Axis (float degrees, float ax, float ay, float az)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin (half);
			return new Quaternion (ax * s, ay * s, az * s, (float)Math.Cos (half));
		}

		// Unity's order: about z, then x, then y.
		public static Quaternion Euler (float x, float y, float z)
		{
			return Axis (y, 0, 1, 0) * Axis (x, 1, 0, 0) * Axis (z, 0, 0, 1);
		}

		public static Quaternion LookRotation (Vector3 forward, Vector3 upwards)
		{
			Vector3 f = forward.normalized;
			Vector3 r = Cross (upwards, f).normalized;
			Vector3 u = Cross (f, r);
			float trace = r.x + u.y + f.z;
			if (trace > 0) {
				float s = (float)Math.Sqrt (trace + 1) * 2;
				return new Quaternion ((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (r.x > u.y && r.x > f.z) {
				float s = (float)Math.Sqrt (1 + r.x - u.y - f.z) * 2;
				return new Quaternion (s / 4, (r.y + u.x) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z) {
				float s = (float)Math.Sqrt (1 + u.y - r.x - f.z) * 2;
				return new Quaternion ((r.y + u.x) / s, s / 4, (u.z + f.y) / s, (f.x - r.z) / s);
			}
			float t = (float)Math.Sqrt (1 + f.z - r.x - u.y) * 2;
			return new Quaternion ((f.x + r.z) / t, (u.z + f.y) / t, t / 4, (r.y - u.x) / t);
		}

		static Vector3 Cross (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Quaternion p = q * new Quaternion (v.x, v.y, v.z, 0) * new Quaternion (-q.x, -q.y, -q.z, q.w);
			return new Vector3 (p.x, p.y, p.z);
		}
	}

	public static class Mathf
	{
		public static float Clamp (float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Clamp (t, 0, 1);
		}

		public static int RoundToInt (float f)
		{
			return (int)Math.Round (f);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Console.WriteLine ("Error: " + message);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;

		public static float time { get { return (float)EngineHost.Current.time; } }
	}

	public enum DeviceOrientation
	{
		Unknown,
		Portrait,
		PortraitUpsideDown,
		LandscapeLeft,
		LandscapeRight,
		FaceUp,
		FaceDown
	}

	public static class Input
	{
		internal static bool mouseHeld;
		internal static bool mouseUp;

		public static Vector3 acceleration { get; internal set; }

		public static DeviceOrientation deviceOrientation { get; internal set; }

		/// <summary>
		/// The button argument is ignored, so every button reports the same held state, whereas
		/// Unity tracks each button separately.
		/// </summary>
		public static bool GetMouseButton (int button)
		{
			return mouseHeld;
		}

		public static bool GetMouseButtonUp (int button)
		{
			return mouseUp;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get { return EngineHost.Current.loadedLevel; } }

		public static void LoadLevel (string name)
		{
			EngineHost.Current.pendingLoad = name;
		}

		public static void LoadLevel (int index)
		{
			EngineHost.Current.pendingLoad = index;
		}

		// There is no browser here: the URL is printed.
		public static void OpenURL (string url)
		{
			Console.WriteLine ("OpenURL: " + url);
		}
	}

	// Kept in memory and, when the host names one, in a file, so progress lasts between runs.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new Dictionary<string, int> ();
		static string path;

		internal static void Open (string file)
		{
			path = file;
			values.Clear ();
			if (path != null && File.Exists (path)) {
				foreach (string line in File.ReadAllLines (path)) {
					string[] pair = line.Split ('=');
					values [pair [0]] = int.Parse (pair [1]);
				}
			}
		}

		public static int GetInt (string key, int defaultValue)
		{
			int value;
			return values.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}

		/// <summary>
		/// Until Open has been given a path, Save writes nothing and values last only for the run,
		/// unlike Unity, which keeps them on the device.
		/// </summary>
		public static void Save ()
		{
			if (path == null)
				return;
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, int> pair in values)
				lines.Add (pair.Key + "=" + pair.Value);
			File.WriteAllLines (path, lines);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header)
		{
		}
	}

	public class AudioClip : Object
	{
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public float pitch = 1;
		public bool isPlaying;

		public void PlayOneShot (AudioClip clip)
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public class Camera : Behaviour
	{
		// The enabled camera tagged MainCamera on an active object.
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag ("MainCamera")) {
					Camera camera = go.GetComponent<Camera> ();
					if (camera && camera.enabled)
						return camera;
				}
				return null;
			}
		}
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public RigidbodyConstraints constraints;

		// No physics simulation here: the force moves nothing.
		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
		}
	}

	public class Collider : Behaviour
	{
	}

	public class BoxCollider : Collider
	{
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	// Made by the host, which plays the physics: what hit, how fast, and where.
	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;

		public Collision (GameObject gameObject, Vector3 relativeVelocity, params ContactPoint[] contacts)
		{
			this.gameObject = gameObject;
			this.relativeVelocity = relativeVelocity;
			this.contacts = contacts;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
		}
	}

	public class MeshRenderer : Behaviour
	{
	}

	public class SkinnedMeshRenderer : Behaviour
	{
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value)
		{
			bools [name] = value;
		}
	}
}
