// Stand-in for the Unity engine's scripting API (UnityEngine): only the members that the scripts in
// src/ call, written for this project. No rendering, physics or sound: objects keep their state, and
// Engine.cs runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>Removes the object at the end of the current frame.</summary>
		public static void Destroy (Object obj)
		{
			Engine.destroyed.Add (obj);
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return Engine.components.Where (c => c.gameObject.activeInHierarchy).OfType<T> ().FirstOrDefault ();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool gone;
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !gone && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			active = value;
			Refresh ();
		}

		/// <summary>Brings every behaviour below this object in line with its active state (Awake, OnEnable, OnDisable).</summary>
		internal void Refresh ()
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToArray ()) {
				b.Refresh ();
			}
			foreach (Transform child in transform.children.ToArray ()) {
				child.gameObject.Refresh ();
			}
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			(component as MonoBehaviour)?.Refresh ();
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>This object's and its active children's components of that type.</summary>
		public T[] GetComponentsInChildren<T> ()
		{
			return components.OfType<T> ().Concat (transform.children.Where (c => c.gameObject.activeInHierarchy).SelectMany (c => c.gameObject.GetComponentsInChildren<T> ())).ToArray ();
		}

		/// <summary>Calls the method of that name, private ones too, on every behaviour of the object.</summary>
		public void SendMessage (string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToArray ()) {
				received |= Engine.Call (b, methodName, value);
			}
			if (!received) {
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponentsInChildren<T> ()
		{
			return gameObject.GetComponentsInChildren<T> ();
		}
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled {
			get { return on; }
			set {
				on = value;
				(this as MonoBehaviour)?.Refresh ();
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		internal void Refresh ()
		{
			if (Engine.building) {
				return;
			}
			bool active = gameObject.activeInHierarchy && gameObject.components.Contains (this);
			if (active && !awoken) {
				awoken = true;
				Engine.Call (this, "Awake");
			}
			if (live != (active && enabled)) {
				live = !live;
				Engine.Call (this, live ? "OnEnable" : "OnDisable");
			}
		}

		/// <summary>Runs the routine at once up to its first yield; the frames run the rest.</summary>
		public void StartCoroutine (System.Collections.IEnumerator routine)
		{
			Engine.Step (new Engine.Routine { owner = this, steps = routine });
		}

		public void StartCoroutine (string methodName, object value = null)
		{
			System.Reflection.MethodInfo method = GetType ().GetMethod (methodName, Engine.Any);
			StartCoroutine ((System.Collections.IEnumerator)method.Invoke (this, method.GetParameters ().Length == 0 ? null : new[] { value }));
		}

		public void Invoke (string methodName, float time)
		{
			Engine.routines.Add (new Engine.Routine { owner = this, method = methodName, until = Engine.time + time, frame = Engine.frame });
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }
		public Vector3 localEulerAngles { get; set; }

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		/// <summary>
		/// Adds only the parent's position, ignoring its rotation and scale, unlike Unity, which
		/// transforms the local position through the parent's full transform.
		/// </summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		/// <summary>
		/// Parent and local angles are simply added, unlike Unity, which composes the rotations.
		/// </summary>
		public Vector3 eulerAngles {
			get { return parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
		}

		public Quaternion rotation {
			get { return new Quaternion (eulerAngles); }
			set { eulerAngles = value.eulerAngles; }
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}
	}

	/// <summary>
	/// Equality here is exact, as for any record struct, unlike Unity's Vector3 ==, which treats
	/// nearly equal vectors as equal.
	/// </summary>
	public record struct Vector3 (float x, float y, float z)
	{
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public override string ToString () => "(" + x + ", " + y + ", " + z + ")";
	}

	/// <summary>A rotation kept as its Euler angles: nothing here turns one vector by another.</summary>
	public record struct Quaternion (Vector3 eulerAngles);

	public record struct Color (float r, float g, float b, float a);

	public record struct Color32 (byte r, byte g, byte b, byte a)
	{
		public static implicit operator Color (Color32 c) => new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public record struct Rect (float x, float y, float width, float height);

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	/// <summary>Saved settings, kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> saved = new Dictionary<string, object> ();

		/// <summary>Host-side: the stored value of any type, or null.</summary>
		public static object Get (string key) => saved.GetValueOrDefault (key);
		public static int GetInt (string key, int defaultValue = 0) => Get (key) is int v ? v : defaultValue;
		public static float GetFloat (string key, float defaultValue = 0) => Get (key) is float v ? v : defaultValue;
		public static string GetString (string key, string defaultValue = "") => Get (key) as string ?? defaultValue;
		public static void SetInt (string key, int value) => saved [key] = value;
		public static void SetFloat (string key, float value) => saved [key] = value;
		public static void SetString (string key, string value) => saved [key] = value;
		public static void DeleteAll () => saved.Clear ();
	}

	public static class Application
	{
		public static string loadedLevelName;

		public static void LoadLevel (string name)
		{
			Engine.Load (name);
		}

		/// <summary>Its progress grows a quarter each frame; at 1 the scene loads.</summary>
		public static AsyncOperation LoadLevelAsync (string name)
		{
			AsyncOperation operation = new AsyncOperation { scene = name };
			Engine.loads.Add (operation);
			return operation;
		}

		public static void OpenURL (string url)
		{
			Debug.Log ("OpenURL " + url);
		}
	}

	public class AsyncOperation
	{
		internal string scene;
		public float progress;
		public bool isDone;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
		public static void LogError (object message) => Console.WriteLine ("Error: " + message);
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static int Range (int min, int max) => random.Next (min, max);
		/// <summary>
		/// The maximum is never returned here, since NextDouble stays below 1, while Unity's float
		/// Range can return it.
		/// </summary>
		public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);
	}

	/// <summary>
	/// Only Escape exists here; Unity's KeyCode has every key.
	/// </summary>
	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key) => Engine.keys.Contains (key);
	}

	/// <summary>Draws nothing: records each rectangle drawn in the frame, with the group's offset and clip applied.</summary>
	public static class GUI
	{
		public static List<Rect> drawn = new List<Rect> ();
		static Stack<Rect> groups = new Stack<Rect> ();

		static Rect Clip (Rect r)
		{
			if (groups.Count == 0) {
				return r;
			}
			Rect g = groups.Peek ();
			float x = Math.Max (g.x, g.x + r.x), y = Math.Max (g.y, g.y + r.y);
			return new Rect (x, y, Math.Max (0, Math.Min (g.x + r.x + r.width, g.x + g.width) - x), Math.Max (0, Math.Min (g.y + r.y + r.height, g.y + g.height) - y));
		}

		public static void DrawTexture (Rect position, Texture2D image) => drawn.Add (Clip (position));
		public static void BeginGroup (Rect position) => groups.Push (Clip (position));
		public static void EndGroup () => groups.Pop ();
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1280 by 720, unlike Unity, which reports the real window size; Utils.getX and
		/// getY scale percentages against these.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public static class Handheld
	{
		public static void Vibrate () => Debug.Log ("Vibrate");
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
	}

	public class Material : Object { }
	public class Sprite : Object { }
	public class Texture2D : Object { }
	public class Camera : Behaviour { }

	public class Skybox : Behaviour
	{
		public Material material;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class MeshRenderer : Component
	{
		public bool enabled = true;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying, loop;
		public float volume = 1;

		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
	}

	public class Animator : Behaviour
	{
		/// <summary>Host-side: the bools set so far.</summary>
		public Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		/// <summary>
		/// Any name is stored, unlike Unity, which warns when the controller has no such parameter.
		/// </summary>
		public void SetBool (string name, bool value) => bools [name] = value;
		public bool GetBool (string name) => bools.GetValueOrDefault (name);
	}
}
