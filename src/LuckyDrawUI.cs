using UnityEngine;

public class LuckyDrawUI : MonoBehaviour
{
	/// <summary>
	/// Set by MunerisController when a lucky draw purchase answers; None until then.
	/// </summary>
	public static StoreStatus PurchaseLuckDrawStatus;
}
