// Stand-in for the Unity engine, not Unity itself: only the members that src/ calls, plus the hooks
// (Player) that the start uses to play the host's part. No graphics or sound device.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public static void DontDestroyOnLoad (GameObject target) { target.kept = true; }
	}

	public class GameObject : Object {
		public readonly string name;
		public readonly GameObject parent;
		public readonly List<Component> components = new List<Component> ();
		public bool activeSelf { get; private set; } = true;
		internal bool kept;

		public GameObject (string name, GameObject parent = null) {
			this.name = name;
			this.parent = parent;
			Player.objects.Add (this);
		}
		public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);
		public void SetActive (bool value) { activeSelf = value; }
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}
		public static GameObject Find (string name) => Player.objects.Find (o => o.name == name && o.activeInHierarchy);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine (string methodName) {
			Player.Step (this, (IEnumerator) Player.Call (this, methodName));
		}
	}

	public class Canvas : Component { }

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public bool mute;
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
	}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class HeaderAttribute : System.Attribute {
		public HeaderAttribute (string header) { }
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();
		public static int Range (int min, int max) => random.Next (min, max);
	}

	public static class Application {
		public static void Quit () { Player.quit = true; }
	}

	/// <summary>Ints kept in a plain "key=value" file so that they last from one launch to the next.</summary>
	public static class PlayerPrefs {
		public static string path = "playerprefs.txt";

		static Dictionary<string, int> Read () => File.Exists (path)
			? File.ReadAllLines (path).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1]))
			: new Dictionary<string, int> ();
		public static int GetInt (string key) => Read ().GetValueOrDefault (key);
		public static void SetInt (string key, int value) {
			var prefs = Read ();
			prefs[key] = value;
			File.WriteAllLines (path, prefs.Select (p => p.Key + "=" + p.Value));
		}
	}

	/// <summary>The host's part: the live objects, game time, coroutines, scene loading and clicks.</summary>
	public static class Player {
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static string scene;
		public static float time;
		public static bool quit;
		internal static string pending;
		static Dictionary<string, System.Action> scenes;
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)> ();

		/// <summary>A new launch: forgets all objects, coroutines and time, then loads the first scene.</summary>
		public static void Launch (Dictionary<string, System.Action> builders, string first) {
			scenes = builders;
			objects.Clear ();
			routines.Clear ();
			time = 0;
			quit = false;
			pending = null;
			Load (first);
		}

		/// <summary>Advances game time, resumes the coroutines that are due, then applies a pending LoadScene.</summary>
		public static void Frame (float delta) {
			time += delta;
			foreach (var due in routines.Where (r => r.at <= time).ToList ()) {
				routines.Remove (due);
				Step (due.owner, due.routine);
			}
			if (pending != null) {
				var name = pending;
				pending = null;
				Load (name);
			}
		}

		/// <summary>Clicks the visible button of that name; false when there is none.</summary>
		public static bool Click (string name) {
			var button = GameObject.Find (name)?.GetComponent<UI.Button> ();
			button?.onClick?.Invoke ();
			return button != null;
		}

		static void Load (string name) {
			objects.RemoveAll (o => !o.kept);
			routines.RemoveAll (r => !r.owner.gameObject.kept);
			scene = name;
			int first = objects.Count;
			scenes[name] ();
			var scripts = objects.Skip (first).SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
			foreach (var script in scripts) Call (script, "Awake");
			foreach (var script in scripts) Call (script, "Start");
		}

		internal static object Call (MonoBehaviour script, string method) => script.GetType ()
			.GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (script, null);

		internal static void Step (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext ())
				routines.Add ((owner, routine, time + ((WaitForSeconds) routine.Current).seconds));
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component { public string text = ""; }

	public class Image : Component { }

	public class Button : Component { public System.Action onClick; }
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>Takes effect at the end of the frame, as in Unity.</summary>
		public static void LoadScene (string sceneName) { Player.pending = sceneName; }
	}
}
