using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tap on the character: counts it, pays the per-tap gain of clickable "1" and plays the
/// "+n" effect.
/// </summary>
public class MainInputController : MonoBehaviour
{
	#region variable

	private const string ClickableID = "1";
	private const int PathPoints = 20;

	public static bool IsAutoTaping;

	[SerializeField] private UIClickEffect clickEffect;

	#endregion

	#region Monobehaviour Functions

	void Start()
	{
		// The effect travels from where it rests to the currency counter.
		Vector3 from = clickEffect.transform.localPosition;
		Vector3 dif = InGameUIController.Instance.ClickEffectTargetPoint - from;
		List<Vector3> path = new List<Vector3>();
		for (int i = 0; i < PathPoints; i++)
		{
			float t = (float)i / (PathPoints - 1);
			path.Add(new Vector3(from.x + dif.x * t, from.y + dif.y * t));
		}
		clickEffect.SetupPathEffect(path, 0.5f, 0.5f);
	}

	void OnClick()
	{
		ActionController.UserClickCount++;

		DataCenter data = DataCenter.Instance;
		string currencyID = data.ClickableCurrencyList[ClickableID][0].CurrencyID;
		data.RCurrencyList[currencyID] += data.GetClickableIncreasePerTap(ClickableID, currencyID);

		UICurrencyDisplay.Instance.UpdateDisplayValueByUser(UICurrencyDisplay.Instance.StoredCurrency);
		clickEffect.PlayEffect(ClickableID);
	}

	#endregion
}
