/*
 * Holds one clickable's per-click yield, cost and refund share in one currency. The clickable ID
 * is passed in separately from the JSON node.
 */
using UnityEngine;
using SimpleJSON;

public class ClickableCurrency
{
	public string ClickabelID;
	public string CurrencyID;
	public double BaseCPC;
	public double Cost;
	public double RefundPercentage;

	public ClickableCurrency (string id, JSONNode Data)
	{
		ClickabelID = id;
		CurrencyID = (string)Data ["currencyId"];
		BaseCPC = Data ["baseCpc"].AsDouble;
		Cost = Data ["cost"].AsDouble;
		RefundPercentage = Data ["refundPercentage"].AsDouble;
	}
}
