/*
 * Holds one currency definition from a JSON node, including the IDs of the currencies that limit
 * it or that it caps.
 */
using UnityEngine;
using SimpleJSON;

public class Currency
{
	public string CurrencyID;
	public string LimitByCurrencyID;
	public string CapacityOfCurrencyID;
	public double InitialAmount;
	public string IconSpriteName = string.Empty;

	private string name;


	public Currency (JSONNode Data)
	{
		CurrencyID = (string)Data ["currencyId"];
		name = (string)Data ["name"];
		LimitByCurrencyID = (string)Data ["limitByCurrencyId"];
		CapacityOfCurrencyID = (string)Data ["capacityOfCurrencyId"];
		InitialAmount = Data ["initialAmount"].AsDouble;
		// The icon name is built from the ID, so CurrencyID "2" gives "currency_icon_2".
		IconSpriteName = "currency_icon_" + CurrencyID;
	}
	public string Name
	{
		get
		{
			return Localization.Get(name);
		}
	}
}
