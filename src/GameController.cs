using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts the game once the data is loaded, and buys buildings.
/// </summary>
public class GameController : MonoBehaviour
{
	#region variable

	public static GameController Instance;

	public bool isGameStarted;

	[SerializeField] private UICurrencyDisplay currencyDisplay;
	[SerializeField] private UICurrencyBar currencyBar;

	#endregion

	#region Monobehaviour Functions

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		MunerisController.Instance.Init();

		// The bar shows the main currency against the currency that limits it.
		Currency mainCurrency = DataCenter.Instance.CurrencyList["1"];
		currencyDisplay.SetupCurrencyDisplay(mainCurrency);
		currencyBar.SetupCurrencyDisplay(mainCurrency);

		isGameStarted = true;
	}

	#endregion

	#region Function

	/// <summary>
	/// Buys one unit at Cost x PriceModifier ^ owned in each currency, or plays "ButtonDisable"
	/// and spends nothing when one falls short.
	/// </summary>
	public void BuyBuilding(string buildingID)
	{
		DataCenter data = DataCenter.Instance;
		int owned = data.RBuildingList.ContainsKey(buildingID) ? data.RBuildingList[buildingID] : 0;
		Dictionary<string, double> price = data.BuildingPriceCalculation(buildingID, 1, owned, false);

		foreach (KeyValuePair<string, double> cost in price)
		{
			if (data.GetRCurrencyData(cost.Key) < cost.Value)
			{
				SoundManager.Instance.PlaySound("ButtonDisable");
				return;
			}
		}
		foreach (KeyValuePair<string, double> cost in price)
		{
			data.RCurrencyList[cost.Key] -= cost.Value;
		}
		data.RBuildingList[buildingID] = owned + 1;
		data.RefreshPerBuildingIncrease();

		UICurrencyDisplay.Instance.UpdateDisplayValueByUser(UICurrencyDisplay.Instance.StoredCurrency);
		InGameUIController.Instance.RefreshBuildingPanel();
		InGameUIController.Instance.RefreshUpgradePanel();
	}

	public void ShortCutBuyBuilding(string buildingID)
	{
		BuyBuilding(buildingID);
	}

	#endregion
}
