/*
 * Holds one building definition read from a JSON node. The name and description are stored as
 * localization keys, and the public properties translate them each time they are read.
 */
using UnityEngine;
using SimpleJSON;

public class Building
{
	public string BuildingID;

	private string name;
	private string description;

	public string IconSpriteName = string.Empty;
	public string Tier;
	public int Type;
	public bool OfflineActiveFlag;
	public int InitialAmount;
	public int MaximumInstance;
	public bool InstanceFlag;

	public Building (JSONNode Data)
	{
		BuildingID = (string)Data ["buildingId"];
		Tier = (string)Data ["category"];
		Type = Data ["type"].AsInt;
		name = (string)Data ["name"];
		description = (string)Data ["description"];
		OfflineActiveFlag = Data ["offlineActiveFlag"].AsBool;
		InitialAmount = Data ["initialAmount"].AsInt;
		MaximumInstance = Data ["maximumInstance"].AsInt;
		InstanceFlag = Data ["instanceFlag"].AsBool;
		// The ID must parse as an integer, or this throws. The integer is padded to two digits:
		// "7" gives "food07" and "12" gives "food12".
		IconSpriteName = "food" + int.Parse (BuildingID).ToString ("00");
	}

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
