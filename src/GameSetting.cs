/// <summary>
/// The player's settings and current styles, kept for the session.
/// </summary>
public static class GameSetting
{
	public static bool GameMusic = true;
	public static bool GameSFX = true;

	/// <summary>
	/// The tap rate shown while auto-tapping.
	/// </summary>
	public static int AutoTapMaxCount = 10;

	public static string StyleBG = "bg1";
	public static string StyleClothes = "style1";
	public static string StyleDesk = "desk1";
	public static string StyleChair = "chair1";
	public static string StylePlate = "plate1";

	/// <summary>
	/// The product of the supercharge bonuses run so far; 1 with none.
	/// </summary>
	public static double GetAllExtraBonus = 1;
}
