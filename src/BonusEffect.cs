using UnityEngine;

/// <summary>
/// Runs supercharges: each one multiplies the income bonus by its Product.
/// </summary>
public class BonusEffect : MonoBehaviour
{
	public static BonusEffect Instance;

	void Awake()
	{
		Instance = this;
	}

	public void ExecuteSuperCharge(int key)
	{
		GameSetting.GetAllExtraBonus *= DataCenter.Instance.SuperCharge[key].Product;
		InGameUIController.Instance.RefreshBuildingPanel();
	}
}
