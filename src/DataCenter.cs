using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Holds the game data read from Resources/GameData and what the player has: currency amounts,
/// buildings owned, upgrades bought and the effects those upgrades give.
/// </summary>
public class DataCenter : MonoBehaviour
{
	#region variable

	public static DataCenter Instance;

	public Dictionary<string, Currency> CurrencyList = new Dictionary<string, Currency>();
	public Dictionary<string, Building> BuildingList = new Dictionary<string, Building>();
	public Dictionary<string, List<BuildingCurrency>> BuildingCurrencyList = new Dictionary<string, List<BuildingCurrency>>();
	public Dictionary<string, List<ClickableCurrency>> ClickableCurrencyList = new Dictionary<string, List<ClickableCurrency>>();
	public Dictionary<string, Upgrade> UpgradeList = new Dictionary<string, Upgrade>();
	public Dictionary<string, List<UpgradeCurrency>> UpgradeCurrencyList = new Dictionary<string, List<UpgradeCurrency>>();
	/// <summary>
	/// Maps an upgrade to the style upgrade that buying it unlocks.
	/// </summary>
	public Dictionary<string, string> UpgradeUnlockedStyle = new Dictionary<string, string>();
	public List<SelfClass.Achievement> AchievementList;

	public List<StoreProduct> IAPPrice;
	public List<StoreProduct> ExchangeRate;
	public Dictionary<int, StoreProduct> SuperCharge;

	public Dictionary<string, double> RCurrencyList = new Dictionary<string, double>();
	public Dictionary<string, int> RBuildingList = new Dictionary<string, int>();
	public Dictionary<string, int> RUpgradeList = new Dictionary<string, int>();

	/// <summary>
	/// Building id, then currency id, to the effect that bought upgrades give; the same for clickables.
	/// </summary>
	public Dictionary<string, Dictionary<string, Effect>> BuildingEffectList = new Dictionary<string, Dictionary<string, Effect>>();
	public Dictionary<string, Dictionary<string, Effect>> ClickableEffectList = new Dictionary<string, Dictionary<string, Effect>>();
	/// <summary>
	/// Building id, then currency id, to the income of one unit, for buildings that upgrades changed.
	/// </summary>
	public Dictionary<string, Dictionary<string, double>> PerBuildingIncrease = new Dictionary<string, Dictionary<string, double>>();

	private JSONNode gameData;

	#endregion

	#region Monobehaviour Functions

	void Awake()
	{
		// Set first: parsing a style upgrade writes to UpgradeUnlockedStyle through Instance.
		Instance = this;
		gameData = JSON.Parse(Resources.Load<TextAsset>("GameData").text);

		foreach (JSONNode node in gameData["currencies"].Children)
		{
			Currency currency = new Currency(node);
			CurrencyList.Add(currency.CurrencyID, currency);
			// UICurrencyDisplay saves the amounts shown as "CURRENCY_SAVE" + id.
			double saved;
			string key = "CURRENCY_SAVE" + currency.CurrencyID;
			RCurrencyList.Add(currency.CurrencyID, PlayerPrefs.HasKey(key) && double.TryParse(PlayerPrefs.GetString(key), out saved) ? saved : currency.InitialAmount);
		}
		foreach (JSONNode node in gameData["buildings"].Children)
		{
			Building building = new Building(node);
			BuildingList.Add(building.BuildingID, building);
			BuildingCurrencyList.Add(building.BuildingID, ParseList(node["currencies"], c => new BuildingCurrency(building.BuildingID, c)));
			RBuildingList.Add(building.BuildingID, building.InitialAmount);
		}
		foreach (JSONNode node in gameData["clickables"].Children)
		{
			string id = (string)node["clickableId"];
			ClickableCurrencyList.Add(id, ParseList(node["currencies"], c => new ClickableCurrency(id, c)));
		}
		foreach (JSONNode node in gameData["upgrades"].Children)
		{
			Upgrade upgrade = new Upgrade(node);
			UpgradeList.Add(upgrade.UpgradeID, upgrade);
			UpgradeCurrencyList.Add(upgrade.UpgradeID, ParseList(node["currencies"], c => new UpgradeCurrency(upgrade.UpgradeID, c)));
		}
		AchievementList = ParseList(gameData["achievements"], node => new SelfClass.Achievement(node));

		RestoreStoreData();
	}

	#endregion

	#region Function

