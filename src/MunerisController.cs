/*
 * Front end to the Muneris SDK for the game: store lookups and purchases, purchase restore, app
 * event reports, takeover availability checks, reward-video requests and timed banner ads. One
 * instance survives scene loads, and its Awake queries prices and registers the restore handler.
 * Each purchase method sets the static IsPurchasing guard, shows the loading overlay, registers a
 * purchase handler, then looks the good up by id and purchases it. The purchase handler, or the
 * lookup's no-match and error paths, clear the guard and hide the overlay. Update runs two
 * countdowns: a 60-second restore fallback and a 30-second reward-video fallback that reports
 * success through MunerisCallback.
 */
using UnityEngine;
using System.Collections;
using Muneris;
using Muneris.Takeover;
using Muneris.Messaging;
using Muneris.Remoteconfig;
using Muneris.Virtualgood;
using Muneris.Virtualitem;
using Muneris.Appevent;
using Muneris.Bannerad;

using System.Collections.Generic;

/*IMPORTANT: The following Takeover Ids must match with the dashboard setting*/
// rewardVideo
public class MunerisController : MonoBehaviour {
	public static MunerisController Instance;

	/// <summary>
	/// Positive means seconds left before the restore fallback popup. Both -1 (reply received) and
	/// 0 (fallback done) leave it idle.
	/// </summary>
	public float hideRetoreCntDwn = -1;
	/// <summary>
	/// Seconds before the reward-video fallback. LoadRewardVideo sets it to 30, and MunerisCallback
	/// zeroes it on load or on a failed end.
	/// </summary>
	public float hideRewardVideoLoadingCntDwn = 0;

	public const string featureAd = "featured";	//our featured ad zone set name on the dashboard, this useless to us as we don't use TPD ad serving
	/// <summary>
	/// Compared against takeover events in MunerisCallback to recognise the reward video.
	/// </summary>
	public const string rewardVideo = "rewardVideo";	//not exist zone when query 
	public const string customerSupport = "customersupport"; //show TPD Support
	public const string offers = "offers"; //show offerwall
	public const string bannerAd = "adZone";	//show banner ads, this useless to us as we don't use TPD ad serving
	public const string moreapps = "moreapps"; //showl moreapps 
	public const string IAPProductGem1 = "gem_package1";

	/// <summary>
	/// Assigned only by Init.
	/// </summary>
	MunerisCallback callback;

	static UpdateHandler superchargeCallback;
	/// <summary>
	/// Adding first clears the delegate, so at most one handler is kept. Example: subscribing A and
	/// then B leaves only B.
	/// </summary>
	public static event UpdateHandler SuperchargeCallback
	{
		add{
			superchargeCallback = null;
			superchargeCallback += value;
		}
		
		remove{
			superchargeCallback -= value;
		}
	}
	
	public const string Luckdraw = "luckdraw";
	public const string SuperCharge = "supercharge";

	/// <summary>
	/// Prevents a second timed-banner coroutine from starting while one is running.
	/// </summary>
	bool isCountingBannerDown;
	bool isCountingVideoDown;

	public MunerisCallback Callback {
		get {
			return callback;
		}
	}

	/// <summary>
	/// Allows one store operation at a time across all code. It is reset when the surviving
	/// instance wakes.
	/// </summary>
	public static bool IsPurchasing = false;
	
