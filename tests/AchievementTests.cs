/*
 * Checks the first achievement tile against the amount held of currency "1": it shows a lock at
 * 1000 and the meat picture at 20000, and clicking it fills the detail panel with its icon, name
 * and a 2/3 progress count.
 */
using Xunit;

public class AchievementTests : GameTest
{
	const string Tile = "UI/Achievements/Grid/Achievement1";

	[Fact]
	public void TileStaysLockedUntilTheCurrencyPassesEveryThreshold ()
	{
		DataCenter.Instance.RCurrencyList ["1"] = 1000;
		// Run(1.1f) advances 55 frames of 0.02 seconds, a little over one second, before the icon
		// is read.
		UnityEngine.Engine.Run (1.1f);
		Assert.Equal ("Achievements_icon_lock", SpriteName (Tile + "/Icon"));

		DataCenter.Instance.RCurrencyList ["1"] = 20000;
		UnityEngine.Engine.Run (1);
		Assert.Equal ("achievement_meat", SpriteName (Tile + "/Icon"));
	}

	[Fact]
	public void ClickingATileShowsItsDetails ()
	{
		DataCenter.Instance.RCurrencyList ["1"] = 1000;
		UnityEngine.Engine.Run (1.1f);
		Send (Tile + " OnClickCell");
		Assert.Equal ("achievement_meat", SpriteName ("UI/Achievements/Icon"));
		Assert.Equal ("Meat Collector", Text ("UI/Achievements/Name"));
		Assert.Equal ("2/3", Text ("UI/Achievements/Progress"));
	}
}