	/// <summary>
	/// Builds the store lists again, so that prices saved since are shown.
	/// </summary>
	public void RestoreStoreData()
	{
		IAPPrice = ParseList(gameData["iap"], node => new StoreProduct(node));
		ExchangeRate = ParseList(gameData["exchange"], node => new StoreProduct(node));
		SuperCharge = new Dictionary<int, StoreProduct>();
		foreach (StoreProduct product in ParseList(gameData["supercharge"], node => new StoreProduct(node)))
			SuperCharge.Add(SuperCharge.Count, product);
	}

	private static List<T> ParseList<T>(JSONNode nodes, Func<JSONNode, T> parse)
	{
		List<T> list = new List<T>();
		foreach (JSONNode node in nodes.Children)
			list.Add(parse(node));
		return list;
	}

	public double GetRCurrencyData(string currencyID)
	{
		double amount;
		return currencyID != null && RCurrencyList.TryGetValue(currencyID, out amount) ? amount : 0;
	}

	/// <summary>
	/// The income of one unit of the building: what upgrades made of it, else its base CPS.
	/// </summary>
	public double GetPerBuildingIncrease(string buildingID, string currencyID)
	{
		if (PerBuildingIncrease.ContainsKey(buildingID) && PerBuildingIncrease[buildingID].ContainsKey(currencyID))
			return PerBuildingIncrease[buildingID][currencyID];
		return GetBaseCPS(buildingID, currencyID);
	}

	private double GetBaseCPS(string buildingID, string currencyID)
	{
		BuildingCurrency currency = BuildingCurrencyList[buildingID].Find(c => c.CurrencyID == currencyID);
		return currency == null ? 0 : currency.BaseCPS;
	}

	/// <summary>
	/// Income per second of the buildings owned, before the supercharge bonus.
	/// </summary>
	public double GetBasicBuildingIncrease(string currencyID)
	{
		double increase = 0;
		foreach (KeyValuePair<string, int> owned in RBuildingList)
			increase += owned.Value * GetPerBuildingIncrease(owned.Key, currencyID);
		return increase;
	}

	public double GetTotalIncreae(string currencyID)
	{
		return GetBasicBuildingIncrease(currencyID) * GameSetting.GetAllExtraBonus;
	}

	public double GetClickableIncreasePerTap(string clickableID, string currencyID)
	{
		double baseCPC = ClickableCurrencyList[clickableID].Find(c => c.CurrencyID == currencyID).BaseCPC;
		if (ClickableEffectList.ContainsKey(clickableID) && ClickableEffectList[clickableID].ContainsKey(currencyID))
			return ApplyEffect(ClickableEffectList[clickableID][currencyID], baseCPC);
		return baseCPC;
	}

	/// <summary>
	/// Price per currency of amount units when baseCount are owned: the sum of
	/// Cost x PriceModifier ^ (baseCount + i). The game only prices purchases, never a sale.
	/// </summary>
	public Dictionary<string, double> BuildingPriceCalculation(string buildingID, int amount, int baseCount, bool isSell)
	{
		Dictionary<string, double> price = new Dictionary<string, double>();
		foreach (BuildingCurrency currency in BuildingCurrencyList[buildingID])
		{
			double sum = 0;
			for (int i = 0; i < amount; i++)
				sum += currency.Cost * Math.Pow(currency.PriceModifier, baseCount + i);
			price.Add(currency.CurrencyID, sum);
		}
		return price;
	}

	/// <summary>
	/// Works out the per-unit income of every building that upgrades changed. Extra effects count
	/// what is owned, so this runs again after each purchase.
	/// </summary>
	public void RefreshPerBuildingIncrease()
	{
		foreach (KeyValuePair<string, Dictionary<string, Effect>> building in BuildingEffectList)
		{
			if (!PerBuildingIncrease.ContainsKey(building.Key))
				PerBuildingIncrease.Add(building.Key, new Dictionary<string, double>());
			foreach (KeyValuePair<string, Effect> effect in building.Value)
				PerBuildingIncrease[building.Key][effect.Key] = ApplyEffect(effect.Value, GetBaseCPS(building.Key, effect.Key));
		}
	}

	/// <summary>
	/// (base + Addend) x Multiples + the sum of the extra effects.
	/// </summary>
	private static double ApplyEffect(Effect effect, double baseValue)
	{
		double value = (baseValue + effect.Addend) * effect.Multiples;
		foreach (EffectExtra extra in effect.ExtraEffect)
			value += extra.Extra;
		return value;
	}

	/// <summary>
	/// What an EffectExtra of this type counts: buildings owned, or upgrades bought.
	/// </summary>
	public static Dictionary<string, int> GetListByIDType(ListIDType type)
	{
		return type == ListIDType.Building ? Instance.RBuildingList : Instance.RUpgradeList;
	}

	#endregion
}
