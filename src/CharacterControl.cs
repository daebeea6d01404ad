using UnityEngine;

/// <summary>
/// The eating character: its animation speed follows the tap rate, and its hand wears the skin
/// of the hand upgrade bought.
/// </summary>
public class CharacterControl : MonoBehaviour
{
	#region variable

	public static CharacterControl Instance;

	[SerializeField] private Animator animator;
	[SerializeField] private UISprite handSprite;

	#endregion

	#region Monobehaviour Functions

	void Awake()
	{
		Instance = this;
	}

	#endregion

	#region Function

	public void SetSpeed(CharacterSpeed speed)
	{
		switch (speed)
		{
		case CharacterSpeed.Fast:
			animator.speed = 2f;
			break;
		case CharacterSpeed.Normal:
			animator.speed = 1f;
			break;
		default:
			animator.speed = 0f;
			break;
		}
	}

	public void SetHandSkin(string skinName)
	{
		handSprite.spriteName = skinName;
	}

	#endregion
}
