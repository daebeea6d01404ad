/*
 * Holds one upgrade's cost and modifier in one currency from a JSON node. The effect and
 * effectExtra entries are kept as raw strings.
 */
using UnityEngine;
using SimpleJSON;

public class UpgradeCurrency
{	
	public string UpgradeID;
	public string CurrencyID;
	public string Effect;
	public string EffectExtra;
	public double Cost;
	public double UpgradeModifier;

	public UpgradeCurrency (string id, JSONNode Data)
	{
		UpgradeID = id;
		CurrencyID = (string)Data ["currencyId"];
		Cost = Data ["cost"].AsDouble;
		this.Effect = (string)Data ["effect"];
		this.EffectExtra = (string)Data ["effectExtra"];
		UpgradeModifier = Data ["modifier"].AsDouble;
	}
}
