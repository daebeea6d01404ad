using System.Collections.Generic;
using UnityEngine;

public static class GameConstants
{
	/// <summary>
	/// Named UI colours; store data names its tag colours by these keys.
	/// </summary>
	public static readonly Dictionary<string, Color> UIColorDic = new Dictionary<string, Color>
	{
		{ "brown", new Color(139f / 255f, 90f / 255f, 43f / 255f) },
		{ "red", new Color(220f / 255f, 50f / 255f, 50f / 255f) },
		{ "orange", new Color(1f, 150f / 255f, 0f) }
	};
}
