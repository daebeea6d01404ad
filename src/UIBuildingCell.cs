/*
 * Displays one building in the shop list: its icon, name, owned count times per-unit income, and
 * the price of the next unit. All of these are read from DataCenter when SetupCell or Refresh
 * runs. Every half second, Update writes a progress value to its own bar and, when linked, to the
 * shortcut cell's bar, colouring both green at 1 or more and red below. PressBuy forwards the
 * stored building ID to GameController.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBuildingCell : MonoBehaviour
{
    #region variable

    /// <summary>
    /// The time between progressBar update
    /// </summary>
    private const float updateProgressBarTime = 0.5f;

    [SerializeField]
    private UILabel lblName;
    [SerializeField]
    private UILabel lblUnitGain;
    [SerializeField]
    private UILabel lblTotalGain;
    [SerializeField]
    private UILabel lblPrice;
    [SerializeField]
    private UISprite spIcon;
    [SerializeField]
    private UIProgressBar progressBar;

    /// <summary>
    /// Set by SetupCell; Refresh and PressBuy read it, so SetupCell must run first.
    /// </summary>
    private Building storedBuilding;
    /// <summary>
    /// Optional link assigned from outside; Update mirrors progress to it only when it is present.
    /// </summary>
    private UIBuildingShortCutCell shortCutCell;

    /// <summary>
    /// Seconds since the last progress update; reset to 0 each time it passes 0.5.
    /// </summary>
    private float timeCount;

    #endregion

    #region properties

    public UISprite SpIcon
    {
        get
        {
            return spIcon;
        }
    }

    public UIProgressBar ProgressBar
    {
        get
        {
            return progressBar;
        }
    }

    public Building StoredBuilding
    {
        get { return storedBuilding; }
    }

    public UIBuildingShortCutCell ShortCutCell
    {
        get { return shortCutCell; }
        set { shortCutCell = value; }
    }

    #endregion

    #region Monobehaviour Functions

    void Start()
    {
        
    }

    void Update()
    {
        if (progressBar != null)
        {
            timeCount += Time.deltaTime;

            if (timeCount > updateProgressBarTime)
            {
                timeCount = 0;
                float process = 1;
                progressBar.value = process;

                if (process >= 1)
                {
                    progressBar.foregroundWidget.color = Color.green;
                }
                else
                {
                    progressBar.foregroundWidget.color = Color.red;
                }

                if (shortCutCell)
                {
                    shortCutCell.ProgressBar.value = process;
                    if (process >= 1)
                    {
                        shortCutCell.ProgressBar.foregroundWidget.color = Color.green;
                    }
                    else
                    {
                        shortCutCell.ProgressBar.foregroundWidget.color = Color.red;
                    }
                }
            }
        }
    }

    #endregion

    #region Function

    public void Refresh()
    {
        SetupCell(storedBuilding);
    }

    public void SetupCell(Building buildingScript)
    {
        storedBuilding = buildingScript;

        // MakePixelPerfect resizes the icon to the new sprite's native size.
        spIcon.spriteName = storedBuilding.IconSpriteName;
        
        spIcon.MakePixelPerfect();

        // Only the building's first currency entry is used, as the fallback income.
        BuildingCurrency currencyDataScript = DataCenter.Instance.BuildingCurrencyList[buildingScript.BuildingID][0];

        // Buildings absent from RBuildingList count as owned zero times.
        int baseCount = 0;

        if (DataCenter.Instance.RBuildingList.ContainsKey(buildingScript.BuildingID))
        {
            baseCount = DataCenter.Instance.RBuildingList[buildingScript.BuildingID];
        }

        double baseCPS = 0;

        // A per-building increase in currency "1" overrides the base CPS from the currency data
        // when one exists.
        if (DataCenter.Instance.PerBuildingIncrease.ContainsKey(buildingScript.BuildingID) && DataCenter.Instance.PerBuildingIncrease[buildingScript.BuildingID].ContainsKey("1"))
        {
            baseCPS = DataCenter.Instance.PerBuildingIncrease[buildingScript.BuildingID]["1"];
        }
        else
        {
            baseCPS = currencyDataScript.BaseCPS;
        }

        // E.g. 3 owned, a per-unit value of 2 and a total bonus of 1.5 read "3 x ", then 3
        // formatted by GetDisplayNumber, then "/sec"; the count is not multiplied in.
        lblUnitGain.text = baseCount.ToString() + " x " + MathUtil.GetDisplayNumber(
            baseCPS * GameSetting.GetAllExtraBonus, 3, true) + "/sec";
        lblUnitGain.enabled = true;

        // Unowned buildings are tinted brown.
        if (baseCount > 0)
        {
            spIcon.color = Color.white;
        }
        else
        {
            spIcon.color = GameConstants.UIColorDic["brown"];
        }

        lblName.text = buildingScript.Name;

        Dictionary<string, double> priceDic = GetRealTimeBuildingPrice(buildingScript.BuildingID);

        // Only the currency "1" entry of the price dictionary is shown.
        lblPrice.text = MathUtil.GetDisplayNumber(priceDic["1"], 3, true);
    }

    public void PressBuy()
    {
        GameController.Instance.BuyBuilding(storedBuilding.BuildingID);
    }

    /// <summary>
    /// Passes the building ID, 1, the owned count (0 for unknown IDs) and false to DataCenter's
    /// price calculation.
    /// </summary>
    private Dictionary<string, double> GetRealTimeBuildingPrice(string buildingID)
    {
        int baseCount = 0;

        if (DataCenter.Instance.RBuildingList.ContainsKey(buildingID))
        {
            baseCount = DataCenter.Instance.RBuildingList[buildingID];
        }

        return DataCenter.Instance.BuildingPriceCalculation(buildingID, 1, baseCount, false);
    }

    #endregion
}
