using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Shows the notice and unlock popups.
/// </summary>
public class PopupController : MonoBehaviour
{
	#region variable

	private const string AlignmentKey = "Lbl_Message_Alignment";

	public static PopupController Instance;

	[SerializeField] private GameObject noticePopup;
	[SerializeField] private UnlockPopup unlockPopup;

	#endregion

	#region Monobehaviour Functions

	void Awake()
	{
		Instance = this;
	}

	#endregion

	#region Function

	/// <summary>
	/// Puts each value on the popup's label of that name; "Lbl_Message_Alignment" aligns
	/// Lbl_Message instead ("left", "center", ...).
	/// </summary>
	public void ShowPopup(PopupType type, Hashtable data)
	{
		noticePopup.SetActive(true);
		foreach (DictionaryEntry entry in data)
		{
			if ((string)entry.Key == AlignmentKey)
			{
				noticePopup.transform.Find("Lbl_Message").GetComponent<UILabel>().alignment =
					(NGUIText.Alignment)Enum.Parse(typeof(NGUIText.Alignment), (string)entry.Value, true);
			}
			else
			{
				noticePopup.transform.Find((string)entry.Key).GetComponent<UILabel>().text = (string)entry.Value;
			}
		}
	}

	public void ShowUnlockPopup(string spriteName, string itemName)
	{
		unlockPopup.Show(spriteName, itemName);
	}

	#endregion
}
