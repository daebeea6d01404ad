/*
 * Receives Muneris SDK events for virtual item bundles, banner ads and takeovers, and turns them
 * into currency credits, popups, sound muting and reward-video results. One instance survives
 * scene loads. Start registers the bundle handlers, which acknowledge each incoming bundle and, on
 * acknowledgment, credit PremiumPills at most once per short window kept in rewardTimeout, which
 * Update counts back to zero. For the reward video, onLoadTakeover stops MunerisController's
 * fallback countdown and mutes sound. A success reported through onDismissTakeover or
 * fireRewardCallback sets takeoverProcessed, and onEndTakeoverRequest reports failure only when no
 * success came, then restores sound and hides loading.
 */
using UnityEngine;
using System.Collections;
using Muneris; 
using Muneris.Messaging;
using Muneris.Virtualitem;


public class MunerisCallback : MonoBehaviour, 
    Muneris.Bannerad.IBannerAdCallback, 
    Muneris.ICallback,
    Muneris.Takeover.ITakeoverCallback
{

	public static bool shouldShowGetPillsPopup = true;
	/// <summary>
	/// Passed as the isDrink argument of every video reward report, success or failure.
	/// </summary>
	public static bool rewardFromDrinks = true;

	public static MunerisCallback Instance;
	public bool oriSound;
	public bool oriSFX;

	public delegate void VideoRewardCallBack(bool success, bool isDrink);
	/// <summary>
	/// Invoked with true on success and false on failure; when it has no subscribers nothing is
	/// reported.
	/// </summary>
	public static event VideoRewardCallBack videoRewardCallBack;

	/// <summary>
	/// Seconds left in the window during which a repeated PremiumPills credit is ignored; zero
	/// means a credit may be applied.
	/// </summary>
	static float rewardTimeout = 0;
	// Use this for initialization
	void Start () {
		// A second object carrying this component destroys itself, so the bundle handlers below
		// are registered only by the first instance.
		if (Instance != null) {
			Destroy(this.gameObject);
			return;
		}
		DontDestroyOnLoad(this.gameObject);
		Instance = this;

		Callbacks.set (
			new IReceiveVirtualItemBundleMessageCallbackDelegates (
			delegate(VirtualItemBundleMessage message) {
			// Send acknowledgment immediately.
			message.sendAcknowledgment().execute();
		}));
		
		// Listen to when virtual item bundle message is sent.
		Callbacks.set (
			new ISendVirtualItemBundleAcknowledgmentCallbackDelegates (
			delegate(VirtualItemBundleAcknowledgment acknowledgment,
			         VirtualItemBundleAcknowledgment outboxAcknowledgment,
			         CallbackContext callbackContext, MunerisException exception) {
			
			// Built fresh for each acknowledgment and filled only on the paths that show a popup.
			Hashtable data = new Hashtable();

			if (exception == null) {
				VirtualItemBundle bundle = acknowledgment.getMessage().getVirtualItemBundle();
				foreach (VirtualItemAndQuantity vq in bundle.getVirtualItemAndQuantities()) {
					VirtualItem item = vq.getVirtualItem();
					if (item.getType() == VirtualItemType.PREMIUM_CURRENCY) {
						// The test is an exact comparison with zero, which is why Update clamps
						// the countdown. Example: an acknowledgment of 5 pills with rewardTimeout
						// at 0 adds 5 to the "2" currency entry, shows the notice because 5 >= 3,
						// and opens a one-second window. A second acknowledgment 0.4 s later finds
						// 0.6 left, so it is only logged.
						if (string.Compare(item.getVirtualItemId(), "PremiumPills") == 0 && rewardTimeout == 0) {
							rewardTimeout = 1;
							DataCenter.Instance.RCurrencyList["2"] += vq.getQuantity();
							Debug.Log("got " + vq.getQuantity().ToString() + " premimum pills");
							// Quantities below 3 are credited without a popup.
							if (vq.getQuantity() >= 3) {
								data.Add("Lbl_Title", Localization.Get("txt_notice"));
								data.Add("Lbl_Message", string.Format(Localization.Get("txt_reward_from"), vq.getQuantity().ToString(), Localization.Get("txt_premium_currency_name")));
								data.Add("Lbl_Confirm", Localization.Get("txt_ok"));
								data.Add("Lbl_Message_Alignment", "left");
								PopupController.Instance.ShowPopup(PopupType.Notice, data);
							}
							shouldShowGetPillsPopup = true;
							// Returning ends the loop, so any later entries in the same bundle are
							// not looked at.
							return;
						}
						// Reached when the window is still open, so nothing is credited.
						if (rewardTimeout > 0) {
							Debug.Log("Robin: OMG, double pay again for pills and prevent from timeout");
						}
					}
				}
			} else {
				// A failed acknowledgment shows a connection-failure notice and credits nothing.
				Debug.LogError("error receiving virtual items: " + exception.ToString());
				data.Add("Lbl_Title", Localization.Get("txt_notice"));
				data.Add("Lbl_Message", Localization.Get("txt_connection_fail"));
				data.Add("Lbl_Confirm", Localization.Get("txt_ok"));
				data.Add("Lbl_Message_Alignment", "left");
				PopupController.Instance.ShowPopup(PopupType.Notice, data);
			}
		}));
	}

	void Update () {
		//reset timeout variable, preventing double callback of pills
		if (rewardTimeout > 0) {
			// Counts the window down by frame time and clamps at zero, because the credit check in
			// the handler tests for exactly zero.
			rewardTimeout -= Time.deltaTime;
			if (rewardTimeout < 0 ) {
				rewardTimeout = 0;
			}
		}
	}

	/// <summary>
	/// Static, so the banner state is shared. A loaded banner sets it to true, and a failed one
	/// sets it to false.
	/// </summary>
	static bool isBannerAdvWork = false;
	
	//Muneris.Bannerad.IBannerAdCallback
	public static bool ShowBannerAdv = false;

	public bool IsBannerAdvWork {
		get {
			return isBannerAdvWork;
		}
	}

	//Muneris.Bannerad.IBannerAdCallback
	public void onInitBannerAd(Muneris.Bannerad.BannerAdEvent bannerAdEvent)
	{
		bannerAdEvent.setBannerAdSize(Muneris.Bannerad.BannerAdSize.Size320x50);
	}
	
	public void onLoadBannerAd(Muneris.Bannerad.BannerAdEvent bannerAdEvent, Muneris.Bannerad.BannerAdResponse bannerAdResponse)
	{
		Muneris.Bannerad.BannerAdView bannerAdView = bannerAdResponse.getBannerAdView();
		// The flag is set before the view is positioned and shown.
		isBannerAdvWork = true;
		bannerAdView.setPosition(0, 50);
		bannerAdView.show();
	}
	
	public void onDismissBannerAd(Muneris.Bannerad.BannerAdEvent bannerAdEvent)
	{
	}
	
	public void onFailBannerAd(Muneris.Bannerad.BannerAdEvent bannerAdEvent,  Muneris.MunerisException exception)
	{
		isBannerAdvWork = false;
	}

	public void onStartTakeoverRequest(Muneris.Takeover.TakeoverEvent takeoverEvent) {
		takeoverEvent.useRootViewOrActivity();
	}

	public void onLoadTakeover(Muneris.Takeover.TakeoverEvent takeoverEvent,
	                           Muneris.Takeover.TakeoverResponse takeoverResponse) {
		// Zeroing this stops MunerisController.Update from firing its 30-second success fallback
		// once a video has really loaded.
		MunerisController.Instance.hideRewardVideoLoadingCntDwn = 0;

		// Record the BGM and SFX mute state before watching video ad
		oriSFX = GameSetting.GameSFX;
		oriSound = GameSetting.GameMusic;
		
		// Mute the BGM and SFX when watching video ad
		SoundManager.Instance.MuteAllSound(true);

		// Show the takeover.
		takeoverResponse.showBuiltInView();
	}

	/// <summary>
	/// Set once a success reward has fired, so that onEndTakeoverRequest does not also report a
	/// failure for the same video. It is reset once the end of that video is handled.
	/// </summary>
	bool takeoverProcessed = false;
	/// <summary>
	/// Called by MunerisController's reward-video fallback. It marks the video processed even with
	/// no subscriber, so the following onEndTakeoverRequest will not report a failure.
	/// </summary>
	public void fireRewardCallback () {
		if (videoRewardCallBack != null) {
			videoRewardCallBack (true, rewardFromDrinks);
		}
		takeoverProcessed = true;
	}

	public void onDismissTakeover(Muneris.Takeover.TakeoverEvent takeoverEvent){
		// Only the reward-video zone is reported. Other takeovers are dismissed without a result.
		if (takeoverEvent.getEvent().Equals(MunerisController.rewardVideo)) {
			if (videoRewardCallBack != null) {
				videoRewardCallBack (true, rewardFromDrinks);
				// The flag is set only when a subscriber received the success.
				takeoverProcessed = true;
			} 
		}
	}

	public void onFailTakeover(Muneris.Takeover.TakeoverEvent takeoverEvent,  Muneris.MunerisException exception) {

	}

	public void onEndTakeoverRequest(Muneris.Takeover.TakeoverEvent takeoverEvent) {
		if (takeoverEvent.getEvent().Equals(MunerisController.rewardVideo)) {
			// Example: a dismiss that already reported success leaves the flag true, so no failure
			// is sent. An end with no prior success sends false and clears the loading countdown.
			if (!takeoverProcessed && videoRewardCallBack != null) {
				MunerisController.Instance.hideRewardVideoLoadingCntDwn = 0;
				videoRewardCallBack (false, rewardFromDrinks);
			} 
			// Reset after each reward-video end so the next video starts unprocessed.
			takeoverProcessed = false;
		}

		// Revert the BGM and SFX mute state back when end
		if (oriSound) {
			SoundManager.Instance.MuteBgm (false);
		}

		if (oriSFX) {
			SoundManager.Instance.MuteSoundEffect (false);
		}
		// The loading overlay is hidden at the end of every takeover, reward video or not.
		LoadingController.instance.hideLoading ();
	}
}
