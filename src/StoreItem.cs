using System;
using UnityEngine;

/// <summary>
/// A store row: icon, name, description, price, and a tag when the product has one. Its button
/// calls back with the row's index.
/// </summary>
public class StoreItem : MonoBehaviour
{
	#region variable

	[SerializeField] private UISprite spIcon;
	[SerializeField] private UILabel lblName;
	[SerializeField] private UILabel lblDesc;
	[SerializeField] protected UILabel lblPrice;
	[SerializeField] private UISprite spUnit;
	[SerializeField] private UISprite spTag;
	[SerializeField] private UILabel lblTag;

	protected Action<int> pressCallback;
	protected int itemID;

	#endregion

	#region properties

	public int ItemID
	{
		get { return itemID; }
	}

	#endregion

	#region Function

	public void PresetItem(string icon, string name, string desc, string price, Action<int> callback, int id,
	                       string unit, bool consumable, bool isPurchased, string priceWithUnit)
	{
		PresetItem(icon, name, desc, price, callback, id, unit, consumable, isPurchased, priceWithUnit, Color.white, false, string.Empty);
	}

	/// <summary>
	/// A price in pills ("pill_1") shows the pill sprite beside the number; a product that is
	/// bought and not consumable shows as purchased.
	/// </summary>
	public void PresetItem(string icon, string name, string desc, string price, Action<int> callback, int id,
	                       string unit, bool consumable, bool isPurchased, string priceWithUnit,
	                       Color tagColor, bool isTag, string tagDesc)
	{
		spIcon.spriteName = icon;
		lblName.text = name;
		lblDesc.text = desc;
		lblPrice.text = isPurchased && !consumable ? Localization.Get("txt_purchased") : priceWithUnit;
		spUnit.gameObject.SetActive(unit == "pill_1");
		spUnit.spriteName = unit;

		spTag.gameObject.SetActive(isTag);
		spTag.color = tagColor;
		lblTag.text = tagDesc;

		pressCallback = callback;
		itemID = id;
	}

	public void PressBuy()
	{
		pressCallback(itemID);
	}

	#endregion
}
