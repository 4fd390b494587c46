// Stand-in for the Unity engine, which is not rebuilt here: only the members the workshop
// scripts call, and what the example needs to build a scene and run its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			active = value;
			Engine.coroutines.RemoveAll (c => !c.owner.gameObject.activeInHierarchy);
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component component in components) {
				if (component is T) {
					return (T)component;
				}
			}
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component {
		/// <summary>
		/// Unlike Unity, position is a plain field: a child's does not move when its parent's does.
		/// </summary>
		public Vector3 position;
		public Quaternion localRotation;
		public Transform parent;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		/// <summary>
		/// Unity logs an error when a coroutine is started on an inactive object; this stub skips
		/// it silently and returns nothing.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) {
			if (gameObject.activeInHierarchy) {
				new Engine.Coroutine { owner = this, routine = routine }.Step ();
			}
		}

		internal void Send (string message, params object[] args) {
			MethodInfo method = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				method.Invoke (this, args);
			}
		}
	}

	public class SpriteRenderer : Behaviour {
		public Sprite sprite;
	}

	public class Sprite : Object {
	}

	public class TextAsset : Object {
		public string text;
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	public class Collider2D : Behaviour {
		public Vector2 size = new Vector2 (1f, 1f);
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	/// <summary>
	/// Holds only Euler angles, where Unity's Quaternion stores x, y, z and w and computes
	/// eulerAngles from them.
	/// </summary>
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion { eulerAngles = new Vector3 (x, y, z) };
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Input {
		static readonly Dictionary<string, float> held = new Dictionary<string, float> ();
		static readonly HashSet<string> down = new HashSet<string> ();
		static readonly HashSet<string> up = new HashSet<string> ();

		public static void Press (string button, float value = 1f) {
			if (!held.ContainsKey (button)) {
				down.Add (button);
			}
			held [button] = value;
		}

		public static void Release (string button) {
			if (held.Remove (button)) {
				up.Add (button);
			}
		}

		public static bool GetButton (string button) { return held.ContainsKey (button); }
		public static bool GetButtonDown (string button) { return down.Contains (button); }
		public static bool GetButtonUp (string button) { return up.Contains (button); }

		/// <summary>
		/// The held value comes back at once, while Unity's GetAxis for keys eases towards it by
		/// the axis settings.
		/// </summary>
		public static float GetAxis (string axis) {
			float value;
			return held.TryGetValue (axis, out value) ? value : 0f;
		}

		internal static void EndFrame (bool all) {
			down.Clear ();
			up.Clear ();
			if (all) {
				held.Clear ();
			}
		}
	}

	public static class Resources {
		public static Object Load (string path) {
			return Load<TextAsset> (path);
		}

		// A TextAsset from path.xml, a Sprite from path.png, under the build's Resources/; null when missing.
		public static T Load<T> (string path) where T : Object {
			bool sprite = typeof (T) == typeof (Sprite);
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + (sprite ? ".png" : ".xml"));
			if (!File.Exists (file)) {
				return null;
			}
			Object asset = sprite ? new Sprite () : new TextAsset { text = File.ReadAllText (file) };
			asset.name = path;
			return asset as T;
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Application {
		public static string loadedLevelName;

		/// <summary>
		/// Only records the name: unlike Unity, no scene is loaded and the current objects stay.
		/// </summary>
		public static void LoadLevel (string name) {
			loadedLevelName = name;
		}
	}

	// The engine's frame loop, run by the host: 60 frames a second.
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();
		static int frame;

		internal class Coroutine {
			public MonoBehaviour owner;
			public IEnumerator routine;
			public int due;

			public void Step () {
				if (routine.MoveNext ()) {
					WaitForSeconds wait = routine.Current as WaitForSeconds;
					due = frame + (wait == null ? 1 : (int)Math.Round (wait.seconds * 60));
					coroutines.Add (this);
				}
			}
		}

		public static void Clear () {
			objects.Clear ();
			coroutines.Clear ();
			touching.Clear ();
			Input.EndFrame (true);
			Application.loadedLevelName = null;
		}

		public static void Frame () {
			frame++;
			Triggers ();
			foreach (GameObject obj in objects.ToArray ()) {
				foreach (Component component in obj.components.ToArray ()) {
					MonoBehaviour script = component as MonoBehaviour;
					if (script == null || !script.enabled || !obj.activeInHierarchy) {
						continue;
					}
					if (!script.started) {
						script.started = true;
						script.Send ("Start");
					}
					script.Send ("Update");
				}
			}
			foreach (Coroutine coroutine in coroutines.ToArray ()) {
				if (coroutine.due <= frame && coroutines.Remove (coroutine)) {
					coroutine.Step ();
				}
			}
			Input.EndFrame (false);
		}

		// OnTriggerEnter2D on both sides, in the frame two active colliders begin to overlap.
		static void Triggers () {
			List<Collider2D> colliders = objects.SelectMany (obj => obj.components.OfType<Collider2D> ()).ToList ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders [i], b = colliders [j];
					if (!Overlap (a, b)) {
						touching.Remove ((a, b));
					} else if (touching.Add ((a, b)) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) {
						Enter (a, b);
						Enter (b, a);
					}
				}
			}
		}

		static bool Overlap (Collider2D a, Collider2D b) {
			Vector3 pa = a.transform.position, pb = b.transform.position;
			return Math.Abs (pa.x - pb.x) * 2 < a.size.x + b.size.x && Math.Abs (pa.y - pb.y) * 2 < a.size.y + b.size.y;
		}

		static void Enter (Collider2D self, Collider2D other) {
			foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour> ().ToArray ()) {
				script.Send ("OnTriggerEnter2D", other);
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
	}

	public class Button : Behaviour {
		public readonly ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public class ButtonClickedEvent {
			Action listeners;

			public void AddListener (Action call) {
				listeners += call;
			}

			public void Invoke () {
				if (listeners != null) {
					listeners ();
				}
			}
		}
	}
}