	void Awake () {
		// Duplicates destroy themselves before querying or registering, so these happen once.
		if (Instance != null) {
			Destroy(this.gameObject);
			return;
		}
		DontDestroyOnLoad(this.gameObject);
		Instance = this;
		IsPurchasing = false;

		queryVirtualGoods ();
		Callbacks.set (
			new IRestoreVirtualGoodsCallbackDelegates (
			delegate(List<VirtualGood> virtualGoods, 
			         CallbackContext callbackContext, 
			         MunerisException exception) {

			// The reply has come: the 60-second fallback in Update must not answer again.
			hideRetoreCntDwn = -1;
			// Title, button and alignment are shared by both outcomes; only the message differs.
			Hashtable data = new Hashtable();
			data.Add("Lbl_Title", Localization.Get("txt_notice"));
			data.Add("Lbl_Confirm", Localization.Get("txt_ok"));
			data.Add("Lbl_Message_Alignment", "left");

			// Note: If exception is not null, the action was not successful.
			if (exception == null) {
				bool found = false;
				Debug.Log("got restore callback: virtualGoods cnt: " + virtualGoods.Count);
				foreach (var virtualGood in virtualGoods) {
					// Only the first item of each good's bundle is inspected.
					VirtualItemAndQuantity VIandQ = virtualGood.getVirtualItemBundle ().getVirtualItemAndQuantities () [0];
					Debug.Log("Restoring virtual item: " + VIandQ.getVirtualItem().getVirtualItemId());
					if (string.Compare(VIandQ.getVirtualItem ().getVirtualItemId(), "SuperCharge") == 0) {
						// The effect is applied for any SuperCharge good, but found becomes true
						// only for a positive quantity. Example: one restored SuperCharge of
						// quantity 0 runs the effect yet still ends with the nothing-to-restore
						// message.
						onPurchaseSuperChargeSucceeded(virtualGood.getVirtualGoodId(), VIandQ.getQuantity ());
						if (VIandQ.getQuantity () > 0) {
							found = true;
						}

						// Fired once for each matching good.
						if (superchargeCallback != null) {
							superchargeCallback();
						}
					}
				}

				if (found) {
					data.Add("Lbl_Message", Localization.Get("txt_purchase_restored"));
					PopupController.Instance.ShowPopup(PopupType.Notice, data);
					LoadingController.instance.hideLoading();
					IsPurchasing = false;
					return;
				}
			} 

			// Reached on an exception, or when no SuperCharge good had a positive quantity.
			data.Add("Lbl_Message", Localization.Get("txt_nothing_to_restore"));
			PopupController.Instance.ShowPopup(PopupType.Notice, data);
			LoadingController.instance.hideLoading();
			IsPurchasing = false;
		}));
	}

	/// <summary>
	/// Creates the SDK callback object and adds it to the SDK callbacks. Any exception is only
	/// logged.
	/// </summary>
	public void Init()
	{
		try{
			callback = new MunerisCallback ();
			Callbacks.add(new ICallback[]
			              {
				callback
			});
		}catch(System.Exception e)
		{
			Debug.Log( e.Message);
		}
	}
	
	public static void Report (string eventName)
	{
		Debug.Log("MunerisController.Report - " + eventName);
		AppEvents.report(eventName).execute();
	}

	public static void report(string eventName, Hashtable @params) {
		AppEvents.report(eventName).execute();
	}

	public static void LogPPA(string actionName) {
		Debug.Log (">>>> ||| PPA: " + actionName);
		AppEvents.report (actionName).execute ();
	}

	public bool HasOffers() {
		Debug.Log (">>>>>> MunerisController: HasOffers");
		// True when at least one offers takeover is available.
		return (Takeovers.checkAvailability(offers).getAvailableCount() > 0);
	}

	public void ShowOffers() {
		LoadingController.instance.showLoading ();
		Debug.Log (">>>>>> MunerisController: ShowOffers");
		AppEvents.report (offers).execute ();
	}

	public void LoadFeaturedAds () {
		LoadingController.instance.showLoading ();
		Debug.Log (">>>>>> MunerisController: LoadFeaturedAds()");
		AppEvents.report(featureAd).execute();
	}

	public bool HasRewardVideo() {
		Debug.Log (">>>>>> MunerisController: HasOffers");
		// In the editor the SDK check is skipped and true is returned.
		if (Application.isEditor) return true;
		return (Takeovers.checkAvailability(rewardVideo).getAvailableCount() > 0);
	}

	public void LoadRewardVideo () {
		if (HasRewardVideo ()) {
			//Just in case AppEvent.Report hangs and never return, clear LoadingController after a timeout.
			hideRewardVideoLoadingCntDwn = 30;

			LoadingController.instance.showLoading ();
			Debug.Log (">>>>>> MunerisController: LoadRewardVideo()");
			AppEvents.report(rewardVideo).execute();
		} else {
			Debug.Log (">>>>>> MunerisController: No video found when LoadRewardVideo()");
		}
	}

