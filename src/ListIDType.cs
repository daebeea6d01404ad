/// <summary>
/// Which of the player's owned lists an EffectExtra counts.
/// </summary>
public enum ListIDType
{
	Building,
	Upgrade
}
