using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One tile per achievement, and the details of the tile last clicked.
/// </summary>
public class AchievementPanel : MonoBehaviour
{
	#region variable

	[SerializeField] private UIGrid grid;
	[SerializeField] private GameObject cellPrefab;
	[SerializeField] private UISprite displayedIcon;
	[SerializeField] private UILabel lblName;
	[SerializeField] private UILabel lblProgress;

	private List<UIAchievementCell> cells = new List<UIAchievementCell>();

	#endregion

	#region Monobehaviour Functions

	void Start()
	{
		foreach (SelfClass.Achievement achievement in DataCenter.Instance.AchievementList)
		{
			GameObject item = Instantiate(cellPrefab);
			item.transform.parent = grid.transform;
			item.name = "Achievement" + achievement.AchievementID;
			UIAchievementCell cell = item.GetComponent<UIAchievementCell>();
			cell.SetupCell(achievement);
			cells.Add(cell);
		}
		grid.Reposition();
	}

	#endregion

	#region Function

	public void RefreshCells()
	{
		foreach (UIAchievementCell cell in cells)
		{
			cell.SetupCell(cell.StoredAchievement);
		}
	}

	/// <summary>
	/// Shows the cell's achievement: its icon, name and steps completed, "1/3".
	/// </summary>
	public void SetupDisplayedCell(UIAchievementCell cell)
	{
		SelfClass.Achievement achievement = cell.StoredAchievement;
		displayedIcon.spriteName = achievement.IconName;
		lblName.text = achievement.Name;
		lblProgress.text = achievement.Level + "/" + achievement.Thresholds.Count;
	}

	#endregion
}
