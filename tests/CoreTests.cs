/*
 * Plays the game through GameTest's helpers and checks what the player sees and owns: the starting
 * amounts and their labels, income paid each simulated second and still there when Start runs
 * again, tapping and the tap rate, buying buildings at a rising price, buying upgrades with every
 * currency they cost, and number formatting. Engine.Run advances simulated time in frames of 0.02
 * seconds, so each assertion after it sees the state after whole seconds.
 */
using UnityEngine;
using Xunit;

public class CoreTests : GameTest
{
	const string Row1 = "UI/Bottom/Buildings/Building1";
	const string Row2 = "UI/Bottom/Buildings/Building2";

	[Fact]
	public void StartShowsAmountsPaysIncomeEverySecondAndRestoresWhatWasSaved ()
	{
		Assert.Equal ("50", Text ("UI/CurrencyDisplay/Value"));
		Assert.Equal ("50", Text ("UI/CurrencyBar/Value"));
		Assert.Equal ("Max: 1M", Text ("UI/CurrencyBar/Max"));
		Assert.Equal ("5", Text ("UI/Premium"));

		Send (Row1 + " PressBuy");
		Engine.Run (1);
		// Buying the first building costs 15 of the starting 50, leaving 35, and one second at its
		// 1 per second adds 1.
		Assert.Equal (35 + 1, Amount ("1"), 6);
		Assert.Equal ("1/sec", Text ("UI/CurrencyDisplay/CPS"));
		DataCenter.Instance.RCurrencyList ["2"] = 7;
		Engine.Run (1);

		// The amounts after the second Start match those before it: 35 plus two seconds at 1 per
		// second is 37, and currency 2 keeps the 7 set by hand.
		Start ();
		Assert.Equal (37, Amount ("1"), 6);
		Assert.Equal (7, Amount ("2"));
	}

	[Fact]
	public void TapPaysPerTapGainShowsItAndSetsTheTapRate ()
	{
		for (int i = 0; i < 3; i++)
			Send ("Character OnClick");
		// Each of the three taps pays 1, so 50 becomes 53.
		Assert.Equal (53, Amount ("1"));
		Assert.Equal ("+1", Text ("Character/ClickEffect/Label"));
		Assert.True (Get<UILabel> ("Character/ClickEffect/Label").enabled);
		// The label stays through the fade-out that follows the fade-in.
		Engine.Run (0.75f);
		Assert.True (Get<UILabel> ("Character/ClickEffect/Label").enabled);

		// One full second after the taps, the three taps count as 3 tap/s and the animation runs
		// at speed 1.
		Engine.Run (0.25f);
		Assert.Equal ("3 tap/s", Text ("UI/CurrencyDisplay/TapPerSec"));
		Assert.Equal (1f, Get<Animator> ("Character").speed);
		Assert.False (Get<UILabel> ("Character/ClickEffect/Label").enabled);
		Assert.Equal (1.2f, Program.Find ("UI/CurrencyDisplay/Meat").transform.localScale.x);

		// Sixteen taps in one second double the animation speed; a following second with no taps
		// brings the rate and the speed to 0.
		for (int i = 0; i < 16; i++)
			Send ("Character OnClick");
		Engine.Run (1);
		Assert.Equal (2f, Get<Animator> ("Character").speed);
		Engine.Run (1);
		Assert.Equal ("0 tap/s", Text ("UI/CurrencyDisplay/TapPerSec"));
		Assert.Equal (0f, Get<Animator> ("Character").speed);
	}

	[Fact]
	public void BuildingRowsAndShortcutsBuyAtTheRisingPriceAndRefuseWhatIsNotAffordable ()
	{
		Assert.Equal ("Noodle Stand", Text (Row2 + "/Name"));
		Assert.Equal ("0 x 5/sec", Text (Row2 + "/UnitGain"));
		Assert.Equal ("100", Text (Row2 + "/Price"));

		// Building 2 costs 100, more than the 50 held, so it is refused: only the disabled-button
		// sound plays and the amount stays 50.
		Send (Row2 + " PressBuy");
		Assert.Equal ("ButtonDisable", Assert.Single (Played));
		Assert.Equal (50, Amount ("1"));

		Send (Row1 + " PressBuy");
		Send ("UI/Bottom/ShortCuts/ShortCut1 PressBuy");
		// The row and the shortcut both buy building 1: 15, then 15 x 1.15 = 17.25, leaving 17.75;
		// the next price, 15 x 1.15 x 1.15 = 19.8375, shows as 19.8.
		Assert.Equal (50 - 15 - 15 * 1.15, Amount ("1"), 6);
		Assert.Equal (2, DataCenter.Instance.RBuildingList ["1"]);
		Assert.Equal (2, DataCenter.Instance.GetTotalIncreae ("1"));
		Assert.Equal ("2 x 1/sec", Text (Row1 + "/UnitGain"));
		Assert.Equal ("19.8", Text (Row1 + "/Price"));
		Assert.Equal ("$19.8", Text ("UI/Bottom/ShortCuts/ShortCut1/Cost"));
	}