	void Update ()
	{
		// Counts only while positive. The restore handler sets -1 and stops it. Example: 60 is set
		// by PurchaseRestore, and with no reply the popup fires once when it reaches zero, after
		// which 0 keeps it idle.
		if (hideRetoreCntDwn > 0) {
			hideRetoreCntDwn -= Time.deltaTime;
			if (hideRetoreCntDwn <= 0) {
				hideRetoreCntDwn = 0;
				//time out, show nth to restore info.
				Hashtable restfailed = new Hashtable();
				restfailed.Add("Lbl_Title", Localization.Get("txt_notice"));
				restfailed.Add("Lbl_Message", Localization.Get("txt_nothing_to_restore"));
				restfailed.Add("Lbl_Confirm", Localization.Get("txt_ok"));
				restfailed.Add("Lbl_Message_Alignment", "left");
				PopupController.Instance.ShowPopup(PopupType.Notice, restfailed);
				LoadingController.instance.hideLoading();
				IsPurchasing = false;
			} 
		}

		//************** Reward Video Loading Timeout ***************//
		if (hideRewardVideoLoadingCntDwn > 0) {
			// At zero the loading overlay is hidden and success is reported through
			// fireRewardCallback. The countdown has no effect if MunerisCallback zeroed it first.
			hideRewardVideoLoadingCntDwn -= Time.deltaTime;
			if (hideRewardVideoLoadingCntDwn <= 0) {
				hideRewardVideoLoadingCntDwn = 0;
				LoadingController.instance.hideLoading();
				//fire callback.
				MunerisCallback.Instance.fireRewardCallback();
			} 
		}

		//******************Reward Video Loading Timeout***********//
	}

	public bool HasMoreapps() {
		Debug.Log (">>>>>> MunerisController: HasMoreapps");
		// As with the reward video, the editor reports availability without asking the SDK.
		if (Application.isEditor) return true;
		return (Takeovers.checkAvailability(moreapps).getAvailableCount() > 0);
	}
	
	public void ShowMoreApps () {
		Debug.Log (">>>>>> MunerisController: ShowMoreApps");
		AppEvents.report(moreapps).execute();
	}

	public void ShowPrivacyPolicy () {
		// The availability values are only logged; the page is opened by the platform, not by a
		// takeover.
		Debug.Log ("Takeovers.checkAvailability (privacypolicy).isPrecise ();" + Takeovers.checkAvailability ("privacypolicy").isPrecise ());
		Debug.Log ("Takeovers.checkAvailability (privacypolicy).getAvailableCount ();" + Takeovers.checkAvailability ("privacypolicy").getAvailableCount ());
		Debug.Log (">>>>>> MunerisController: ShowPrivacyPolicy");
		Application.OpenURL ("http://policy.gamestudio.example/privacy-policy/");
	}
	
	public void ShowCustomerSupport () {
		LoadingController.instance.showLoading ();
		Debug.Log (">>>> MunerisController: ShowCustomerSupport()");
		AppEvents.report(customerSupport).execute();
	}
	
	public void LoadBannerAds () {
		Debug.Log (">>>>>> MunerisController: LoadBannerAds");
		AppEvents.report(bannerAd).execute();
	}
	
	public void RemoveBannerAds () {
		Debug.Log (">>>>>> MunerisController: RemoveBannerAds");
		// Only checks and logs the banner state reported by the callback.
		if (!callback.IsBannerAdvWork) {
			Debug.Log ("no banner ads!!!");
		}
	}

	public void ShowBannerAds () {
		Debug.Log (">>>>>> MunerisController: ShowBannerAds");
		LoadBannerAds ();
	}
	
	public void HideBannerAds () {
		Debug.Log (">>>>>> MunerisController: HideBannerAdv");
		RemoveBannerAds ();
	}

