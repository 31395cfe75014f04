/*
 * Drives the game from a text script, one command per line. The constructor resets Engine,
 * registers the scenes and loads Loader. RunAll strips comments and blank lines and passes each
 * line to Run, which turns the command into simulated input, messages to scene objects or console
 * dumps. Most commands finish by calling Engine.Frame, so their effects are visible to the
 * commands after them. An error in one command is printed and the script goes on with the next
 * line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class CommandRunner
{
	/// <summary>
	/// Number of intermediate pointer positions sent during a drag.
	/// </summary>
	const int DragFrames = 10;

	public CommandRunner()
	{
		Engine.Reset();
		SceneList.Register();
		Application.LoadLevel("Loader");
		Engine.Frame();
	}

	public void RunAll(TextReader input)
	{
		string line;
		while ((line = input.ReadLine()) != null)
		{
			// Everything after a # is dropped, even inside quotes.
			int hash = line.IndexOf('#');
			if (hash >= 0)
				line = line.Substring(0, hash);
			line = line.Trim();
			if (line.Length == 0)
				continue;
			Console.WriteLine("> " + line);
			Run(line);
		}
	}

	public void Run(string line)
	{
		// Any exception, such as a missing argument when indexing a or a number that fails to
		// parse, is printed and swallowed.
		try
		{
			Execute(line.Trim());
		}
		catch (Exception e)
		{
			Console.WriteLine("[Host] error in '" + line + "': " + e.GetType().Name + ": " + e.Message);
		}
	}

	void Execute(string line)
	{
		// At most 4 parts, and the fourth keeps the rest of the line, so msg data can contain
		// spaces.
		List<string> a = Split(line, 4);
		if (a.Count == 0)
			return;
		switch (a[0])
		{
		case "wait":
			Engine.Step(Number(a[1]));
			break;
		case "tap":
			Tap(a[1]);
			break;
		case "drag":
			Drag(a[1], Number(a[2]), Number(a[3]));
			break;
		case "swipe":
			Swipe(Number(a[1]), Number(a[2]), Number(a[3]));
			break;
		case "key":
			// Key names are KeyCode names and are matched without regard to case.
			Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true));
			Engine.Frame();
			break;
		case "hit":
			// Only the exact word trigger selects OnTriggerEnter.
			Hit(a[1], a[2], a.Count > 3 && a[3] == "trigger");
			break;
		case "msg":
			Msg(a[1], a[2], a.Count > 3 ? a[3] : "");
			break;
		case "send":
			Send(a[1], a[2], a.Count > 3 ? a[3] : null);
			break;
		case "dump":
			Dump(a.Count > 1 ? a[1] : null);
			break;
		case "prefs":
			Prefs();
			break;
		default:
			Console.WriteLine("[Host] unknown command " + a[0]);
			break;
		}
	}

	static List<string> Split(string line, int max)
	{
		List<string> parts = new List<string>();
		// A token is either a quoted string or a run of non-space characters.
		Match m = Regex.Match(line, "\"[^\"]*\"|\\S+");
		while (m.Success)
		{
			// Once max-1 parts exist, the last part takes the rest of the line from this match:
			// for msg Obj Id hello world the fourth part is hello world.
			string part = parts.Count == max - 1 ? line.Substring(m.Index).Trim() : m.Value;
			// Quotes are stripped only when a part both starts and ends with one, so a
			// rest-of-line part loses them only if it also ends in a quote.
			if (part.Length > 1 && part[0] == '"' && part[part.Length - 1] == '"')
				part = part.Substring(1, part.Length - 2);
			parts.Add(part);
			if (parts.Count == max)
				break;
			m = m.NextMatch();
		}
		return parts;
	}

	static float Number(string s)
	{
		// Invariant culture, so 0.5 parses the same under any locale.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static Vector3 Centre()
	{
		return new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
	}

	static GameObject Find(string path)
	{
		GameObject go = Engine.FindPath(path);
		if (go == null)
			Console.WriteLine("[Host] not found " + path);
		return go;
	}

	/// <summary>
	/// Checks what a touch needs and reports the first failure: a missing object, an object
	/// inactive in the hierarchy, or no enabled collider.
	/// </summary>
	static GameObject Touchable(string path, string verb)
	{
		GameObject go = Engine.FindPath(path);
		string miss = null;
		if (go == null)
			miss = "not found";
		else if (!go.activeInHierarchy)
			miss = "inactive";
		else
		{
			Collider c = go.GetComponent<Collider>();
			if (c == null || !c.enabled)
				miss = "no collider";
		}
		if (miss == null)
			return go;
		Console.WriteLine("[Host] " + verb + " missed " + path + " (" + miss + ")");
		return null;
	}

	static void Touch(GameObject go, string message)
	{
		// Unity's bool conversion, so destroyed objects are skipped as well as null ones.
		if (go)
			go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
	}

	void Tap(string path)
	{
		GameObject go = Touchable(path, "tap");
		if (go == null)
			return;
		// Taps and drags always start at the screen centre, not at the object's position.
		Input.mousePosition = Centre();
		Touch(go, "OnTouchDown");
		Engine.Frame();
		// Down and up are sent on separate frames.
		Touch(go, "OnTouchUp");
		Engine.Frame();
	}

	void Drag(string path, float x, float y)
	{
		GameObject go = Touchable(path, "drag");
		if (go == null)
			return;
		Vector3 from = Centre();
		Vector3 to = new Vector3(x, y, 0f);
		Input.mousePosition = from;
		Touch(go, "OnTouchDown");
		Engine.Frame();
		for (int i = 1; i <= DragFrames; i++)
		{
			// Ten evenly spaced steps that end exactly at the target, since i = 10 gives t = 1.
			Input.mousePosition = Vector3.Lerp(from, to, (float)i / DragFrames);
			Touch(go, "OnTouchDrag");
			Engine.Frame();
		}
		Touch(go, "OnTouchUp");
		Engine.Frame();
	}

	void Swipe(float dx, float dy, float seconds)
	{
		Vector3 from = Centre();
		Vector3 to = from + new Vector3(dx, dy, 0f);
		// Assumes 60 frames per second: 0.25 s gives 15 frames, and any time that rounds to 0
		// frames still gets 1.
		int frames = Math.Max(1, (int)Math.Round(seconds * 60f));
		Input.mousePosition = from;
		// Unlike tap and drag, a swipe works through the button state and the pointer position,
		// not through messages to an object.
		Input.SetMouseButton(true);
		Engine.Frame();
		for (int i = 1; i <= frames; i++)
		{
			Input.mousePosition = Vector3.Lerp(from, to, (float)i / frames);
			Engine.Frame();
		}
		Input.SetMouseButton(false);
		Engine.Frame();
	}

	void Hit(string path, string otherPath, bool trigger)
	{
		GameObject go = Find(path);
		GameObject other = Find(otherPath);
		if (go == null || other == null)
			return;
		// The receiver gets the other object's Collider, which may be null.
		Collider collider = other.GetComponent<Collider>();
		if (trigger)
			go.SendMessage("OnTriggerEnter", collider, SendMessageOptions.DontRequireReceiver);
		else
			go.SendMessage("OnCollisionEnter", new Collision(collider), SendMessageOptions.DontRequireReceiver);
		Engine.Frame();
	}

	void Msg(string path, string id, string data)
	{
		GameObject go = Find(path);
		if (go == null)
			return;
		// MessageID names are matched with case, unlike key names, and SendMessage is called with
		// its default options, unlike Touch.
		go.SendMessage("MPMessageReceived", new Message((MessageID)Enum.Parse(typeof(MessageID), id), data));
	}

	void Send(string path, string method, string arg)
	{
		GameObject go = Find(path);
		if (go == null)
			return;
		// Without an argument only the method name is sent; otherwise Argument picks the value's
		// type.
		if (arg == null)
			go.SendMessage(method);
		else
			go.SendMessage(method, Argument(arg));
	}

	static object Argument(string s)
	{
		bool b;
		int i;
		float f;
		// Tried in the order bool, int, float, string: true becomes a bool, 3 an int, 3.5 a float,
		// and abc stays a string.
		if (bool.TryParse(s, out b))
			return b;
		if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
			return i;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
			return f;
		return s;
	}

	void Dump(string path)
	{
		if (path == null)
		{
			// The roots are copied to a list first, so the loop runs over a snapshot.
			foreach (GameObject root in Engine.SceneRoots.ToList())
				Dump(root, 0);
			return;
		}
		GameObject go = Find(path);
		if (go != null)
			Dump(go, 0);
	}

	static void Dump(GameObject go, int depth)
	{
		// Indents two spaces per level, marks objects that are inactive themselves with a leading
		// -, and quotes TextMesh text with newlines escaped.
		string line = new string(' ', depth * 2) + (go.activeSelf ? "" : "-") + go.name;
		TextMesh text = go.GetComponent<TextMesh>();
		if (text != null)
			line += " \"" + (text.text ?? "").Replace("\n", "\\n") + "\"";
		Console.WriteLine(line);
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; i++)
			Dump(t.GetChild(i).gameObject, depth + 1);
	}

	static void Prefs()
	{
		string file = Path.Combine(Application.persistentDataPath, "playerprefs.txt");
		if (!File.Exists(file))
		{
			Console.WriteLine("[Host] no prefs");
			return;
		}
		// Sorted ordinally, so the output order depends neither on the order in the file nor on
		// culture.
		foreach (string line in File.ReadAllLines(file).OrderBy(l => l, StringComparer.Ordinal))
			Console.WriteLine(line);
	}
}
