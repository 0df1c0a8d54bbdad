// Stand-in for Unity's own part, host-side and not Unity's API: scenes registered as builders, the
// frame loop that sends the behaviours their messages, coroutines, Invoke timers, destruction and
// loading. The console host in example/ and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		/// <summary>Every object of the loaded scene, inactive ones too.</summary>
		public static List<GameObject> objects = new List<GameObject> ();
		internal static List<Object> destroyed = new List<Object> ();
		internal static List<AsyncOperation> loads = new List<AsyncOperation> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		internal static bool building;
		internal static double time;
		internal static int frame;
		/// <summary>Every component of the loaded scene, inactive objects' too.</summary>
		public static IEnumerable<Component> components => objects.SelectMany (o => o.components);
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		/// <summary>A coroutine (steps), or an Invoke timer (method), waiting for its frame and time.</summary>
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public string method;
			public double until;
			public int frame;
			public AsyncOperation operation;
		}

		/// <summary>A scene: the builder makes its objects and sets their fields; Awake and OnEnable follow.</summary>
		public static void Register (string name, Action build)
		{
			scenes [name] = build;
		}

		/// <summary>An object of the scene by name, inactive ones too.</summary>
		public static GameObject Find (string name)
		{
			return objects.FirstOrDefault (o => o.name == name);
		}

		/// <summary>The key is down for the next frame.</summary>
		public static void PressKey (KeyCode key)
		{
			keys.Add (key);
		}

		/// <summary>Calls the method of that name, private ones too, as Unity sends a message; false when there is none.</summary>
		internal static bool Call (object target, string name, object value = null)
		{
			(Type, string) key = (target.GetType (), name);
			if (!methods.TryGetValue (key, out MethodInfo method)) {
				methods [key] = method = key.Item1.GetMethods (Any).FirstOrDefault (m => m.Name == name);
			}
			if (method == null) {
				return false;
			}
			try {
				method.Invoke (target, method.GetParameters ().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
			}
			return true;
		}

		internal static void Step (Routine routine)
		{
			try {
				if (!routine.steps.MoveNext ()) {
					return;
				}
			} catch (Exception e) {
				Debug.LogError (e);
				return;
			}
			object wait = routine.steps.Current;
			routine.frame = frame;
			routine.until = time + ((wait as WaitForSeconds)?.seconds ?? 0);
			routine.operation = wait as AsyncOperation;
			routines.Add (routine);
		}

		/// <summary>One frame of that many seconds, scaled by Time.timeScale.</summary>
		public static void Frame (float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			MonoBehaviour[] all = components.OfType<MonoBehaviour> ().ToArray ();
			foreach (MonoBehaviour b in all) {
				if (b.live && !b.started) {
					b.started = true;
					Call (b, "Start");
				}
			}
			Send (all, "Update");
			Send (all, "LateUpdate");
			foreach (Routine r in routines.ToArray ()) {
				if (r.owner.gameObject.gone || r.steps != null && !r.owner.gameObject.activeInHierarchy) {
					routines.Remove (r);
				} else if (frame > r.frame && time >= r.until - 1e-4 && (r.operation == null || r.operation.isDone)) {
					routines.Remove (r);
					if (r.steps == null) {
						Call (r.owner, r.method);
					} else {
						Step (r);
					}
				}
			}
			GUI.drawn.Clear ();
			Send (all, "OnGUI");
			foreach (Object o in destroyed.ToArray ()) {
				if (o is GameObject g) {
					Remove (g);
				} else if (o is Component c) {
					c.gameObject.components.Remove (c);
					(c as MonoBehaviour)?.Refresh ();
				}
			}
			destroyed.Clear ();
			keys.Clear ();
			foreach (AsyncOperation operation in loads.ToArray ()) {
				operation.progress += 0.25f;
				if (operation.progress >= 1) {
					operation.isDone = true;
					Load (operation.scene);
				}
			}
		}

		static void Send (MonoBehaviour[] all, string message)
		{
			foreach (MonoBehaviour b in all) {
				if (b.live && b.started) {
					Call (b, message);
				}
			}
		}

		static void Remove (GameObject g)
		{
			if (g.gone) {
				return;
			}
			g.gone = true;
			objects.Remove (g);
			g.Refresh ();
			foreach (Transform child in g.transform.children) {
				Remove (child.gameObject);
			}
		}

		/// <summary>Ends the current scene's objects, then builds the named one.</summary>
		internal static void Load (string name)
		{
			if (!scenes.TryGetValue (name, out Action build)) {
				Debug.LogError ("Scene '" + name + "' couldn't be loaded");
				return;
			}
			foreach (GameObject g in objects.ToArray ()) {
				Remove (g);
			}
			routines.Clear ();
			loads.Clear ();
			destroyed.Clear ();
			Application.loadedLevelName = name;
			Debug.Log ("Scene " + name);
			building = true;
			build ();
			building = false;
			foreach (GameObject g in objects.ToArray ()) {
				g.Refresh ();
			}
		}
	}
}
