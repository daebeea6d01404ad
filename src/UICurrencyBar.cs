/*
 * Shows a currency as a progress bar filled toward the value of its limit currency, with a "max"
 * label and an animated count. The base setup fills the shared fields. The overridden
 * UpdateDisplayValue replaces the base label tween with one that moves the bar and the number
 * together. Update polls the data every frame and starts that tween whenever the stored value
 * differs from nowValue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UICurrencyBar : UICurrencyDisplay 
{
	[SerializeField] protected UIProgressBar  progressBar;
	[SerializeField] protected UILabel 		lblMax;

	void Start () 
	{
	}
	
	void Update () 
	{
		// If something goes directly (not by function), check value
		if (storedCurrency != null)
		{
			if (nowValue 			!= DataCenter.Instance.GetRCurrencyData(storedCurrency.CurrencyID))
			{
				UpdateDisplayValue(storedCurrency);
			}
		}
	}
	
	protected override void UpdateDisplayValue(Currency currency)
	{
		double maxValue 			= DataCenter.Instance.GetRCurrencyData(currency.LimitByCurrencyID);
		nowValue 					= DataCenter.Instance.GetRCurrencyData(currency.CurrencyID);
		lblMax.text 				= Localization.Get("txt_max") + ": " + MathUtil.GetDisplayNumber(maxValue, 3, true);
		ValueChangeTween(progressBar, lblNowValue, nowValue, maxValue, 1f, 30, Ease.Linear);
	}

	public override void SetupCurrencyDisplay(Currency currency)
	{
		base.SetupCurrencyDisplay(currency);
		double maxValue 			= DataCenter.Instance.GetRCurrencyData(currency.LimitByCurrencyID);
		lblMax.text 				= Localization.Get("txt_max") + ": " + MathUtil.GetDisplayNumber(maxValue, 3, true);
		progressBar.value 			= MathUtil.GetProgressBarValue(nowValue, maxValue);
	}
	
	private void ValueChangeTween(UIProgressBar target, UILabel text, double nowValue, double max, float duration, int steps, Ease equation)
	{
		// Cancels any coroutine running on this behaviour, so a newer target replaces an older
		// tween instead of running beside it.
		StopAllCoroutines();

		// Drops jump straight to the new value; only increases are animated.
		if (nowValue 				< realTimeCurrencyValue)
		{
			float aimValue 				= MathUtil.GetProgressBarValue(nowValue, max);
			target.value 				= aimValue;
			realTimeCurrencyValue 		= nowValue;
			text.text 					= MathUtil.GetDisplayNumber(nowValue, 3, true);
		}
		else
		{
			StartCoroutine(ValueChangedThread(target, text, nowValue, max, duration, steps, equation));
		}
	}

	IEnumerator ValueChangedThread(UIProgressBar target, UILabel text, double nowValue, double max, float duration, int steps, Ease equation)
	{
		float waittime 				= duration / steps;
		// One step is waited before the loop, so a full run takes steps + 1 waits.
		yield return new WaitForSeconds(waittime);

		float aimValue 				= MathUtil.GetProgressBarValue(nowValue, max);
		float orig 					= target.value;
		double origValue 			= realTimeCurrencyValue;
		double increasePerStep 		= (nowValue - realTimeCurrencyValue) / steps;

		for (int i = 1; i <= steps; i++)
		{
			float change 				= Equations.ChangeFloat(i, orig, (aimValue-orig), steps, equation);
			// The count moves in rounded whole increments: from 100 to 130 over 30 steps it shows
			// 101, 102 and so on, while the bar follows the chosen easing.
			realTimeCurrencyValue 		= origValue + Convert.ToInt64(increasePerStep * i);
			target.value 				= change;
			text.text 					= MathUtil.GetDisplayNumber(realTimeCurrencyValue, 3, true);
			yield return new WaitForSeconds(waittime);
		}
		// The final snap removes any rounding left by the per-step increments.
		target.value 				= aimValue;
		realTimeCurrencyValue 		= nowValue;
		text.text 					= MathUtil.GetDisplayNumber(realTimeCurrencyValue, 3, true);
	}
}
