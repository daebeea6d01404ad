/*
 * Describes one store item, built either from explicit values or from a JSON node. Display text is
 * kept as localization keys and translated when read. DisplayName inserts the product amount, and
 * Description inserts one optional argument.
 */
using SimpleJSON;
using System;
using UnityEngine;

public class StoreProduct
{
	public string IconName;
	public string NameTap;
	public string Unit;
	public float Price;
	public string PriceWithUnit;
	public int Product;
	public bool Consumable;
	public bool OneTime;
	public string LockedBy;
	public bool IsTag;
	public Color TagColor;

	private string tagDesc;

	private string displayName;
	private string description;

	public StoreProduct ()
	{
	}

	public StoreProduct (string icon, string name, string display, string des, float price, int amount, bool consumable)
	{
		IconName = icon;
		NameTap = name;
		displayName = display;
		description = des;
		Price = price;
		Product = amount;
		Consumable = consumable;
	}

	public StoreProduct (JSONNode data)
	{
		IconName = (string)data ["IconName"];
		NameTap = (string)data ["NameTap"];
		displayName = (string)data ["DisplayName"];
		// "N/A" marks absent text and is stored as an empty string.
		if (displayName.Equals ("N/A"))
			displayName = string.Empty;
		Unit = (string)data ["Unit"];
		description = (string)data ["Description"];
		if (description.Equals ("N/A"))
			description = string.Empty;
		Price = data ["Price"].AsFloat;
		// A price string saved in PlayerPrefs under NameTap plus "Price" takes precedence.
		// Otherwise, unit "pill_1" shows the bare number, and any other unit is prefixed: Unit "$"
		// with Price 0.99 gives "$0.99".
		if (PlayerPrefs.HasKey (NameTap + "Price"))
			PriceWithUnit = PlayerPrefs.GetString (NameTap + "Price");
		else if (Unit.Equals ("pill_1"))
			PriceWithUnit = Price.ToString ();
		else
			PriceWithUnit = Unit + Price.ToString ();

		Product = data ["Product"].AsInt;
		Consumable = data ["Consumable"].AsBool;
		OneTime = data ["OneTime"].AsBool;
		LockedBy = (string)data ["LockedBy"];

		IsTag = data ["IsTag"].AsBool;
		// Only tagged products read a tag color and tag text. Other products keep the default
		// color and a null tagDesc.
		if (IsTag) {
			TagColor = GameConstants.UIColorDic [(string)data ["TagColor"]];
			tagDesc = (string)data ["TagDesc"];
		}
	}

	public string TagDesc{
		get {
			return Localization.Get (tagDesc);
		}
	}


	public string DisplayName {
		get {
			// Product fills the {0} placeholder, so amount 100 turns "x{0}" into "x100".
			return string.Format (Localization.Get (displayName), Product);
		}
	}

	public string Description {
		get {
			if (!description.Contains (","))
				return Localization.Get (description);
			// A comma separates the key from one argument: "desc_a,5" formats the translated
			// desc_a with "5". Any text after a second comma is ignored.
			string[] des = description.Split (',');
			return string.Format (Localization.Get (des [0]), des [1]);
		}
	}
}
