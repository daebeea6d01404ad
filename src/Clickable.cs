/*
 * Holds one clickable definition read from a JSON node, including its click speed limit and
 * starting amount.
 */
using UnityEngine;
using SimpleJSON;

public class Clickable
{
	public string ClickableID;

	private string name;
	private string description;

	public int Type;
	public string Tier;
	public int ClickSpeedLimiter;
	public int InitialAmount;

	public Clickable (JSONNode Data)
	{
		ClickableID = (string)Data ["clickableId"];
		Type = Data ["type"].AsInt;
		Tier = (string)Data ["category"];
		name = (string)Data ["name"];
		description = (string)Data ["description"];
		ClickSpeedLimiter = Data ["clickSpeedLimiter"].AsInt;
		InitialAmount = Data ["initialAmount"].AsInt;
	}

	/// <summary>
	/// The name and description fields keep the raw keys, and Localization.Get translates them on
	/// every read.
	/// </summary>
	public string Name
	{
		get
		{
			return Localization.Get(name);
		}
	}

	public string Description
	{
		get
		{
			return Localization.Get(description);
		}
	}
}
