// The host's own part, which Unity does and has no class for: the build's ordered list of scenes,
// each a name and the code that builds it, and the loop that steps frames of a fixed length.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		public const float frame = 0.02f;
		public static readonly List<(string name, Action build)> scenes = new List<(string, Action)> ();
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static bool quit;
		internal static int loaded;
		internal static double now;
		static readonly List<(double due, Action act)> timers = new List<(double, Action)> ();
		static AsyncOperation loading;

		public static void Load (string name)
		{
			foreach (GameObject o in objects)
				o.activeSelf = false;
			objects.Clear ();
			timers.Clear ();
			loading = null;
			loaded = scenes.FindIndex (s => s.name == name);
			// An unregistered name gives index -1 here, and indexing then throws; Unity logs an
			// error instead.
			scenes [loaded].build ();
		}

		internal static AsyncOperation LoadAsync (string name)
		{
			return loading = new AsyncOperation { scene = name };
		}

		internal static void After (float seconds, Action act)
		{
			timers.Add ((now + seconds, act));
		}

		internal static bool Reached (double due) => now >= due - 1e-4;

		static List<MonoBehaviour> Behaviours () => objects.SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();

		static IEnumerable<MonoBehaviour> Live (bool enabledOnly) => Behaviours ().Where (b => b.gameObject.activeInHierarchy && (b.enabled || !enabledOnly));

		public static void Step ()
		{
			// A fixed 0.02 s frame scaled by timeScale, not the measured frame time that Unity
			// reports.
			Time.deltaTime = frame * Time.timeScale;
			now += Time.deltaTime;
			foreach (MonoBehaviour b in Live (false).Where (b => !b.awoken)) {
				b.awoken = true;
				b.Call ("Awake");
			}
			foreach (MonoBehaviour b in Live (true).Where (b => b.awoken && !b.started)) {
				b.started = true;
				b.Call ("Start");
			}
			foreach (MonoBehaviour b in Live (true).Where (b => b.started))
				b.Call ("Update");
			foreach (MonoBehaviour b in Behaviours ())
				b.Resume ();
			foreach (var t in timers.ToList ().Where (t => Reached (t.due)))
				if (timers.Remove (t))
					t.act ();
			if (loading != null && (loading.progress += 0.25f) >= 1f) {
				loading.isDone = true;
				Load (loading.scene);
			}
		}

		public static void Run (float seconds)
		{
			for (int i = (int)Math.Round (seconds / frame); i > 0; i--)
				Step ();
		}
	}
}