	/// <summary>
	/// Example: a call with 5 moves the bottom UI by 100 and loads a banner. After 5 s the flag
	/// clears and the UI moves back. Calls made during those 5 s are ignored.
	/// </summary>
	public void ShowBannerAdsForSecondsWithCallBack(float time) {
		if (isCountingBannerDown == false) {
			isCountingBannerDown = true;
			InGameUIController.Instance.BottomObjectVerticalMove(100);
			StartCoroutine(StartShowingBannerAds(time));
		}
	}

	public IEnumerator StartShowingBannerAds(float time){
		// Stays true for the whole wait, then is cleared before removal.
		MunerisCallback.ShowBannerAdv = true;
		ShowBannerAds();
		yield return new WaitForSeconds(time);
		MunerisCallback.ShowBannerAdv = false;
		RemoveBannerAds();
		isCountingBannerDown = false;
		InGameUIController.Instance.BottomObjectMoveBack();
	}

	public void ShowRewardVideoWithCallBack () {

		// The overlay is shown first and hidden on each path that does not request a video.
		// LoadRewardVideo checks availability again through HasRewardVideo.
		LoadingController.instance.showLoading ();
		// In the editor, no video is requested, and the loading overlay is hidden again.
		if (Application.isEditor) {
			LoadingController.instance.hideLoading ();
		} else {
			Debug.Log ("Takeovers.checkAvailability(rewardVideo).getAvailableCount()" + Takeovers.checkAvailability (rewardVideo).getAvailableCount ());
			//check available count, if zero, skip reward video.
			if (Takeovers.checkAvailability (rewardVideo).getAvailableCount () <= 0) {
				LoadingController.instance.hideLoading ();
				return;
			}
			LoadRewardVideo ();
		}
	}

     public void queryProductMessages()
	{
		//Get all virtual items available for your application
		VirtualItems.find().setCallback (
			new  IFindVirtualItemsCallbackDelegates(
			delegate(List<VirtualItem> virtualItems, CallbackContext callbackContext, MunerisException exception)
			{
				if(exception == null){
				}
			}
			)).execute();
	}
	
	public void onProductMessageReceived (string itemName, int quantity)
	{
        Debug.Log (string.Format (">>>> onConsoleRewardSucceeded: {0}, {1}", itemName, quantity));

		// Creates the entry before adding. Example: a missing "2" starts at 0, and a quantity of 4
		// leaves it at 4.
		if (!DataCenter.Instance.RCurrencyList.ContainsKey("2")) {
			DataCenter.Instance.RCurrencyList.Add("2", 0);
		}

		DataCenter.Instance.RCurrencyList ["2"] = DataCenter.Instance.RCurrencyList ["2"] + quantity;
	}
	
	public void queryVirtualGoods ()
	{
		//Request a list of all virtual goods for which you can make purchases
		VirtualGoods.find().setCallback( 
			new IFindVirtualGoodsCallbackDelegates(
				delegate(List<VirtualGood> virtualGoods, CallbackContext callbackContext, MunerisException exception)
		{
			// Note: If exception is not null, the action was not successful.
			if (exception == null) {
				foreach (VirtualGood vg in virtualGoods) {
					// The price string is stored under the good id plus "Price", for example
					// "gem_package1Price". Store data is refreshed once, after all prices are
					// written.
					PlayerPrefs.SetString(vg.getVirtualGoodId()+"Price", vg.getAppStoreLocalizedData().getPriceAndCurrency().getPrice());
				}
				DataCenter.Instance.RestoreStoreData();
			}
		})).execute();
	}

	void tryUpdateCurrencyInEditor () {
		// Writes fixed text under one price key, then refreshes the store data, as
		// queryVirtualGoods does after a real lookup.
		PlayerPrefs.SetString("package04Price", "editor edited");
		DataCenter.Instance.RestoreStoreData();
		Debug.Log("tryUpdateCurrencyInEditor called");
	}
	
