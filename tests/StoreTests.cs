/*
 * Drives the store panels, purchases, ads and pushed rewards through the game's purchase
 * controller and the Service it talks to. Each test starts with 5 pills (currency "2"), as the
 * amounts below show: the exchange leaves 4 and an unpaid pack leaves 5. Service decides whether
 * purchases are paid, how many ads are available and what gets pushed, and records what the game
 * reports to it.
 */
using Muneris;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	const string Store = "UI/Store/";

	[Fact]
	public void RowsShowCatalogPricesScaledExchangesAndOnlyUnlockedSupercharges ()
	{
		Assert.Equal ("10 Pills", Text (Store + "IAP/Grid/gem_package1/Name"));
		Assert.Equal ("US$0.99", Text (Store + "IAP/Grid/gem_package1/Price"));
		// The first pack has no tag, while the second shows an orange "Popular" tag.
		Assert.False (Shown (Store + "IAP/Grid/gem_package1/Tag"));
		Assert.Equal ("Popular", Text (Store + "IAP/Grid/gem_package2/Tag/Text"));
		Assert.Equal (GameConstants.UIColorDic ["orange"], Get<UISprite> (Store + "IAP/Grid/gem_package2/Tag").color);
		// Large exchange amounts are abbreviated, as in "1.2K".
		Assert.Equal ("1.2K", Text (Store + "Exchange/Grid/exchange2/Amount"));
		Assert.Equal ("pill_1", SpriteName (Store + "Supercharge/Grid/supercharge_pill/Unit"));
		// The supercharge2 row is absent until supercharge1 has been bought.
		Assert.Null (Program.Find (Store + "Supercharge/Grid/supercharge2"));

		DataCenter.Instance.RBuildingList ["1"] = 3;
		PlayerPrefs.SetInt ("supercharge1", 1);
		// Turning each panel off and on makes it rebuild its rows from the new building count and
		// bought flags.
		foreach (string panel in new[] { "Exchange", "Supercharge" }) {
			Program.Find (Store + panel).SetActive (false);
			Program.Find (Store + panel).SetActive (true);
		}
		// With three of building 1, exchange1 now gives 300.
		Assert.Equal ("300", Text (Store + "Exchange/Grid/exchange1/Amount"));
		// Bought once, supercharge1 gives its row to supercharge2, which it unlocks.
		Assert.Equal ("All income x5", Text (Store + "Supercharge/Grid/supercharge1/Desc"));
		// With both one-time packs bought, the rows outnumber the products left.
		PlayerPrefs.SetInt ("supercharge2", 1);
		Get<StoreScrollView> (Store + "Supercharge").RefreshSuperChargeList ();
	}

	[Fact]
	public void ExchangeSpendsPremiumForTheShownAmount ()
	{
		Send (Store + "Exchange/Grid/exchange1 PressBuy");
		// One pill is spent, 5 to 4, and the shown 150 of currency "1" is paid.
		Assert.Equal (4, Amount ("2"));
		Assert.Equal (150, Amount ("1"));

		DataCenter.Instance.RCurrencyList ["2"] = 0;
		// With no pills left the exchange does nothing but play the disabled sound.
		Send (Store + "Exchange/Grid/exchange1 PressBuy");
		Assert.Equal (150, Amount ("1"));
		Assert.Contains ("ButtonDisable", Played);
	}

	[Fact]
	public void PillSuperchargeMultipliesIncomeAndOthersGoThroughTheUnpaidStore ()
	{
		Send (Store + "Supercharge/Grid/supercharge_pill PressBuy");
		// The pill supercharge costs 3 pills, 5 to 2, and doubles all income; with no building
		// owned the gain reads "0 x 2/sec".
		Assert.Equal (2, Amount ("2"));
		Assert.Equal (2, GameSetting.GetAllExtraBonus);
		Assert.Equal ("0 x 2/sec", Text ("UI/Bottom/Buildings/Building1/UnitGain"));
		Send (Store + "Supercharge/Grid/supercharge_pill PressBuy");
		// A second press does not raise the multiplier further.
		Assert.Equal (2, GameSetting.GetAllExtraBonus);

		Send (Store + "Supercharge/Grid/supercharge1 PressBuy");
		Assert.Equal (2, GameSetting.GetAllExtraBonus);
		// An unpaid purchase leaves the bonus unchanged, but it still releases the purchase lock
		// and hides the loading overlay.
		Assert.False (MunerisController.IsPurchasing);
		Assert.False (Shown ("UI/Loading/Overlay"));

		Service.PaysPurchases = true;
		Send (Store + "Supercharge/Grid/supercharge1 PressBuy");
		// Once paid, the bonus reaches 6 and the pack is marked bought in PlayerPrefs.
		Assert.Equal (6, GameSetting.GetAllExtraBonus);
		Assert.Equal (1, PlayerPrefs.GetInt ("supercharge1", 0));
	}

	[Fact]
	public void PurchasesAnswerUnpaidAndRestoreFindsNothingOnce ()
	{
		Send (Store + "IAP/Grid/gem_package1 PressBuy");
		// The request is reported, but the unpaid pack adds no pills and the lock is released.
		Assert.Contains ("[Shop] Buy package Request ", Service.Reports);
		Assert.Equal (5, Amount ("2"));
		Assert.False (MunerisController.IsPurchasing);

		MunerisController.Instance.LuckDraw ();
		// A lucky draw goes through the same unpaid path and ends as Fail.
		Assert.Equal (StoreStatus.Fail, LuckyDrawUI.PurchaseLuckDrawStatus);
		Assert.False (MunerisController.IsPurchasing);
		Assert.False (Shown ("UI/Loading/Overlay"));

		// A product the store does not serve gets no purchase callback, and the lock is released.
		DataCenter.Instance.IAPPrice [0].NameTap = "gem_package9";
		DataCenter.Instance.SuperCharge [1].NameTap = "supercharge9";
		MunerisController.Instance.PurchasePackage (0);
		Assert.False (MunerisController.IsPurchasing);
		MunerisController.Instance.PurchareSuperCharge (1);
		Assert.False (MunerisController.IsPurchasing);
		Assert.False (Shown ("UI/Loading/Overlay"));

		MunerisController.Instance.PurchaseRestore ();
		// With nothing to restore the game says so in a notice.
		Assert.Equal ("There is nothing to restore.", Text ("UI/Popups/Notice/Lbl_Message"));
		Assert.False (MunerisController.IsPurchasing);
		Program.Find ("UI/Popups/Notice").SetActive (false);
		Engine.Run (61);
		// After the notice is closed, 61 seconds pass without it coming back.
		Assert.False (Shown ("UI/Popups/Notice"));
	}

	[Fact]
	public void RewardVideoPaysWhenAvailableAndAFailureAfterASuccessIsReported ()
	{
		string results = "";
		// Each result appends "+" for success or "-" for failure, so the string keeps their order.
		MunerisCallback.videoRewardCallBack += (success, isDrink) => results += success ? "+" : "-";
		MunerisController.Instance.ShowRewardVideoWithCallBack ();
		// With no video available there is no callback, and no overlay is left showing.
		Assert.Equal ("", results);
		Assert.False (Shown ("UI/Loading/Overlay"));

		Service.SetAvailableCount (MunerisController.rewardVideo, 1);
		MunerisController.Instance.ShowRewardVideoWithCallBack ();
		Assert.Equal ("+", results);
		// A success also leaves the sound effects unmuted.
		Assert.False (Get<AudioSource> ("Sound/SFX").mute);
		Assert.False (Shown ("UI/Loading/Overlay"));

		Service.SetAvailableCount (MunerisController.rewardVideo, 0);
		MunerisController.Report (MunerisController.rewardVideo);
		// A failure reported after a success reaches the callback once 31 seconds have run.
		Engine.Run (31);
		Assert.Equal ("+-", results);
	}

	[Fact]
	public void BannerMovesTheBottomUpForItsSecondsAndOtherAdsReachTheService ()
	{
		MunerisController controller = MunerisController.Instance;
		controller.ShowBannerAdsForSecondsWithCallBack (5);
		// A five-second banner raises the bottom bar from -300 to -200, and it drops back once 5.1
		// seconds have passed.
		Assert.Equal (-200, Program.Find ("UI/Bottom").transform.localPosition.y);
		Assert.True (MunerisCallback.ShowBannerAdv);
		Engine.Run (5.1f);
		Assert.Equal (-300, Program.Find ("UI/Bottom").transform.localPosition.y);

		Assert.False (controller.HasOffers ());
		controller.ShowOffers ();
		controller.LoadFeaturedAds ();
		controller.ShowMoreApps ();
		controller.ShowCustomerSupport ();
		controller.GotoStore ();
		MunerisController.LogPPA ("level_up");
		// Each call reaches Service in this order; store rating is reported as "Rate".
		Assert.Equal (new[] { MunerisController.bannerAd, "offers", "featured", "moreapps", "customersupport", "Rate", "level_up" }, Service.Reports);
		Assert.False (Shown ("UI/Loading/Overlay"));
		controller.ShowPrivacyPolicy ();
		Assert.Contains ("http://policy.gamestudio.example/privacy-policy/", Application.OpenedURLs);
	}

	[Fact]
	public void PushedPillsArePaidOncePerSecondWithANoticeFromThree ()
	{
		Service.PushVirtualItemBundle ("PremiumPills", 5);
		// A pushed bundle of 5 pills raises 5 to 10 and announces itself.
		Assert.Equal (10, Amount ("2"));
		Assert.Equal ("You got 5 Pills!", Text ("UI/Popups/Notice/Lbl_Message"));
		Program.Find ("UI/Popups/Notice").SetActive (false);
		Service.PushVirtualItemBundle ("PremiumPills", 5);
		// A second push within the same second is not paid.
		Assert.Equal (10, Amount ("2"));

		Engine.Run (1.1f);
		Service.PushVirtualItemBundle ("PremiumPills", 2);
		Assert.Equal (12, Amount ("2"));
		// After 1.1 seconds a push of 2 is paid, but below three pills it shows no notice.
		Assert.False (Shown ("UI/Popups/Notice"));

		MunerisController.Instance.onProductMessageReceived ("PremiumPills", 4);
		// Calling the product handler directly pays the 4 pills even though no time has passed.
		Assert.Equal (16, Amount ("2"));
	}
}
