/*
 * Holds one building's cost, base per-second output, refund share and price modifier in one
 * currency, parsed from a JSON node. The building ID comes from the caller, not from the node.
 */
using UnityEngine;
using SimpleJSON;

public class BuildingCurrency
{
	public string BuildingID;
	public string CurrencyID;
	public double BaseCPS;
	public double Cost;
	public double RefundPercentage;
	public double PriceModifier;

	public BuildingCurrency (string id, JSONNode Data)
	{
		BuildingID = id;
		CurrencyID = (string)Data ["currencyId"];
		BaseCPS = Data ["baseCps"].AsDouble;
		Cost = Data ["cost"].AsDouble;
		RefundPercentage = Data ["refundPercentage"].AsDouble;
		PriceModifier = Data ["priceModifier"].AsDouble;
	}
}
