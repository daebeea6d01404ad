public enum CharacterSpeed
{
	Idle,
	Normal,
	Fast
}
