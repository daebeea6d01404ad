// The host's part: builds and loads the scene, runs the engine's frames and reads typed input.
//   <object path> <method> [int]   sends the message to the object, as a button would
//   wait <seconds>                 runs frames for that long
//   show [object path]             prints every visible label's text and sprite's name under it
//   quit                           ends, as does the end of input
using System;
using System.Text;
using UnityEngine;

public static class Program
{
	public static void Main ()
	{
		Scene.Build ();
		Engine.Load ();
		Engine.Frame (Engine.FrameTime);
		string line;
		while ((line = Console.ReadLine ()) != null && line.Trim () != "quit")
			Console.Write (Execute (line));
	}

	/// <summary>
	/// Runs one input line; answers what show prints, or an error.
	/// </summary>
	public static string Execute (string line)
	{
		string[] words = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return string.Empty;
		if (words [0] == "wait" && words.Length == 2) {
			Engine.Run (float.Parse (words [1], System.Globalization.CultureInfo.InvariantCulture));
			return string.Empty;
		}
		StringBuilder text = new StringBuilder ();
		if (words [0] == "show" && words.Length == 1) {
			foreach (GameObject root in Scene.Roots)
				Show (root.transform, root.name, 1, text);
			return text.ToString ();
		}
		string path = words [0] == "show" ? words [1] : words [0];
		GameObject target = Find (path);
		if (target == null)
			return "no object " + path + Environment.NewLine;
		if (words [0] == "show") {
			Show (target.transform, path, 1, text);
			return text.ToString ();
		}
		if (words.Length > 2)
			target.SendMessage (words [1], int.Parse (words [2]));
		else
			target.SendMessage (words [1]);
		Engine.Frame (Engine.FrameTime);
		return string.Empty;
	}

	/// <summary>
	/// The object at a path of names from a root of the scene, "UI/Bottom/Buildings".
	/// </summary>
	public static GameObject Find (string path)
	{
		foreach (GameObject root in Scene.Roots) {
			if (path == root.name)
				return root;
			Transform found = path.StartsWith (root.name + "/") ? root.transform.Find (path.Substring (root.name.Length + 1)) : null;
			if (found != null)
				return found.gameObject;
		}
		return null;
	}

	/// <summary>
	/// As in NGUI, a widget's alpha carries to the widgets below it; what has none left is not shown.
	/// </summary>
	static void Show (Transform t, string path, float alpha, StringBuilder text)
	{
		UIWidget widget = t.GetComponent<UIWidget> ();
		if (widget != null && widget.enabled)
			alpha *= widget.alpha;
		if (!t.gameObject.activeInHierarchy || alpha <= 0)
			return;
		UILabel label = t.GetComponent<UILabel> ();
		if (label != null && label.enabled)
			text.Append (path + ": " + label.text + Environment.NewLine);
		UISprite sprite = t.GetComponent<UISprite> ();
		if (sprite != null && sprite.enabled)
			text.Append (path + ": " + sprite.spriteName + Environment.NewLine);
		foreach (Transform child in t)
			Show (child, path + "/" + child.name, alpha, text);
	}
}
