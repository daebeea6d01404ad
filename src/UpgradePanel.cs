using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists the upgrades the player can see, and the current and next upgrade of the hand
/// (category "1") and stomach (category "2") chains.
/// </summary>
public class UpgradePanel : MonoBehaviour
{
	#region variable

	[SerializeField] private UIGrid grid;
	[SerializeField] private UIScrollView scrollView;
	[SerializeField] private GameObject cellPrefab;
	/// <summary>
	/// Index 0 is category "1", index 1 category "2".
	/// </summary>
	[SerializeField] private UIUpgradeCell[] currentCells;
	[SerializeField] private UIUpgradeCell[] nextCells;

	private List<UIUpgradeCell> cells = new List<UIUpgradeCell>();

	#endregion

	#region Function

	/// <summary>
	/// One cell per upgrade not bought whose show condition holds; every style (category "3") is
	/// listed, usable when its condition holds. The chains have cells of their own.
	/// </summary>
	public void SetupUpgradePanel(Dictionary<string, Upgrade> upgrades, bool resetPosition)
	{
		foreach (UIUpgradeCell cell in cells)
		{
			Destroy(cell.gameObject);
		}
		cells.Clear();

		foreach (Upgrade upgrade in upgrades.Values)
		{
			if (upgrade.Category == "1" || upgrade.Category == "2") continue;
			bool conditionMet = IsConditionMet(upgrade);
			if (upgrade.Category != "3" && (!conditionMet || DataCenter.Instance.RUpgradeList.ContainsKey(upgrade.UpgradeID))) continue;

			GameObject item = Instantiate(cellPrefab);
			item.transform.parent = grid.transform;
			item.name = "Upgrade" + upgrade.UpgradeID;
			UIUpgradeCell cell = item.GetComponent<UIUpgradeCell>();
			cell.SetupCell(upgrade, conditionMet);
			cells.Add(cell);
		}
		grid.Reposition();
		if (resetPosition) scrollView.ResetPosition();
	}

	/// <summary>
	/// The current cell shows the last upgrade bought in the category, the next cell the first
	/// not bought; a cell with nothing to show is hidden.
	/// </summary>
	public void SetupCurrentAndNextCell(int category)
	{
		Upgrade current = null;
		Upgrade next = null;
		foreach (Upgrade upgrade in DataCenter.Instance.UpgradeList.Values)
		{
			if (upgrade.Category != category.ToString()) continue;
			if (DataCenter.Instance.RUpgradeList.ContainsKey(upgrade.UpgradeID))
			{
				current = upgrade;
			}
			else if (next == null)
			{
				next = upgrade;
			}
		}
		ShowCell(currentCells[category - 1], current);
		ShowCell(nextCells[category - 1], next);
	}

	private void ShowCell(UIUpgradeCell cell, Upgrade upgrade)
	{
		cell.gameObject.SetActive(upgrade != null);
		if (upgrade != null) cell.SetupCell(upgrade);
	}

	private bool IsConditionMet(Upgrade upgrade)
	{
		DataCenter data = DataCenter.Instance;
		switch (upgrade.ShowCondition)
		{
		case Upgrade.ConditionType.BuildingCount:
			return data.RBuildingList.ContainsKey(upgrade.TargetID) && data.RBuildingList[upgrade.TargetID] >= upgrade.ConditionValue;
		case Upgrade.ConditionType.BoughtUpgrade:
			return data.RUpgradeList.ContainsKey(upgrade.TargetID);
		default:
			return true;
		}
	}

	#endregion
}
