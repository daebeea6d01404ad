/*
 * Shows the stored currency's amount and unit, the premium count, taps per second and income per
 * second, and counts the amount up or down toward new values. Start hooks UpdateCPSValue and
 * UpdateDisplay into the Timer's UI callback. UpdateDisplay starts a tween whenever the data no
 * longer matches nowValue. nowValue holds the target read from the data, and realTimeCurrencyValue
 * holds the number on screen that the tween moves.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UICurrencyDisplay : MonoBehaviour 
{
	public const int MainDisplayDigit = 5;
	public const int DecimalDigit = 2;

	[SerializeField] protected UILabel 	lblNowValue;
	[SerializeField] protected UILabel 	lblUnit;
	[SerializeField] protected UILabel 	lblCPS;
	[SerializeField] protected UILabel 	premiumLabel;

	[SerializeField] private UILabel 	tapPerSecLabel;
	[SerializeField] private TweenScale currencyMeatScale;

	public static UICurrencyDisplay Instance;

	protected double nowValue;
	protected double realTimeCurrencyValue;
	protected Currency storedCurrency;
	/// <summary>
	/// Starts at -1, so the first UpdateDisplay tick differs from the data and pushes the real
	/// value through the setter.
	/// </summary>
	protected int premium = -1;
	public string unit = string.Empty;

	/// <summary>
	/// Works as a running flag: it is above zero while ValueChangedThread runs and is set to zero
	/// when it ends.
	/// </summary>
	private float tweenRemainTime;
	private int tweenStep;
	private double tweenAimValue;
	private bool tweenReset;

    public UILabel PremiumLabel
	{
		get
		{
			return premiumLabel;
		}
	}

    public TweenScale CurrencyMeatScale 
	{ 
		get
		{
			return currencyMeatScale;
		}
	}

	public UILabel LblNowValue
	{
		get
		{
			return lblNowValue;
		}
	}

	public double NowValue
	{
		get
		{
			return nowValue;
		}
	}

	public double RealTimeCurrencyValue
	{
		get
		{
			return realTimeCurrencyValue;
		}
	}

	public Currency StoredCurrency
	{
		get
		{
			return storedCurrency;
		}
	}

	public int Premium 	
	{
		get
		{
			return premium;
		}
		set
		{
			premiumLabel.text 					= value.ToString();
			// Each new value is written to PlayerPrefs as well as shown.
			PlayerPrefs.SetString("CURRENCY_SAVE2", value.ToString());
			premium 				= value;
		}
	}

	void Awake()
	{
		// Each instance overwrites the static field on Awake, so the last one to wake is the one
		// that other code reaches.
		Instance 						= this;
	}

	void Start () 
	{
		// Timer Settings
		Timer.Instance.UIUpdateFunction       	+= UpdateCPSValue;
		Timer.Instance.UIUpdateFunction       	+= UpdateDisplay;
	}

	public void UpdateDisplay()
	{
		if (!GameController.Instance.isGameStarted) return;

		double currentCurrency 			= DataCenter.Instance.GetRCurrencyData(storedCurrency.CurrencyID);
		// The raw amount is saved to PlayerPrefs on every tick, whether or not it changed.
		PlayerPrefs.SetString("CURRENCY_SAVE1", currentCurrency.ToString());
		// If something goes directly (not by function), check value
		if (storedCurrency != null)
		{
			if (nowValue 				!= currentCurrency)
			{
				UpdateDisplayValue(storedCurrency);
			}
		}
		if (DataCenter.Instance.RCurrencyList.ContainsKey("2"))
		{
			int curPremium 						= Convert.ToInt32(DataCenter.Instance.RCurrencyList["2"]);
			if (Premium 						!= curPremium)
			{
				Premium 						= curPremium;
			}
		}
		// A currency task check is queued on every tick once the game has started.
		TaskController.Instance.AddPendingCheckKey(TaskCondition.CURRENCY.ToString());
	}

    	public void UpdateCPSValue()
	{
		// Takes the larger of the two click counters; auto tapping raises the floor to
		// AutoTapMaxCount. Above 15 the character is Fast, 1 to 15 Normal, otherwise Idle. For
		// example, 20 taps gives Fast.
		int count 						= Mathf.Max(ActionController.UserClickCountPerSce, ActionController.UserClickCount);
		if (MainInputController.IsAutoTaping) 	count = Mathf.Max(GameSetting.AutoTapMaxCount, count);
		tapPerSecLabel.text 			= string.Format("{0} {1}", count, "tap/s");
		if (count > 15)
		{
			CharacterControl.Instance.SetSpeed(CharacterSpeed.Fast);
		}
		else if (count > 0)
		{
			CharacterControl.Instance.SetSpeed(CharacterSpeed.Normal);
		}
		else
		{
			CharacterControl.Instance.SetSpeed(CharacterSpeed.Idle);
		}
		
		double increasePerSec 			= DataCenter.Instance.GetTotalIncreae("1");

		lblCPS.text 						= MathUtil.GetDisplayNumber(increasePerSec, 3, true) + "/sec";
	}

	public virtual void SetupCurrencyDisplay(Currency currency)
	{
		// Start value should be calculated.
		storedCurrency 				= currency;
		nowValue 					= DataCenter.Instance.GetRCurrencyData(currency.CurrencyID);
		// Formats the amount with two decimals and returns its unit through the out parameter,
		// which is then shown in lblUnit.
		lblNowValue.text 			= MathUtil.GetDecimalNumer(out unit, nowValue, DecimalDigit);
		lblUnit.text                = unit;

		premiumLabel.text 			= DataCenter.Instance.GetRCurrencyData("2").ToString();
		// Lines up the on-screen value with the data, so the next tween starts here and not from
		// zero.
		realTimeCurrencyValue 		= nowValue;
	}

	protected virtual void UpdateDisplayValue(Currency currency)
	{
		nowValue 					= DataCenter.Instance.GetRCurrencyData(currency.CurrencyID);
		ValueChangeTween(lblNowValue, nowValue, 1f, 30);
	}

	public virtual void UpdateDisplayValueByUser(Currency currency)
	{
		nowValue 					= DataCenter.Instance.GetRCurrencyData(currency.CurrencyID);
		ValueChangeTween(lblNowValue, nowValue, 1f, 30);
	}
		
	private void ValueChangeTween(UILabel text, double aimValue, float duration, int steps)
	{
		// A running tween is retargeted rather than doubled. It restarts from the value now shown
		// toward the new aim, using half the duration when the aim is lower.
		if (tweenRemainTime > 0)
		{
			tweenRemainTime 			= 
				(aimValue 				< realTimeCurrencyValue) ? duration/2 : duration;
			tweenStep					= steps;
			tweenAimValue 				= aimValue;

			tweenReset 					= true;
		}
		else
		{
			StartCoroutine(ValueChangedThread(text, aimValue, duration, steps));
		}
	}

	IEnumerator ValueChangedThread(UILabel text, double aimValue, float duration, int steps)
	{
		tweenRemainTime 			= duration;
		tweenStep					= steps;
		tweenAimValue 				= aimValue;
		float waittime 				= tweenRemainTime / tweenStep;
		double origValue 			= realTimeCurrencyValue;
		// The steps are linear: from 0 to 300 over 30 steps the label shows 10, 20 and so on, one
		// step every 1/30 s.
		double increasePerStep 		= (tweenAimValue - realTimeCurrencyValue) / tweenStep;

		for (int i = 1; i < tweenStep + 1; i++)
		{
			// A retarget from ValueChangeTween restarts the count at step 1, with fresh timing and
			// increments taken from the current on-screen value.
			if (tweenReset)
			{
				tweenReset = false;
				i = 1;
				waittime = tweenRemainTime / tweenStep;
				origValue = realTimeCurrencyValue;
				increasePerStep = (tweenAimValue - realTimeCurrencyValue) / tweenStep;
			}
			realTimeCurrencyValue 	= origValue + (increasePerStep * i);
			text.text 				= MathUtil.GetDecimalNumer(out unit, realTimeCurrencyValue, DecimalDigit);
			lblUnit.text            = unit;
			yield return new WaitForSeconds(waittime);
		}
		realTimeCurrencyValue 		= tweenAimValue;
		text.text 					= MathUtil.GetDecimalNumer(out unit, realTimeCurrencyValue, DecimalDigit);
		lblUnit.text                = unit;
		// Clearing the flag lets the next ValueChangeTween start a new coroutine.
		tweenRemainTime = 0;
	}
}
