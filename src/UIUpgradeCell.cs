/*
 * Fills one row of the upgrade list and handles its buy button. SetupCell stores the upgrade and
 * its currency costs, then picks an icon and a price. For style upgrades (category "3") it sets
 * the button to an in-use, switch or locked state. PressBuy either applies a style to one of five
 * appearance slots, or checks every cost, asks ActionController to buy and refreshes the panels.
 * CheckIsCurrentStyle compares the upgrade with the styles held in GameSetting.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIUpgradeCell : MonoBehaviour 
{
	[SerializeField] private UILabel	lblName;
	[SerializeField] private UILabel 	lblDesc;
	[SerializeField] private UILabel 	lblPrice;
	[SerializeField] private UISprite 	spIcon;
	[SerializeField] private UISprite 	btnBuy;

	private string 						upgradeID;
	private Upgrade 					storedUpgrade;
	/// <summary>
	/// Taken from SetupCell's canBuy. For style rows it decides whether a press switches the style
	/// or only plays the disabled sound.
	/// </summary>
	private bool						canBuyUpgrade 			= true;
	private List<UpgradeCurrency> 		upgradeCurrencyList 	= new List<UpgradeCurrency>();

    public string UpgradeID
    {
        get
        {
            return upgradeID;
        }
    }

    public UILabel LblName
    {
        get
        {
            return lblName;
        }

        set
        {
            lblName = value;
        }
    }

    public UILabel LblDesc
    {
        get
        {
            return lblDesc;
        }

        set
        {
            lblDesc = value;
        }
    }

    public void SetupCell(Upgrade cellInfo, bool canBuy = true)
	{
		storedUpgrade				= cellInfo;
		upgradeID 					= cellInfo.UpgradeID;
		upgradeCurrencyList 		= DataCenter.Instance.UpgradeCurrencyList[cellInfo.UpgradeID];

		if (spIcon)
		{
			// The category picks the sprite: "1" and "3" build names from the skin, "2" uses a
			// fixed sprite, and any other category uses the upgrade ID.
			if (cellInfo.Category   == "1")
			{
				spIcon.spriteName 		= "icon_" + cellInfo.SkinName;
			}
			else if (cellInfo.Category      == "2")
			{
				spIcon.spriteName 		= "up_stomach";
			}
			else if (cellInfo.Category      == "3")
			{
				spIcon.spriteName 		= "style_" + cellInfo.SkinName;
			}
			else
			{
				spIcon.spriteName 		= "icon_upgrade_" + upgradeID;
			}
            spIcon.MakePixelPerfect();
		}

		// The name is a format string filled in with NameFormatValue.
		lblName.text 					= string.Format(cellInfo.Name, cellInfo.NameFormatValue);
		lblDesc.text 					= cellInfo.FormatedDesc;

		if (lblPrice)
		{
			// The price is the cost in currency "1" when the list has one; otherwise it is the
			// highest listed cost, or 0 for an empty list. For costs {"2": 50, "1": 20} the price
			// is 20.
			double costValue 				= 0;
			foreach (UpgradeCurrency upgradeCurrency in upgradeCurrencyList)
			{
				if (upgradeCurrency.CurrencyID 			== "1")
				{
					costValue 						= upgradeCurrency.Cost;
					break;
				}
				else
				{
					if (upgradeCurrency.Cost 				> costValue)
					{
						costValue 						= upgradeCurrency.Cost;
					}
				}
			}
			lblPrice.text 					= MathUtil.GetDisplayNumber(costValue, 3, true);
		}

		canBuyUpgrade					= canBuy;

		if (btnBuy)
		{
			// For style rows, a false canBuy gives a brown locked button and a tinted icon. A true
			// canBuy gives a disabled in-use button with brown text when the style is current, and
			// a red switch button otherwise.
			if (cellInfo.Category == "3")
			{
				if (canBuy)
				{
					spIcon.color = Color.white;
					bool isCurrent = CheckIsCurrentStyle();
					if (isCurrent)
					{
						lblPrice.color = GameConstants.UIColorDic["brown"];
						lblPrice.text = Localization.Get("txt_in_use");
						
						btnBuy.spriteName = "btn_blankC";
                        btnBuy.MakePixelPerfect();
						btnBuy.color = Color.white;
						btnBuy.enabled = false;
					}
					else
					{
						btnBuy.enabled = true;
						lblPrice.text = Localization.Get("txt_switch");
						lblPrice.color = Color.white;
						
						btnBuy.spriteName = "btn_blankC_shd";
						btnBuy.MakePixelPerfect();
						btnBuy.color = GameConstants.UIColorDic["red"];
					}
				}
				else
				{
					btnBuy.enabled = true;
					btnBuy.spriteName = "btn_blankC";
					btnBuy.MakePixelPerfect();
					btnBuy.color = GameConstants.UIColorDic["brown"];
					spIcon.color = GameConstants.UIColorDic["brown"];
					lblPrice.text = Localization.Get("txt_locked");
					lblPrice.color = Color.white;
				}
			}
		}
	}

	public bool CheckIsCurrentStyle()
	{
		string currentStyle = string.Empty;
		// AssociationID selects the slot: 1 BG, 2 Clothes, 3 Desk, 4 Chair, 5 Plate. "6" stands
		// for the default set and counts as current only when all five slots hold their defaults.
		// Any other ID is never current.
		switch (storedUpgrade.AssociationID)
		{
		case "1" :
			currentStyle = GameSetting.StyleBG;
			break;
		case "2" :
			currentStyle = GameSetting.StyleClothes;
			break;
		case "3" :
			currentStyle = GameSetting.StyleDesk;
			break;
		case "4" :
			currentStyle = GameSetting.StyleChair;
			break;
		case "5" :
			currentStyle = GameSetting.StylePlate;
			break;
		case "6" :
			if (GameSetting.StyleBG == "bg1" &&
				GameSetting.StyleClothes == "style1" &&
				GameSetting.StyleDesk == "desk1" &&
				GameSetting.StyleChair == "chair1" &&
				GameSetting.StylePlate == "plate1")
			{
				return true;
			}
			return false;
		default :
			return false;
		}
		if (currentStyle == storedUpgrade.SkinName) return true;
		return false;
	}

	public void PressBuy()
	{
		// Check requirement
		UpgradePanel upgradePanel 		= InGameUIController.Instance.UpgradePanel;

		if (storedUpgrade.Category 			== "3")
		{
			if (canBuyUpgrade)
			{
				// Pressing the style that is already in use does nothing.
				if (CheckIsCurrentStyle())
				{
					Debug.Log("Current style!");
					return;
				}
				switch (storedUpgrade.AssociationID)
				{
				case "1" :
					GameSetting.StyleBG = storedUpgrade.SkinName;
					InGameUIController.Instance.SetStyle(StyleType.BG);
					break;
				case "2" :
					GameSetting.StyleClothes = storedUpgrade.SkinName;
					InGameUIController.Instance.SetStyle(StyleType.Clothes);
					break;
				case "3" :
					GameSetting.StyleDesk = storedUpgrade.SkinName;
					InGameUIController.Instance.SetStyle(StyleType.Desk);
					break;
				case "4" :
					GameSetting.StyleChair = storedUpgrade.SkinName;
					InGameUIController.Instance.SetStyle(StyleType.Chair);
					break;
				case "5" :
					GameSetting.StylePlate = storedUpgrade.SkinName;
					InGameUIController.Instance.SetStyle(StyleType.Plate);
					break;
				case "6" :
					GameSetting.StyleBG = "bg1";
					GameSetting.StyleClothes = "style1";
					GameSetting.StyleDesk = "desk1";
					GameSetting.StyleChair = "chair1";
					GameSetting.StylePlate = "plate1";
					// The default-set entry writes every slot's default and restores all styles in
					// one call.
					InGameUIController.Instance.ResumeStyle();
                    break;
				// An unknown AssociationID returns before the panel is rebuilt.
				default : return;
				}
				// Rebuilding the whole panel moves the in-use and switch states to match the new
				// choice.
				upgradePanel.SetupUpgradePanel(DataCenter.Instance.UpgradeList, false);
			}
			else
			{
				SoundManager.Instance.PlaySound("ButtonDisable");
				Debug.Log("Locked: " + lblDesc.text);
			}
		}
		else
		{
			List<UpgradeCurrency> inputCurrency 		= DataCenter.Instance.UpgradeCurrencyList[upgradeID];

			// Every listed currency must cover its cost; the first one that falls short plays the
			// disabled sound, and nothing is bought.
			foreach (UpgradeCurrency currency in inputCurrency)
			{
				if (DataCenter.Instance.RCurrencyList[currency.CurrencyID] < currency.Cost)
				{
					Debug.Log("Not enough currency : " + currency.CurrencyID);
					SoundManager.Instance.PlaySound("ButtonDisable");
					return;
				}
			}
			string category = DataCenter.Instance.UpgradeList[upgradeID].Category;
			// Stops here when the purchase is refused, so the skin, popup and refreshes are skipped.
			if (!ActionController.Instance.BuyUpgrade(upgradeID)) return;
			if (category == "1" && storedUpgrade.SkinName != null) 
			{
				CharacterControl.Instance.SetHandSkin(storedUpgrade.SkinName);
			}

			// Some purchases unlock a style upgrade. Its skin and slot are stored in UnlockPopup's
			// static fields before the popup is shown.
			if (DataCenter.Instance.UpgradeUnlockedStyle.ContainsKey(upgradeID))
            {
                Upgrade upgrade = DataCenter.Instance.UpgradeList[DataCenter.Instance.UpgradeUnlockedStyle[upgradeID]];
                UnlockPopup.UnlockItem = upgrade.SkinName;
                UnlockPopup.UnlockType = upgrade.AssociationID;
                PopupController.Instance.ShowUnlockPopup("style_" + upgrade.SkinName, upgrade.Name);
            }
			InGameUIController.Instance.RefreshBuildingPanel();
			InGameUIController.Instance.RefreshUpgradePanel();
			// The category is read again after the purchase and refreshes, so the cell update
			// below follows what UpgradeList holds for this ID at that point.
			category						= DataCenter.Instance.UpgradeList[upgradeID].Category;
			if (category					== "1")
			{
				// Category 1 updates the current and next cells of group 1 and rebuilds the list;
				// category 2 only updates its cells.
				upgradePanel.SetupCurrentAndNextCell(1);
				upgradePanel.SetupUpgradePanel(DataCenter.Instance.UpgradeList, false);
			}
			else if (category 				== "2")
			{
				upgradePanel.SetupCurrentAndNextCell(2);
			}
		}
	}
}
