using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's spending actions: upgrades, currency exchange and supercharges.
/// </summary>
public class ActionController : MonoBehaviour
{
	#region variable

	public static ActionController Instance;

	/// <summary>
	/// Taps in the running second, and in the last whole one; Timer moves one to the other.
	/// </summary>
	public static int UserClickCount;
	public static int UserClickCountPerSce;

	#endregion

	#region Monobehaviour Functions

	void Awake()
	{
		Instance = this;
	}

	#endregion

	#region Function

	/// <summary>
	/// Refuses an upgrade bought already or not affordable in every listed currency; otherwise
	/// spends, records it bought and applies its effects.
	/// </summary>
	public bool BuyUpgrade(string upgradeID)
	{
		DataCenter data = DataCenter.Instance;
		if (data.RUpgradeList.ContainsKey(upgradeID)) return false;

		List<UpgradeCurrency> costs = data.UpgradeCurrencyList[upgradeID];
		foreach (UpgradeCurrency cost in costs)
		{
			if (data.GetRCurrencyData(cost.CurrencyID) < cost.Cost) return false;
		}
		foreach (UpgradeCurrency cost in costs)
		{
			data.RCurrencyList[cost.CurrencyID] -= cost.Cost;
		}
		data.RUpgradeList.Add(upgradeID, 1);

		Upgrade upgrade = data.UpgradeList[upgradeID];
		foreach (UpgradeCurrency cost in costs)
		{
			ApplyUpgradeEffect(upgrade, cost);
		}
		data.RefreshPerBuildingIncrease();
		return true;
	}

	/// <summary>
	/// Each currency row of an upgrade changes the income in that currency of the associated
	/// building (association 1) or clickable (2): Effect names what the modifier changes,
	/// "Multiples" or "Addend"; EffectExtra ("Building:0", a list type and ids) adds an extra
	/// effect of modifier per object counted.
	/// </summary>
	private void ApplyUpgradeEffect(Upgrade upgrade, UpgradeCurrency upgradeCurrency)
	{
		Dictionary<string, Dictionary<string, Effect>> effects = upgrade.Association == 1
			? DataCenter.Instance.BuildingEffectList : DataCenter.Instance.ClickableEffectList;
		if (!effects.ContainsKey(upgrade.AssociationID))
			effects.Add(upgrade.AssociationID, new Dictionary<string, Effect>());
		if (!effects[upgrade.AssociationID].ContainsKey(upgradeCurrency.CurrencyID))
			effects[upgrade.AssociationID].Add(upgradeCurrency.CurrencyID, new Effect());
		Effect effect = effects[upgrade.AssociationID][upgradeCurrency.CurrencyID];

		if (upgradeCurrency.Effect == "Multiples")
		{
			effect.Multiples *= upgradeCurrency.UpgradeModifier;
		}
		else if (upgradeCurrency.Effect == "Addend")
		{
			effect.Addend += upgradeCurrency.UpgradeModifier;
		}
		if (!string.IsNullOrEmpty(upgradeCurrency.EffectExtra))
		{
			string[] extra = upgradeCurrency.EffectExtra.Split(':');
			effect.ExtraEffect.Add(new EffectExtra((ListIDType)Enum.Parse(typeof(ListIDType), extra[0]),
				upgradeCurrency.UpgradeModifier, extra[1].Split(',')));
		}
	}

	/// <summary>
	/// Pays the row's price in premium currency "2" for Product x max(1, basic income) of "1",
	/// the amount the exchange row shows.
	/// </summary>
	public void CurrencyExchange(int i)
	{
		DataCenter data = DataCenter.Instance;
		StoreProduct product = data.ExchangeRate[i];
		if (!PayPremium(product.Price)) return;
		data.RCurrencyList["1"] += product.Product * Math.Max(1, data.GetBasicBuildingIncrease("1"));
	}

	/// <summary>
	/// A supercharge priced in pills is paid in premium currency here; any other goes to the store.
	/// </summary>
	public void SuperCharge(int i)
	{
		StoreProduct product = DataCenter.Instance.SuperCharge[i];
		if (product.Unit != "pill_1")
		{
			MunerisController.Instance.PurchareSuperCharge(i);
			return;
		}
		if (!PayPremium(product.Price)) return;
		BonusEffect.Instance.ExecuteSuperCharge(i);
	}

	private bool PayPremium(double price)
	{
		if (DataCenter.Instance.GetRCurrencyData("2") < price)
		{
			SoundManager.Instance.PlaySound("ButtonDisable");
			return false;
		}
		DataCenter.Instance.RCurrencyList["2"] -= price;
		return true;
	}

	#endregion
}
