// Stand-in for Unity's player loop: the example registers scenes and prefabs here, then loads scenes,
// runs frames and delivers clicks and collisions.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// 1/16 s is exact in binary, so timers fall on whole frames.
		public const float frameTime = 1f / 16;
		public static List<GameObject> objects = new List<GameObject> ();
		internal static List<Timer> invokes = new List<Timer> ();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static string sceneName, pending;

		internal class Timer
		{
			public MonoBehaviour target;
			public string method;
			public float due, repeat;
		}

		public static void AddScene (string name, Action build)
		{
			scenes [name] = build;
		}

		public static void AddPrefab (GameObject prefab)
		{
			objects.Remove (prefab);
			Resources.prefabs [prefab.name] = prefab;
		}

		public static void Load (string name)
		{
			pending = name;
			Settle ();
		}

		// Game time moves by the frame times timeScale; Update runs every frame all the same.
		public static void Run (float seconds)
		{
			for (int i = 0; i < Math.Round (seconds / frameTime); i++) {
				foreach (MonoBehaviour script in Scripts ())
					Call (script, "Update", null);
				Time.time += frameTime * Time.timeScale;
				foreach (Timer t in invokes.ToArray ())
					if (t.due <= Time.time && invokes.Contains (t)) {
						if (t.repeat > 0)
							t.due += t.repeat;
						else
							invokes.Remove (t);
						Call (t.target, t.method, null);
					}
				Settle ();
			}
		}

		// Calls the public method of the loaded scene's script that has it, as a button's click does.
		public static bool Click (string method)
		{
			foreach (MonoBehaviour script in Scripts ())
				if (script.GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null) {
					Call (script, method, null);
					Settle ();
					return true;
				}
			return false;
		}

		public static void Collide (GameObject target, Collider other, bool trigger)
		{
			target.SendMessage (trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)other : new Collision (other));
			Settle ();
		}

		// End of a frame: a pending scene load, then Start on each script not yet started.
		static void Settle ()
		{
			if (pending != null && scenes.ContainsKey (pending)) {
				objects.Clear ();
				invokes.Clear ();
				sceneName = pending;
				pending = null;
				scenes [sceneName] ();
			} else if (pending != null) {
				Console.WriteLine ("no scene " + pending);
				pending = null;
			}
			foreach (MonoBehaviour script in Scripts ())
				if (!script.started) {
					script.started = true;
					Call (script, "Start", null);
				}
		}

		static IEnumerable<MonoBehaviour> Scripts ()
		{
			foreach (GameObject o in objects.ToArray ())
				foreach (Component c in o.components.ToArray ())
					if (c is MonoBehaviour && o.activeInHierarchy && objects.Contains (o))
						yield return (MonoBehaviour)c;
		}

		// As in Unity, an exception stops only the method that threw it.
		internal static void Call (Component c, string method, object arg)
		{
			MethodInfo m = c.GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m == null)
				return;
			try {
				m.Invoke (c, m.GetParameters ().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Console.WriteLine (c.GetType ().Name + "." + method + ": " + e.InnerException.GetType ().Name);
			}
		}
	}
}
