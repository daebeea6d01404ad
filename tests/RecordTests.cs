/*
 * Checks that records built from server JSON read their keys, format store prices and texts, parse
 * upgrade conditions and total bonus counts, each on a freshly started game.
 */
using SimpleJSON;
using UnityEngine;
using Xunit;

public class RecordTests : GameTest
{
	[Fact]
	public void GameAndPlayerRecordsReadTheirOwnKeys ()
	{
		Game game = new Game (JSON.Parse ("{\"gameId\":\"g1\",\"type\":2,\"activeFlag\":true,\"startTime\":1700000000000}"));
		Assert.Equal ("g1", game.GameID);
		Assert.Equal (2, game.Type);
		Assert.True (game.ActiveFlag);
		// rankingFlag is absent from this JSON, so RankingFlag stays false.
		Assert.False (game.RankingFlag);
		Assert.Equal (1700000000000, game.StartTime);

		// GamePlayer takes the raw JSON string rather than a parsed node, and a missing munerisId
		// leaves MunerisID null.
		GamePlayer player = new GamePlayer ("{\"playerId\":\"p1\",\"name\":\"Ann\"}");
		Assert.Equal ("p1", player.PlayerID);
		Assert.Equal ("Ann", player.PlayerName);
		Assert.Null (player.MunerisID);

		// Reward records read snake_case keys, unlike the camelCase game and player records.
		PlayerReward reward = new PlayerReward ("{\"player_id\":\"p1\",\"reward_id\":\"r1\",\"available_time\":42,\"receive_flag\":true}");
		Assert.Equal ("r1", reward.RewardID);
		Assert.Equal (42, reward.AvailableTime);
		Assert.True (reward.ReceiveFlag);
	}

	[Fact]
	public void StoreProductPricesAndTextsFollowTheirRules ()
	{
		string json = "{\"NameTap\":\"p\",\"DisplayName\":\"txt_pills_format\",\"Unit\":\"$\",\"Description\":\"txt_supercharge_desc,4,9\",\"Price\":0.5,\"Product\":7,\"LockedBy\":\"N/A\"}";
		StoreProduct product = new StoreProduct (JSON.Parse (json));
		// The "$" unit goes before the price, so 0.5 shows as "$0.5"; the name key is filled with
		// Product 7, and only the first number after the description key, 4, appears.
		Assert.Equal ("$0.5", product.PriceWithUnit);
		Assert.Equal ("7 Pills", product.DisplayName);
		Assert.Equal ("All income x4", product.Description);

		// With the pill sprite name as the unit, the price is shown bare: "3".
		Assert.Equal ("3", new StoreProduct (JSON.Parse (json.Replace ("\"$\"", "\"pill_1\"").Replace ("0.5", "3"))).PriceWithUnit);
		PlayerPrefs.SetString ("pPrice", "EUR 1");
		// A price saved under "pPrice" replaces the catalog price and unit.
		Assert.Equal ("EUR 1", new StoreProduct (JSON.Parse (json)).PriceWithUnit);
		Assert.Equal ("", new StoreProduct (JSON.Parse (json.Replace ("txt_pills_format", "N/A"))).DisplayName);
	}

	[Fact]
	public void UpgradeConditionsParseIgnoringCaseAndFallBackToNone ()
	{
		// "buildingcount" matches BuildingCount despite its case.
		Upgrade counted = new Upgrade (JSON.Parse ("{\"upgradeId\":\"9\",\"category\":\"0\",\"condition\":{\"type\":\"buildingcount\",\"targetId\":\"2\",\"value\":4}}"));
		Assert.Equal (Upgrade.ConditionType.BuildingCount, counted.ShowCondition);
		Assert.Equal (4, counted.ConditionValue);

		// An unknown type falls back to None, and its value is dropped to 0.
		Upgrade unknown = new Upgrade (JSON.Parse ("{\"upgradeId\":\"8\",\"category\":\"0\",\"condition\":{\"type\":\"Level\",\"value\":4}}"));
		Assert.Equal (Upgrade.ConditionType.None, unknown.ShowCondition);
		Assert.Equal (0, unknown.ConditionValue);
		Assert.Null (unknown.SkinName);

		// The constructor itself records that buying upgrade 102 unlocks the style of upgrade 7,
		// so the new record is not kept.
		new Upgrade (JSON.Parse ("{\"upgradeId\":\"7\",\"category\":\"3\",\"condition\":{\"type\":\"BoughtUpgrade\",\"targetId\":\"102\"}}"));
		Assert.Equal ("7", DataCenter.Instance.UpgradeUnlockedStyle ["102"]);
	}

	[Fact]
	public void EffectExtraCountsAllWithZeroOrOnlyTheIdsListed ()
	{
		DataCenter.Instance.RBuildingList ["1"] = 3;
		DataCenter.Instance.RBuildingList ["2"] = 4;
		// Id "0" counts every building, 3 + 4 = 7, and Extra multiplies by the rate: 7 × 0.5 =
		// 3.5.
		Assert.Equal (7 * 0.5, new EffectExtra (ListIDType.Building, 0.5, new[] { "0" }).Extra);
		// Listed ids count only themselves; id 5 has no entry and adds nothing, leaving 4.
		Assert.Equal (4, new EffectExtra (ListIDType.Building, 1, new[] { "2", "5" }).GetTotalAmount ());
		DataCenter.Instance.RUpgradeList ["101"] = 1;
		Assert.Equal (1, new EffectExtra (ListIDType.Upgrade, 1, new[] { "0" }).GetTotalAmount ());
		// An empty id list counts nothing, so Extra is 0.
		Assert.Equal (0, new EffectExtra (ListIDType.Building, 1, new string[0]).Extra);
	}
}
