using UnityEngine;

/// <summary>
/// Tells the player that a style was unlocked, with its sprite and name.
/// </summary>
public class UnlockPopup : MonoBehaviour
{
	/// <summary>
	/// The style last unlocked: its skin name and its slot (association id).
	/// </summary>
	public static string UnlockItem;
	public static string UnlockType;

	[SerializeField] private UISprite icon;
	[SerializeField] private UILabel lblName;

	public void Show(string spriteName, string itemName)
	{
		gameObject.SetActive(true);
		icon.spriteName = spriteName;
		lblName.text = itemName;
	}
}
