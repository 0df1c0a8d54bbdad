// The start: a console host that does Unity's part for the scripts. It loads a scene, runs the
// frames through the stand-in, and takes typed commands in place of taps, physics and keys.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Seconds per frame: "wait 1" runs round(1 / 0.02) = 50 frames.
	/// </summary>
	public const float Step = 0.02f;

	public static void Main (string[] args)
	{
		Scenes.Register ();
		Run (args.Length > 0 ? args [0] : "MainMenu", Console.In);
	}

	public static void Run (string scene, TextReader input)
	{
		Execute ("scene " + scene);
		string line;
		// Stops at end of input or at a line that trims to "quit".
		while ((line = input.ReadLine ()) != null && line.Trim () != "quit") {
			try {
				Execute (line);
			} catch (Exception e) {
				// Reflected calls wrap the failure, so the inner exception holds the message;
				// either way the loop goes on with the next line.
				Console.WriteLine ("? " + line + ": " + (e.InnerException ?? e).Message);
			}
		}
	}

	/// <summary>One command; those that act run a frame after, as a tap lands in a frame.</summary>
	public static void Execute (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		string rest = string.Join (" ", words.Skip (1));
		// Everything after the second word, or null with two words or fewer: "call T.M a b" gives
		// "a b".
		string arg = words.Length > 2 ? string.Join (" ", words.Skip (2)) : null;
		switch (words [0]) {
		case "scene":
			Application.LoadLevel (rest);
			break;
		case "call":
			Call (words [1], arg);
			break;
		case "send":
			// A fourth word that parses as a bool is sent as that bool; any other word names an
			// object whose Collider is sent; with three words the message gets null.
			Engine.Find (words [1]).SendMessage (words [2], words.Length < 4 ? null : bool.TryParse (words [3], out bool flag) ? flag : Engine.Find (words [3]).GetComponent<Collider> ());
			break;
		case "wait":
			// Stops above 1, so this runs one frame fewer than the count and the frame after the
			// switch adds the last: "wait 1" is 49 here plus 1.
			for (int i = (int)Math.Round (float.Parse (rest, CultureInfo.InvariantCulture) / Step); i > 1; i--) {
				Engine.Frame (Step);
			}
			break;
		case "key":
			Engine.PressKey (Enum.Parse<KeyCode> (rest));
			break;
		// The reading commands return before the frame, so they don't advance the scene.
		case "show":
			Show (rest);
			return;
		case "pref":
			Pref (words [1], arg);
			return;
		default:
			Console.WriteLine ("? " + line);
			return;
		}
		Engine.Frame (Step);
	}

	/// <summary>What a button or an animation event does: a public method of the scene's component of that type.</summary>
	static void Call (string target, string arg)
	{
		// "A.B.C" gives type "A.B" and method "C", so a namespaced type keeps its dots.
		int dot = target.LastIndexOf ('.');
		Type type = typeof(GameplayScript).Assembly.GetType (target.Substring (0, dot));
		// Inactive objects count too; with no such component, First throws and Run reports it.
		Component component = Engine.components.First (c => c.GetType () == type);
		MethodInfo method = type.GetMethod (target.Substring (dot + 1));
		Type parameter = method.GetParameters ().FirstOrDefault ()?.ParameterType;
		// A GameObject parameter takes the object named arg; any other type is converted from the
		// text, so "1.5" becomes 1.5f for a float.
		object value = parameter == null ? null : parameter == typeof(GameObject) ? Engine.Find (arg) : Convert.ChangeType (arg, parameter, CultureInfo.InvariantCulture);
		method.Invoke (component, parameter == null ? null : new[] { value });
	}

	static void Show (string name)
	{
		GameObject o = Engine.Find (name);
		if (o == null) {
			Console.WriteLine (name + ": none");
			return;
		}
		string s = name + ": " + (o.activeInHierarchy ? "active" : "inactive") + ", at " + o.transform.position;
		if (o.GetComponent<Text> () is Text text) {
			s += ", text \"" + text.text + "\"";
		}
		if (o.GetComponent<Image> () is Image image) {
			s += ", fill " + image.fillAmount + (image.sprite == null ? "" : ", sprite " + image.sprite.name);
		}
		if (o.GetComponent<AudioSource> () is AudioSource audio) {
			s += (audio.isPlaying ? ", playing" : ", not playing") + " at volume " + audio.volume;
		}
		if (o.GetComponent<Rigidbody> () is Rigidbody body) {
			s += body.isKinematic ? ", kinematic" : ", not kinematic";
		}
		if (o.GetComponent<Button> () is Button button) {
			s += button.interactable ? ", interactable" : ", not interactable";
		}
		if (o.GetComponent<Animator> () is Animator animator) {
			s += string.Concat (animator.bools.Select (b => ", " + b.Key + " " + b.Value));
		}
		Console.WriteLine (s);
	}

	static void Pref (string key, string value)
	{
		// A value is stored as an int if it parses as one, else as a float, else as text: "3" is
		// an int, "3.5" a float.
		if (value == null) {
			Console.WriteLine (key + " = " + (PlayerPrefs.Get (key) ?? "(none)"));
		} else if (int.TryParse (value, out int i)) {
			PlayerPrefs.SetInt (key, i);
		} else if (float.TryParse (value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) {
			PlayerPrefs.SetFloat (key, f);
		} else {
			PlayerPrefs.SetString (key, value);
		}
	}
}
