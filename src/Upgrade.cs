/*
 * Holds one upgrade definition from a JSON node, with an optional show condition. Category "3"
 * upgrades also register their target-to-upgrade pair in DataCenter.Instance.UpgradeUnlockedStyle.
 * The description is translated once at load into formatedDesc. FormatedDesc then fills that
 * template with a scaled display number.
 */
using UnityEngine;
using SimpleJSON;

public class Upgrade
{
	public string UpgradeID;
	public string Category;
	public int Association;
	public string AssociationID;
	public string Tier;
	public int Type;
	public ConditionType ShowCondition;
	public string TargetID;
	public int ConditionValue;
	public string NameFormatValue;
	public string SkinName;

	public double DescFormatValue;

	private string name;
	private string description;

	private string formatedDesc;

	public enum ConditionType
	{
		None,
		BuildingCount,
		BoughtUpgrade
	};


	public Upgrade (JSONNode Data)
	{
		UpgradeID = (string)Data ["upgradeId"];
		Category = (string)Data ["category"];
		Association = Data ["association"].AsInt;
		AssociationID = (string)Data ["associationId"];
		Tier = (string)Data ["associationCategory"];
		Type = Data ["type"].AsInt;
		name = (string)Data ["name"];
		NameFormatValue = (string)Data ["nameFormat"];
		description = (string)Data ["description"];
		DescFormatValue = Data ["descriptionFormat"].AsDouble;
		// This runs after description is assigned, so formatedDesc holds the translation as it
		// stood at load time.
		formatedDesc = Description;
		if (Data ["skinName"] != null)
			SkinName = Data ["skinName"].Value;
		else
			SkinName = null;
		// The type name is matched case-insensitively. Any exception in this block resets
		// ShowCondition to None and ConditionValue to 0 and logs the message.
		try {
			JSONNode c = Data ["condition"];
			ShowCondition = (ConditionType)System.Enum.Parse (typeof(ConditionType), c ["type"].Value, true);
			ConditionValue = c ["value"].AsInt;
			TargetID = (string)c ["targetId"];
			if (Category == "3")
				DataCenter.Instance.UpgradeUnlockedStyle.Add (TargetID, UpgradeID);
		} catch (System.Exception e) {
			ShowCondition = ConditionType.None;
			ConditionValue = 0;
			Debug.Log (e.Message);
		}
	}

	public string Name
	{
		get
		{
			return Localization.Get (name);
		}
	}

	public string Description
	{
		get
		{
			return Localization.Get (description);
		}
	}

	public string FormatedDesc
	{
		get
		{ 
			// Fills {0} with DescFormatValue times GameSetting.GetAllExtraBonus, as formatted by
			// MathUtil.GetDisplayNumber. The setter replaces the template, not the value.
			return string.Format (formatedDesc, MathUtil.GetDisplayNumber(DescFormatValue * GameSetting.GetAllExtraBonus, 4, true));
		}

		set
		{ 
			formatedDesc = value;
		}
	}
}
