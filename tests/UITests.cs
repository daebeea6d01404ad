/*
 * Exercises the bottom bar, the upgrade and style panels, popups, sound and the reward effect
 * through the scene, driving buttons with Send and reading back labels, sprites and what the
 * effect source played.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class UITests : GameTest
{
	const string Grid = "UI/Bottom/Upgrades/Grid/";
	const string ShortCut = "UI/Bottom/ShortCuts/ShortCut1";

	[Fact]
	public void ShortcutBuysAndShowsItsInfoUntilTwoSecondsAfterTheLastPress ()
	{
		// At start only the first two buildings have rows.
		Assert.NotNull (Program.Find ("UI/Bottom/Buildings/Building2"));
		Assert.Null (Program.Find ("UI/Bottom/Buildings/Building3"));
		Assert.Equal ("Noodle Stand", Text ("UI/Bottom/ShortCuts/ShortCut2/Info/Name"));
		// The shortcut info starts hidden at alpha 0.
		Assert.Equal (0f, Get<UIWidget> (ShortCut + "/Info").alpha);

		Send (ShortCut + " PressBuy");
		Assert.Equal ("1", Text (ShortCut + "/Lv"));
		// One purchase sets the level to 1 and gives "1 x 1/sec".
		Assert.Equal ("1 x 1/sec", Text ("UI/Bottom/Buildings/Building1/UnitGain"));
		Assert.Equal (1f, Get<UIWidget> (ShortCut + "/Info").alpha);
		Engine.Run (1.5f);
		// This press, 1.5 seconds after the first, restarts the two-second info timer.
		Send (ShortCut + " PressBuy");
		Engine.Run (1.5f);
		Assert.Equal ("2", Text (ShortCut + "/Lv"));
		// At 3 seconds, 1.5 after the last press, the info is still shown.
		Assert.Equal (1f, Get<UIWidget> (ShortCut + "/Info").alpha);
		Engine.Run (1f);
		// At 4 seconds, 2.5 after the last press, it has faded to 0.
		Assert.Equal (0f, Get<UIWidget> (ShortCut + "/Info").alpha);
	}

	[Fact]
	public void UpgradePanelListsByConditionAndShowsTheCurrentAndNextOfEachChain ()
	{
		// Upgrade301 is listed only after its condition is met by buying building 1.
		Assert.Null (Program.Find (Grid + "Upgrade301"));
		// With no hand upgrade bought yet, there is no current hand to show.
		Assert.False (Shown ("UI/Bottom/Upgrades/CurrentHand"));
		Assert.Equal ("Hand Lv.2", Text ("UI/Bottom/Upgrades/NextHand/Name"));
		Assert.Equal ("Stomach Lv.1", Text ("UI/Bottom/Upgrades/NextStomach/Name"));

		Send ("UI/Bottom/Buildings/Building1 PressBuy");
		Assert.Equal ("Rice Bowl income x2", Text (Grid + "Upgrade301/Desc"));

		DataCenter.Instance.RCurrencyList ["1"] = 1000;
		Send ("UI/Bottom/Upgrades/NextHand PressBuy");
		Assert.Equal ("Hand Lv.2", Text ("UI/Bottom/Upgrades/CurrentHand/Name"));
		Assert.Equal ("Hand Lv.3", Text ("UI/Bottom/Upgrades/NextHand/Name"));
		// The bought level becomes current, the next one moves up, and the character's hand sprite
		// follows.
		Assert.Equal ("hand2", SpriteName ("Character/Hand"));

		Send ("UI/Bottom/Upgrades/NextStomach PressBuy");
		Assert.Equal ("Stomach Lv.2", Text ("UI/Bottom/Upgrades/NextStomach/Name"));
		Send (Grid + "Upgrade301 PressBuy");
		Assert.Null (Program.Find (Grid + "Upgrade301"));
		// The three purchases cost 100, 200 and 100, leaving 600.
		Assert.Equal (1000 - 100 - 200 - 100, Amount ("1"));
	}

	[Fact]
	public void StylesSwitchWhenUnlockedResetWithTheDefaultSetAndRefuseWhenLocked ()
	{
		Assert.Equal ("Locked", Text (Grid + "Upgrade401/Price"));
		Send (Grid + "Upgrade401 PressBuy");
		// A locked style plays only the disabled sound and leaves the room background as bg1.
		Assert.Equal ("ButtonDisable", Assert.Single (Played));
		Assert.Equal ("bg1", SpriteName ("Room/BG"));

		DataCenter.Instance.RCurrencyList ["1"] = 1000;
		Send ("UI/Bottom/Upgrades/NextHand PressBuy");
		// Buying hand level 2 unlocks the bg2 style and announces it in the unlock popup.
		Assert.True (Shown ("UI/Popups/Unlock"));
		Assert.Equal ("style_bg2", SpriteName ("UI/Popups/Unlock/Icon"));
		Assert.Equal ("Night Market", Text ("UI/Popups/Unlock/Name"));
		Assert.Equal ("bg2", UnlockPopup.UnlockItem);
		Assert.Equal ("Switch", Text (Grid + "Upgrade401/Price"));

		Send (Grid + "Upgrade401 PressBuy");
		Assert.Equal ("bg2", SpriteName ("Room/BG"));
		// The style in use is marked "In use" and the default one becomes "Switch".
		Assert.Equal ("In use", Text (Grid + "Upgrade401/Price"));
		Assert.Equal ("Switch", Text (Grid + "Upgrade400/Price"));

		Send (Grid + "Upgrade400 PressBuy");
		// Switching back to the default set restores bg1.
		Assert.Equal ("bg1", SpriteName ("Room/BG"));
		Assert.Equal ("In use", Text (Grid + "Upgrade400/Price"));
	}

	[Fact]
	public void NoticeFillsItsLabelsAndLoadingShowsAndHides ()
	{
		Hashtable data = new Hashtable ();
		// Keys name child labels of the popup, and the alignment key sets that label's alignment.
		data.Add ("Lbl_Title", "Notice");
		data.Add ("Lbl_Message", "Hello");
		data.Add ("Lbl_Message_Alignment", "left");
		PopupController.Instance.ShowPopup (PopupType.Notice, data);
		Assert.Equal ("Notice", Text ("UI/Popups/Notice/Lbl_Title"));
		Assert.Equal ("Hello", Text ("UI/Popups/Notice/Lbl_Message"));
		Assert.Equal (NGUIText.Alignment.Left, Get<UILabel> ("UI/Popups/Notice/Lbl_Message").alignment);

		LoadingController.instance.showLoading ();
		Assert.True (Shown ("UI/Loading/Overlay"));
		LoadingController.instance.hideLoading ();
		Assert.False (Shown ("UI/Loading/Overlay"));
	}

	[Fact]
	public void SoundsPlayOnTheEffectSourceUnlessMuted ()
	{
		SoundManager.Instance.PlaySound ("MeatReward");
		// Muting all sound mutes the music too, so this play is not recorded.
		SoundManager.Instance.MuteAllSound (true);
		SoundManager.Instance.PlaySound ("Rightpill");
		Assert.Equal ("MeatReward", Assert.Single (Played));
		Assert.True (Get<AudioSource> ("Sound/BGM").mute);

		SoundManager.Instance.MuteSoundEffect (false);
		SoundManager.Instance.PlaySound ("Rightpill");
		Assert.Equal (2, Played.Count);
		// Unmuting only the effects lets them play while the music stays muted.
		Assert.True (Get<AudioSource> ("Sound/BGM").mute);
	}

	[Fact]
	public void BlastFliesToTheCounterAndButtonImageSwapsOnPress ()
	{
		UIBlastEffect blast = Get<UIBlastEffect> ("UI/Blast");
		// The amount 50 becomes the "+50" label; with 3 as the last argument the burst allows 2
		// particles.
		blast.PlayEffect (new Vector3 (0, 0), 50, 3);
		Assert.Equal ("+50", Text ("UI/Blast/Icon/Label"));
		Assert.Equal (2, Get<ParticleSystem> ("UI/Blast/Bursts").maxParticles);
		Assert.Contains ("MeatReward", Played);
		Engine.Run (1.5f);
		Assert.False (Get<UISprite> ("UI/Blast/Icon").enabled);
		Assert.InRange (Program.Find ("UI/Blast/Icon").transform.localPosition.y, 350, 400);
		// After 1.5 seconds the icon has flown up to the counter and is hidden, and the meat
		// counter is scaled to 1.2.
		Assert.Equal (1.2f, Program.Find ("UI/CurrencyDisplay/Meat").transform.localScale.x);

		// With the pill sprite, the effect flies to the right pill counter and plays its own
		// sound.
		blast.PlayEffect (new Vector3 (0, 0), new Vector3 (0, 100), "pill_1", 1);
		Engine.Run (1.5f);
		Assert.Equal (1.2f, Program.Find ("UI/Blast/RightPill").transform.localScale.x);
		Assert.Contains ("Rightpill", Played);

		Send ("UI/Bottom/Upgrades/NextHand/Buy OnPress 1");
		// A press swaps in the pressed image and plays a sound, and releasing brings back the
		// shadowed image.
		Assert.Equal ("btn_blankC", SpriteName ("UI/Bottom/Upgrades/NextHand/Buy"));
		Assert.Contains ("ButtonPressed", Played);
		Send ("UI/Bottom/Upgrades/NextHand/Buy OnPress 0");
		Assert.Equal ("btn_blankC_shd", SpriteName ("UI/Bottom/Upgrades/NextHand/Buy"));
	}
}
