/*
 * Start builds one building cell and one shortcut cell for each building in DataCenter, links each
 * pair, and keeps the building cells in a list. RefreshBuildingPanel walks that list to refresh
 * each cell and give its shortcut the owned count, the next price and the per-building gain.
 * GameController.BuyBuilding calls both refresh methods after a purchase. Instance is set in
 * Awake, so other scripts can use it from their Start on. The room sprites are read from
 * GameSetting, so change the setting before calling SetStyle.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The in-game screen: the building panel with its shortcuts, the upgrade panel, the style
/// sprites of the room, and the bottom UI that makes way for a banner.
/// </summary>
public class InGameUIController : MonoBehaviour
{
	#region variable

	public static InGameUIController Instance;

	[SerializeField] private UpgradePanel upgradePanel;
	[SerializeField] private UIGrid buildingGrid;
	[SerializeField] private UIGrid shortCutGrid;
	[SerializeField] private GameObject buildingCellPrefab;
	[SerializeField] private GameObject shortCutCellPrefab;
	[SerializeField] private Transform clickEffectTarget;
	[SerializeField] private Transform bottomObject;
	/// <summary>
	/// One sprite per StyleType, in its order.
	/// </summary>
	[SerializeField] private UISprite[] styleSprites;

	private List<UIBuildingCell> buildingCells = new List<UIBuildingCell>();
	/// <summary>
	/// Saved in Awake before anything moves the bottom object, so both move methods work from this
	/// first position and moves never add up.
	/// </summary>
	private Vector3 bottomOrigin;

	#endregion

	#region properties

	public UpgradePanel UpgradePanel
	{
		get { return upgradePanel; }
	}

	public Vector3 ClickEffectTargetPoint
	{
		get { return clickEffectTarget.localPosition; }
	}

	#endregion

	#region Monobehaviour Functions

	void Awake()
	{
		Instance = this;
		bottomOrigin = bottomObject.localPosition;
	}

	void Start()
	{
		foreach (Building building in DataCenter.Instance.BuildingList.Values)
		{
			GameObject cell = Instantiate(buildingCellPrefab);
			cell.transform.parent = buildingGrid.transform;
			cell.name = "Building" + building.BuildingID;
			GameObject shortCut = Instantiate(shortCutCellPrefab);
			shortCut.transform.parent = shortCutGrid.transform;
			shortCut.name = "ShortCut" + building.BuildingID;

			UIBuildingCell cellScript = cell.GetComponent<UIBuildingCell>();
			// Linked before SetupCell runs, because RefreshBuildingPanel reaches each shortcut
			// only through this property.
			cellScript.ShortCutCell = shortCut.GetComponent<UIBuildingShortCutCell>();
			cellScript.SetupCell(building);
			buildingCells.Add(cellScript);
		}
		// Each grid is laid out once, after all its cells have been parented to it.
		buildingGrid.Reposition();
		shortCutGrid.Reposition();
		RefreshBuildingPanel();

		// Passing true resets the scroll view only on this first build; RefreshUpgradePanel
		// rebuilds with false, so the scroll position stays put. Categories 1 and 2 are set up
		// separately because the list skips them.
		upgradePanel.SetupUpgradePanel(DataCenter.Instance.UpgradeList, true);
		upgradePanel.SetupCurrentAndNextCell(1);
		upgradePanel.SetupCurrentAndNextCell(2);
		ResumeStyle();
	}

	#endregion

	#region Function

	public void RefreshBuildingPanel()
	{
		DataCenter data = DataCenter.Instance;
		foreach (UIBuildingCell cell in buildingCells)
		{
			cell.Refresh();
			string buildingID = cell.StoredBuilding.BuildingID;
			// RBuildingList must hold an entry for every listed building, since a missing id here
			// throws KeyNotFoundException.
			int owned = data.RBuildingList[buildingID];
			// Only the currency "1" part of the price is shown, so a building with no price in
			// that currency throws here. The gain is multiplied by the supercharge product, which
			// is 1 when there is none.
			cell.ShortCutCell.SetupCell(cell, owned, data.BuildingPriceCalculation(buildingID, 1, owned, false)["1"],
				data.GetPerBuildingIncrease(buildingID, "1") * GameSetting.GetAllExtraBonus);
		}
	}

	public void RefreshUpgradePanel()
	{
		upgradePanel.SetupUpgradePanel(DataCenter.Instance.UpgradeList, false);
	}

	public void BottomObjectVerticalMove(float y)
	{
		// Each call offsets from the saved origin, so calling with y = 50 twice still leaves the
		// object only 50 above its start.
		bottomObject.localPosition = new Vector3(bottomOrigin.x, bottomOrigin.y + y, bottomOrigin.z);
	}

	public void BottomObjectMoveBack()
	{
		bottomObject.localPosition = bottomOrigin;
	}

	/// <summary>
	/// Puts the style GameSetting holds for the slot on its sprite.
	/// </summary>
	public void SetStyle(StyleType type)
	{
		string style;
		switch (type)
		{
		case StyleType.BG:
			style = GameSetting.StyleBG;
			break;
		case StyleType.Clothes:
			style = GameSetting.StyleClothes;
			break;
		case StyleType.Desk:
			style = GameSetting.StyleDesk;
			break;
		case StyleType.Chair:
			style = GameSetting.StyleChair;
			break;
		// Plate, and any value beyond the named ones, falls back to the plate style.
		default:
			style = GameSetting.StylePlate;
			break;
		}
		// The enum's int value indexes the array, so styleSprites needs five entries in StyleType
		// order; Plate uses index 4.
		styleSprites[(int)type].spriteName = style;
	}

	public void ResumeStyle()
	{
		// Reapplies all five slots from GameSetting, so the room matches the stored styles.
		SetStyle(StyleType.BG);
		SetStyle(StyleType.Clothes);
		SetStyle(StyleType.Desk);
		SetStyle(StyleType.Chair);
		SetStyle(StyleType.Plate);
	}

	#endregion
}
