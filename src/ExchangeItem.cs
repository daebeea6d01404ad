using System;
using UnityEngine;

/// <summary>
/// An exchange row: the amount of currency "1" given for its price in pills.
/// </summary>
public class ExchangeItem : StoreItem
{
	[SerializeField] private UILabel lblAmount;

	public void PresetItem(string amount, string price, Action<int> callback, int id, bool consumable)
	{
		lblAmount.text = amount;
		lblPrice.text = price;
		pressCallback = callback;
		itemID = id;
	}

	public void ResetDesc(string amount)
	{
		lblAmount.text = amount;
	}
}
