/*
 * A compact buy button tied to a UIBuildingCell that copies the cell's icon and shows the owned
 * count, with optional name, cost and income labels. Each press buys through GameController and
 * shows an info group through a background tween. Update hides the group again once two seconds
 * pass without a press.
 */
using UnityEngine;

public class UIBuildingShortCutCell : MonoBehaviour
{
    #region variable

    [SerializeField]
    private UISprite icon;
    [SerializeField]
    private UILabel lblLv;
    [SerializeField]
    private UILabel lblCost;

    [SerializeField]
    private UIProgressBar progressBar;
    [SerializeField]
    private TweenAlpha bgTween;
    [SerializeField]
    private GameObject infoGroup;
    [SerializeField]
    private UILabel lblName;
    [SerializeField]
    private UILabel lblGain;

    private UIBuildingCell buildingCell;

    /// <summary>
    /// Seconds left before the info group hides; each press resets it to 2.
    /// </summary>
    private float infoVanishTime;

    private bool isShowingInfo;

    #endregion

    #region properties

    public UIProgressBar ProgressBar
    {
        get { return progressBar; }
        set { progressBar = value; }
    }

    #endregion

    #region Monobehaviour Functions

    void Start()
    {
    }

    void Update()
    {
        if (isShowingInfo)
        {
            infoVanishTime -= Time.deltaTime;

            // Hiding clears isShowingInfo, so the countdown stops until the next press.
            if (infoVanishTime < 0)
            {
                HideInfoGroup();
            }
        }
    }

    #endregion

    #region Function

    /// <summary>
    /// Must run before PressBuy, which reads the building ID through the stored cell. The name,
    /// cost and gain labels are optional and skipped when unassigned, and a count of 0 leaves the
    /// level label blank.
    /// </summary>
    public void SetupCell(UIBuildingCell cellScipt, int buildingCount, double price, double unitGain)
    {
        buildingCell = cellScipt;
        icon.spriteName = cellScipt.SpIcon.spriteName;
        if (buildingCount > 0)
        {
            lblLv.text = "" + buildingCount.ToString();
        }
        else
        {
            lblLv.text = "";
        }
        if (lblName)
        {
            lblName.text = cellScipt.StoredBuilding.Name;
        }
        if (lblCost)
        {
            //Show Cost
            lblCost.text = "$" + MathUtil.GetDisplayNumber(price, 3, true);
        }
        if (lblGain)
        {
            // Show Per Building Increase
            lblGain.text = "" + MathUtil.GetDisplayNumber(unitGain, 3, true) + "/s";
        }
    }

    public void PressBuy()
    {
        if (!isShowingInfo)
        {
            ShowInfoGroup();
        }

        string buildingID = buildingCell.StoredBuilding.BuildingID;

        GameController.Instance.ShortCutBuyBuilding(buildingID);

        infoVanishTime = 2f;
    }

    public void ShowInfoGroup()
    {
        isShowingInfo = true;

        bgTween.PlayForward();

        infoVanishTime = 2f;
    }

    public void HideInfoGroup()
    {
        isShowingInfo = false;

        bgTween.PlayReverse();
    }
    #endregion
}