	public void LuckDraw () {
		// Returns silently while another store operation holds the guard.
		if (IsPurchasing) {
			return;
		}

		IsPurchasing = true;
		LoadingController.instance.showLoading ();
	
		// Registered before the lookup so the handler exists before purchase() is executed.
		Callbacks.set (
			new IPurchaseVirtualGoodCallbackDelegates (
			delegate(VirtualGood virtualGood, 
			         CallbackContext callbackContext, 
			         MunerisException exception) {
			// Note: If exception is not null, the action was not successful.
			if (exception == null) {
				if (!DataCenter.Instance.RCurrencyList.ContainsKey("2")) {
					DataCenter.Instance.RCurrencyList.Add("2", 0);
				}
				VirtualItemAndQuantity VIandQ = virtualGood.getVirtualItemBundle().getVirtualItemAndQuantities() [0];
				// Success needs the first bundle item to be LuckyDraw; any other item, or an
				// exception, yields Fail.
				if (string.Compare(VIandQ.getVirtualItem().getVirtualItemId(), "LuckyDraw") == 0) {
					Debug.Log ("Lucky draw succeeded");
					LuckyDrawUI.PurchaseLuckDrawStatus = StoreStatus.Success;
					IsPurchasing = false;
					LoadingController.instance.hideLoading ();
				}
				else {
					LuckyDrawUI.PurchaseLuckDrawStatus = StoreStatus.Fail;
					IsPurchasing = false;
					LoadingController.instance.hideLoading ();
				}
			}
			else {
				LuckyDrawUI.PurchaseLuckDrawStatus = StoreStatus.Fail;
				IsPurchasing = false;
				LoadingController.instance.hideLoading ();
			}
		}));

		VirtualGoods.find().setCallback(
			new IFindVirtualGoodsCallbackDelegates(
			delegate(List<VirtualGood> virtualGoods, CallbackContext callbackContext, MunerisException exception) {
			// Note: If exception is not null, the action was not successful.
			if (exception == null) {
				foreach (VirtualGood g in virtualGoods) {
					
					if (string.Equals(g.getVirtualGoodId(), Luckdraw)) {
						// The guard stays set after this return until the purchase handler clears
						// it.
						g.purchase().execute();
						return;
					}
				}
				// No good matched, so no purchase callback will come.
				LoadingController.instance.hideLoading ();
				IsPurchasing = false;
			} else {
				LoadingController.instance.hideLoading ();
				IsPurchasing = false;
			}
		})).execute();
	}

	public void PurchareSuperCharge (int i) {
		// Read before the guard check and captured by the lookup closure below.
		StoreProduct SelectedPack = DataCenter.Instance.SuperCharge[i];

		if (IsPurchasing) {
			return;
		}
		
		IsPurchasing = true;
		LoadingController.instance.showLoading ();

		Callbacks.set(new IPurchaseVirtualGoodCallbackDelegates(
			delegate(VirtualGood virtualGood,
			         CallbackContext callbackContext,
			         MunerisException exception) {
			// Note: If exception is not null, the action was not successful.
			if (exception == null) {
				Debug.Log ("got SuperCharge callback");
				VirtualItemAndQuantity VIandQ = virtualGood.getVirtualItemBundle().getVirtualItemAndQuantities()[0];
				// The effect and subscriber run only for a SuperCharge item, but the overlay and
				// guard are cleared for every outcome below.
				if (string.Compare(VIandQ.getVirtualItem().getVirtualItemId(), "SuperCharge") == 0) {
					onPurchaseSuperChargeSucceeded(virtualGood.getVirtualGoodId(), VIandQ.getQuantity ());
					if (superchargeCallback != null) {
						superchargeCallback();
					}
				} 
			} 

			LoadingController.instance.hideLoading ();
			IsPurchasing = false;
		}));

		VirtualGoods.find().setCallback (
			new IFindVirtualGoodsCallbackDelegates (
			delegate(List<VirtualGood> virtualGoods, CallbackContext callbackContext, MunerisException exception)
			{
				Debug.Log(SelectedPack.NameTap);
				//Note: If exception is not null, the action was not successful.
				if (exception == null) {
					bool found = false;
					foreach (VirtualGood g in virtualGoods) {
						// found records any match, and the loop continues, so each good with this
						// id is purchased.
						if (string.Equals(g.getVirtualGoodId(), SelectedPack.NameTap)) {
							//Purchase item	
							found = true;
							g.purchase().execute();
						}
					}
					// No good matched, so no purchase callback will come.
					if (!found) {
						LoadingController.instance.hideLoading ();
						IsPurchasing = false;
					}
				} else {
					Debug.Log("exceptions in purchase: " + exception.Message);
					LoadingController.instance.hideLoading ();
					IsPurchasing = false;
				}	
			})).execute();
	}

