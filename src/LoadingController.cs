using UnityEngine;

/// <summary>
/// The loading overlay shown while the store or an ad is busy.
/// </summary>
public class LoadingController : MonoBehaviour
{
	public static LoadingController instance;

	[SerializeField] private GameObject overlay;

	void Awake()
	{
		instance = this;
	}

	public void showLoading()
	{
		overlay.SetActive(true);
	}

	public void hideLoading()
	{
		overlay.SetActive(false);
	}
}
