// Stand-in for the NGUI user interface library, not NGUI itself: widgets keep their text, sprite
// names, colours and sizes, and nothing is drawn. Sprites are names only (blank placeholders).
using System.Collections.Generic;
using UnityEngine;

public static class NGUIText
{
	public enum Alignment
	{
		Automatic,
		Left,
		Center,
		Right,
		Justified,
	}
}

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	/// <summary>
	/// A blank placeholder has no size of its own, so the widget keeps the size it has.
	/// </summary>
	public void MakePixelPerfect ()
	{
	}
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
	public NGUIText.Alignment alignment;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
}

public class UIProgressBar : MonoBehaviour
{
	public UIWidget foregroundWidget;
	float progress;

	public float value
	{
		get { return progress; }
		set { progress = value < 0 ? 0 : value > 1 ? 1 : value; }
	}
}

/// <summary>
/// Lays its active children out in one column, cellHeight apart.
/// </summary>
public class UIGrid : MonoBehaviour
{
	public float cellHeight = 100;
	public bool repositionNow;

	void Update ()
	{
		if (repositionNow)
			Reposition ();
	}

	public void Reposition ()
	{
		repositionNow = false;
		int i = 0;
		foreach (Transform child in transform)
			if (child.gameObject.activeSelf)
				child.localPosition = new Vector3 (0, -cellHeight * i++);
	}
}

public class UIScrollView : MonoBehaviour
{
	/// <summary>
	/// Nothing is drawn, so there is no scroll position to reset.
	/// </summary>
	public void ResetPosition ()
	{
	}
}

public class UIButton : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color pressed;
}

/// <summary>
/// Nothing is animated: playing forward sets the end value at once, playing in reverse the start value.
/// </summary>
public class TweenAlpha : MonoBehaviour
{
	public float from = 0;
	public float to = 1;

	public void PlayForward ()
	{
		GetComponent<UIWidget> ().alpha = to;
	}

	public void PlayReverse ()
	{
		GetComponent<UIWidget> ().alpha = from;
	}
}

public class TweenScale : MonoBehaviour
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public void PlayForward ()
	{
		transform.localScale = to;
	}

	public void PlayReverse ()
	{
		transform.localScale = from;
	}
}

/// <summary>
/// Reads Resources/Localization.txt: a "KEY,English" header, then one "key,text" line per key. A
/// missing key gives the key itself.
/// </summary>
public static class Localization
{
	static Dictionary<string, string> texts;

	public static string Get (string key)
	{
		if (texts == null) {
			texts = new Dictionary<string, string> ();
			TextAsset asset = Resources.Load<TextAsset> ("Localization");
			foreach (string line in asset.text.Split ('\n')) {
				int comma = line.IndexOf (',');
				if (comma > 0)
					texts [line.Substring (0, comma)] = line.Substring (comma + 1).TrimEnd ('\r');
			}
		}
		string text;
		return key != null && texts.TryGetValue (key, out text) ? text : key;
	}
}
