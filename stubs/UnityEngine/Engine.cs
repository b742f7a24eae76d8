// Stands in for the rest of the Unity engine that the game calls: maths, time, scenes, saved
// settings, the console, raycasts against box colliders, and components that only keep what they
// are given. There is no renderer, sound device or physics engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 right = new Vector3 (1, 0, 0), up = new Vector3 (0, 1, 0), forward = new Vector3 (0, 0, 1);

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// Any index other than 0 or 1 gives z in this stub, unlike Unity, which throws for an
		/// index outside 0 to 2.
		/// </summary>
		public float this [int index] => index == 0 ? x : index == 1 ? y : z;
		public float magnitude => (float)Math.Sqrt (x * x + y * y + z * z);
		/// <summary>
		/// A zero vector gives NaN components here, unlike Unity, which returns the zero vector
		/// when the magnitude is tiny.
		/// </summary>
		public Vector3 normalized => this * (1f / magnitude);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public override string ToString () => "(" + x.ToString ("0.0") + ", " + y.ToString ("0.0") + ", " + z.ToString ("0.0") + ")";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion (0, 0, 0, 1);

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion (v.x, v.y, v.z, 0) * Inverse (q);
			return new Vector3 (r.x, r.y, r.z);
		}

		public static Quaternion Inverse (Quaternion q) => new Quaternion (-q.x, -q.y, -q.z, q.w);

		static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			double half = angle * Math.PI / 360;
			float s = (float)Math.Sin (half);
			return new Quaternion (axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos (half));
		}

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler (float x, float y, float z) => AngleAxis (y, Vector3.up) * AngleAxis (x, Vector3.right) * AngleAxis (z, Vector3.forward);

		public static Quaternion LookRotation (Vector3 forward)
		{
			Vector3 f = forward.normalized;
			return Euler ((float)(-Math.Asin (f.y) * 180 / Math.PI), (float)(Math.Atan2 (f.x, f.z) * 180 / Math.PI), 0);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public static readonly Color red = new Color { r = 1, a = 1 };
	}

	public struct Ray
	{
	}

	public static class Time
	{
		public static float timeScale = 1f;
		/// <summary>
		/// A settable field that Host writes on each step; in Unity, Time.deltaTime is read-only.
		/// </summary>
		public static float deltaTime;
	}

	public class YieldInstruction
	{
		internal virtual bool keepWaiting => false;
	}

	// Waits on scaled time, from when it is made.
	public class WaitForSeconds : YieldInstruction
	{
		readonly double due;

		public WaitForSeconds (float seconds)
		{
			due = Host.now + seconds;
		}

		internal override bool keepWaiting => !Host.Reached (due);
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		internal override bool keepWaiting => !isDone;
	}

	public static class Application
	{
		public static int loadedLevel => Host.loaded;

		public static void LoadLevel (string name)
		{
			// Loads at once in this stub, whereas Unity loads the scene in the next frame.
			Host.Load (name);
		}

		public static AsyncOperation LoadLevelAsync (string name)
		{
			return Host.LoadAsync (name);
		}

		public static void Quit ()
		{
			Host.quit = true;
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) => ints.GetValueOrDefault (key);

		public static void SetInt (string key, int value)
		{
			ints [key] = value;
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
			Console.Error.WriteLine (message);
		}

		// Draws nothing: there is no renderer.
		public static void DrawRay (Vector3 start, Vector3 dir, Color color)
		{
		}
	}

	// Each collider is a box of one unit around its object.
	public class Collider : Component
	{
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit ();
			Vector3 d = direction.normalized;
			foreach (Collider c in Host.objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Collider> ()).Where (c => c != null)) {
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++) {
					float t1 = (c.transform.position [i] - 0.5f - origin [i]) / d [i];
					float t2 = (c.transform.position [i] + 0.5f - origin [i]) / d [i];
					near = Math.Max (near, Math.Min (t1, t2));
					far = Math.Min (far, Math.Max (t1, t2));
				}
				// A ray that starts inside a box does not hit it, as in Unity.
				if (near >= 0 && near <= far && near <= maxDistance) {
					maxDistance = near;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class AudioClip : Object
	{
	}

	// There is no sound device: a played clip is logged.
	public class AudioSource : Behaviour
	{
		public void PlayOneShot (AudioClip clip)
		{
			Debug.Log ("PlayOneShot " + clip.name);
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		internal string state;

		public void SetBool (string name, bool value)
		{
			bools [name] = value;
		}

		public bool GetBool (string name) => bools.GetValueOrDefault (name);

		public void Play (string stateName)
		{
			// Records only the state name; nothing is animated, unlike in Unity.
			state = stateName;
		}
	}

	public class Animation : Behaviour
	{
		internal string clip;

		public void CrossFade (string animation)
		{
			clip = animation;
		}
	}

	public class Rigidbody : Component
	{
	}

	public class Material : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute (float height)
		{
		}
	}
}
