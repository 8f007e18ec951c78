// Stand-in for the Unity engine, which can't be had here: only the members the game's scripts call,
// enough to run them. Engine.cs does the player loop.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static GameObject Instantiate (GameObject original)
		{
			return Instantiate (original, null, true);
		}

		public static GameObject Instantiate (GameObject original, Transform parent)
		{
			return Instantiate (original, parent, false);
		}

		// A new object in the loaded scene with its own copies of the prefab's components.
		public static GameObject Instantiate (GameObject original, Transform parent, bool worldPositionStays)
		{
			// Copies only the object's own components; Unity also clones its child objects.
			GameObject copy = new GameObject (original.name + "(Clone)");
			foreach (Component c in original.components)
				if (!(c is Transform))
					copy.components.Add (c.CopyTo (copy));
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.SetParent (parent, worldPositionStays);
			return copy;
		}

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Instantiate (original);
			// The rotation argument is ignored here; Unity applies it to the copy.
			copy.transform.position = position;
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		internal bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			// Only the flag changes; Unity would also call OnEnable or OnDisable on the object's
			// scripts.
			activeSelf = value;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.Find (c => c is T) as T;
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			// Awake is never called in this stub; Unity calls it as soon as the component is added
			// to an active object.
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		// Only active objects of the loaded scene, as in Unity.
		public static GameObject Find (string name)
		{
			return Engine.objects.Find (o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindWithTag (string tag)
		{
			return Engine.objects.Find (o => o.tag == tag && o.activeInHierarchy);
		}

		// Calls the named method, private ones included, on each component that has it.
		public void SendMessage (string methodName, object value = null)
		{
			// A method no component has is skipped silently; Unity logs an error for a SendMessage
			// with no receiver.
			foreach (Component c in components.ToArray ())
				Engine.Call (c, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		internal Component CopyTo (GameObject owner)
		{
			Component c = (Component)MemberwiseClone ();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke (string methodName, float time)
		{
			Engine.invokes.Add (new Engine.Timer { target = this, method = methodName, due = Time.time + time });
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add (new Engine.Timer { target = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke (string methodName)
		{
			Engine.invokes.RemoveAll (t => t.target == this && t.method == methodName);
		}
	}

	public class Transform : Component
	{
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Vector3 forward = new Vector3 (0, 0, 1);

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void SetParent (Transform p, bool worldPositionStays = true)
		{
			Vector3 world = position;
			parent = p;
			if (worldPositionStays)
				position = world;
		}

		public void LookAt (Transform target)
		{
			// Sets forward only; Unity rotates the transform instead.
			forward = (target.position - position).normalized;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3 normalized {
			get {
				float m = (float)Math.Sqrt (x * x + y * y + z * z);
				return m > 0 ? new Vector3 (x / m, y / m, z / m) : this;
			}
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion (); } }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }

		public Collision (Collider collider)
		{
			this.collider = collider;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			// Stays true until Stop, as no clip ends; in Unity it turns false when the clip
			// finishes.
			isPlaying = true;
			Console.WriteLine ("sound: " + name);
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class QualitySettings
	{
		static int level;

		public static void SetQualityLevel (int index)
		{
			level = index;
		}

		public static int GetQualityLevel ()
		{
			return level;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float time { get; internal set; }
	}

	public static class Application
	{
		public static void OpenURL (string url)
		{
			Console.WriteLine ("open: " + url);
		}
	}

	// Kept as key=value lines in a text file in the working folder, so progress survives a restart.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values ()
		{
			if (values == null) {
				values = new Dictionary<string, int> ();
				if (File.Exists (file))
					foreach (string line in File.ReadAllLines (file)) {
						string[] pair = line.Split ('=');
						values [pair [0]] = int.Parse (pair [1]);
					}
			}
			return values;
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			int value;
			return Values ().TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Values () [key] = value;
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, int> pair in values)
				lines.Add (pair.Key + "=" + pair.Value);
			// The file is written on every SetInt; Unity writes to disk on Save or when the
			// application quits.
			File.WriteAllLines (file, lines);
		}

		public static void DeleteAll ()
		{
			Values ().Clear ();
			File.Delete (file);
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> prefabs = new Dictionary<string, Object> ();

		// An unknown name gives null, as in Unity.
		public static T Load<T> (string path) where T : Object
		{
			Object prefab;
			prefabs.TryGetValue (path, out prefab);
			return prefab as T;
		}
	}
}

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Toggle : Behaviour
	{
		public bool isOn = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	// As in Unity, the load happens at the end of the current frame.
	public static class SceneManager
	{
		public static void LoadScene (string sceneName)
		{
			Engine.pending = sceneName;
		}

		public static Scene GetActiveScene ()
		{
			return new Scene { name = Engine.sceneName };
		}
	}
}