	[Fact]
	public void UpgradesSpendEveryCurrencyApplyTheirEffectOnceAndRefuseWithoutMoney ()
	{
		ActionController actions = ActionController.Instance;
		DataCenter data = DataCenter.Instance;
		// Upgrade 301 costs more than the 50 held, so it is refused and nothing is spent.
		Assert.False (actions.BuyUpgrade ("301"));
		Assert.Equal (50, Amount ("1"));

		data.RCurrencyList ["1"] = 1000;
		data.RBuildingList ["1"] = 2;
		Assert.True (actions.BuyUpgrade ("301"));
		// It costs 100 of the 1000 and makes the basic gain of building 1 read 4 with two owned;
		// buying it again is refused and spends nothing, so it applies once.
		Assert.Equal (900, Amount ("1"));
		Assert.Equal (2 * 2, data.GetBasicBuildingIncrease ("1"));
		Assert.False (actions.BuyUpgrade ("301"));
		Assert.Equal (900, Amount ("1"));

		// Extra: building 2 earns 0.5 more a unit for every building owned, counted as it changes.
		data.RBuildingList ["2"] = 1;
		Assert.True (actions.BuyUpgrade ("302"));
		// Upgrade 302 takes 500 from currency 1 and lowers currency 2 to 4.
		Assert.Equal (400, Amount ("1"));
		Assert.Equal (4, Amount ("2"));
		// Three buildings are owned (two of building 1, one of building 2), giving 5 + 1.5 = 6.5;
		// one more of building 1 makes four and 7.
		Assert.Equal (5 + 0.5 * 3, data.GetPerBuildingIncrease ("2", "1"));
		GameController.Instance.BuyBuilding ("1");
		Assert.Equal (5 + 0.5 * 4, data.GetPerBuildingIncrease ("2", "1"));

		// Tap: (1 + 1) x 2 after the stomach and hand upgrades.
		Assert.True (actions.BuyUpgrade ("201"));
		Assert.True (actions.BuyUpgrade ("101"));
		Assert.Equal (4, data.GetClickableIncreasePerTap ("1", "1"));
	}

	[Fact]
	public void NumbersAreShortWithAUnitAndTheBarStaysWithinZeroAndOne ()
	{
		// Three significant digits are kept, shortened with K, M or B when the flag is true, so
		// 1.234 gives 1.23 and 123456 gives 123K; with false, 1500 stays whole.
		Assert.Equal ("3", MathUtil.GetDisplayNumber (3, 3, true));
		Assert.Equal ("102", MathUtil.GetDisplayNumber (102, 3, true));
		Assert.Equal ("1.23", MathUtil.GetDisplayNumber (1.234, 3, true));
		Assert.Equal ("1.5K", MathUtil.GetDisplayNumber (1500, 3, true));
		Assert.Equal ("123K", MathUtil.GetDisplayNumber (123456, 3, true));
		Assert.Equal ("2.5B", MathUtil.GetDisplayNumber (2.5e9, 3, true));
		Assert.Equal ("1500", MathUtil.GetDisplayNumber (1500, 3, false));
		string unit;
		Assert.Equal ("1.23", MathUtil.GetDecimalNumer (out unit, 1234567, 2));
		Assert.Equal ("M", unit);
		// The bar value is the first number over the second, held within 0 to 1, and 0 when the
		// second is 0, where 1/0 would otherwise give 1.
		Assert.Equal (0.5f, MathUtil.GetProgressBarValue (5, 10));
		Assert.Equal (1f, MathUtil.GetProgressBarValue (20, 10));
		Assert.Equal (0f, MathUtil.GetProgressBarValue (-1, 10));
		Assert.Equal (0f, MathUtil.GetProgressBarValue (1, 0));
	}
}
