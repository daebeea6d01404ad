using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Checks achievements: a key added as pending is checked on the next Update, advancing the
/// achievements of that condition.
/// </summary>
public class TaskController : MonoBehaviour
{
	#region variable

	public static TaskController Instance;

	[SerializeField] private AchievementPanel achievementPanel;

	private HashSet<string> pendingKeys = new HashSet<string>();

	#endregion

	#region properties

	public AchievementPanel AchievementPanel
	{
		get { return achievementPanel; }
	}

	#endregion

	#region Monobehaviour Functions

	void Awake()
	{
		Instance = this;
	}

	void Update()
	{
		if (pendingKeys.Count == 0) return;

		bool advanced = false;
		foreach (SelfClass.Achievement achievement in DataCenter.Instance.AchievementList)
		{
			if (pendingKeys.Contains(achievement.Condition.ToString()) && achievement.Advance())
			{
				advanced = true;
			}
		}
		pendingKeys.Clear();
		if (advanced) achievementPanel.RefreshCells();
	}

	#endregion

	#region Function

	public void AddPendingCheckKey(string key)
	{
		pendingKeys.Add(key);
	}

	#endregion
}
