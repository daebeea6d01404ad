using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's one-second tick: closes the tap count, pays each currency's income, then runs the
/// UI updates.
/// </summary>
public class Timer : MonoBehaviour
{
	#region variable

	public static Timer Instance;

	public UpdateHandler UIUpdateFunction;

	#endregion

	#region Monobehaviour Functions

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		InvokeRepeating("Tick", 1f, 1f);
	}

	#endregion

	#region Function

	private void Tick()
	{
		ActionController.UserClickCountPerSce = ActionController.UserClickCount;
		ActionController.UserClickCount = 0;

		DataCenter data = DataCenter.Instance;
		foreach (string currencyID in new List<string>(data.RCurrencyList.Keys))
		{
			data.RCurrencyList[currencyID] += data.GetTotalIncreae(currencyID);
		}

		if (UIUpdateFunction != null) UIUpdateFunction();
	}

	#endregion
}