	public void PurchasePackage (int i) {
		StoreProduct SelectedPack = DataCenter.Instance.IAPPrice[i];

		Debug.Log (">>>>>> MunerisController: PurchasePackage :" + SelectedPack.NameTap);

		// Reported before the guard check, so presses made during a purchase are still reported.
		MunerisController.Report ("[Shop] Buy package Request ");

		if (IsPurchasing) {
			Debug.Log("PurchasePackage Robin: is purchsing, return");
			return;
		}
		
		IsPurchasing = true;
		LoadingController.instance.showLoading ();
		
		// You can implement ICallback to be notified when the purchase is completed.
		Callbacks.set (
			new IPurchaseVirtualGoodCallbackDelegates (
			delegate(VirtualGood virtualGood, 
			         CallbackContext callbackContext, 
			         MunerisException exception) {
			// Note: If exception is not null, the action was not successful.
			if (exception == null) {
			}
			// Cleared whether or not the purchase succeeded; this handler credits nothing.
			IsPurchasing = false;
			LoadingController.instance.hideLoading ();
		}));
		
		//Request a list of all virtual goods for which you can make purchases
		VirtualGoods.find().setCallback (
			new IFindVirtualGoodsCallbackDelegates (
			delegate(List<VirtualGood> virtualGoods, CallbackContext callbackContext, MunerisException exception)
			{
				Debug.Log(SelectedPack.NameTap);	
				//Note: If exception is not null, the action was not successful.
				if (exception == null) {
					bool found = false;
					foreach (VirtualGood g in virtualGoods) {
						if (string.Equals(g.getVirtualGoodId(), SelectedPack.NameTap)) {
							Debug.Log("iap pressed");
							//Purchase item	
							found = true;
							g.purchase().execute();
						}
					}
					// No good matched, so no purchase callback will come.
					if (!found) {
						LoadingController.instance.hideLoading ();
						IsPurchasing = false;
					}
				} else {
					Debug.Log("exceptions in purchase: " + exception.Message);
					LoadingController.instance.hideLoading ();
					IsPurchasing = false;
				}
				
			})
			).execute();
	}
	
	public void PurchaseRestore () {
		Debug.Log (">>> Muneris Controller: Restore");

		if (IsPurchasing) {
			return;
		}

		IsPurchasing = true;
		LoadingController.instance.showLoading ();

		// The fallback is armed before the restore request, and the Awake restore handler sets it
		// to -1 on reply.
		hideRetoreCntDwn = 60.0f;
		VirtualGoods.restore().execute();
	}

	public void LogFlurryEvent (string eventName, Hashtable @params ) {
		AppEvents.report(eventName).execute();
	}

	public void LogFlurryEvent (string eventName) {
		AppEvents.report(eventName).execute();
	}

	public void GotoStore() {
		AppEvents.report("Rate").execute();

		// Logs the Rate takeover availability after the event has already been reported.
		Debug.Log ("Takeovers.checkAvailability (Rate).isPrecise ();" + Takeovers.checkAvailability ("Rate").isPrecise ());
		Debug.Log ("Takeovers.checkAvailability (Rate).getAvailableCount ();" + Takeovers.checkAvailability ("Rate").getAvailableCount ());
	
	}
	
	void OnGUI () {
	}

	public void onPurchaseSuperChargeSucceeded (string itemName, int quantity)
	{
		// Stores 1 under the item id, then runs the bonus for each SuperCharge entry whose NameTap
		// equals that id. Example: a match on key 2 calls ExecuteSuperCharge(2).
		PlayerPrefs.SetInt(itemName, 1);
		foreach (KeyValuePair<int, StoreProduct> entry in DataCenter.Instance.SuperCharge) 
		{
			if (entry.Value.NameTap.Equals(itemName))
			{
				BonusEffect.Instance.ExecuteSuperCharge(entry.Key);
			}
		}
	}
}
