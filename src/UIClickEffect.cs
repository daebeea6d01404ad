/*
 * Shows a floating "+amount" label with a currency icon that fades in, moves along a list of local
 * positions and fades out. It then hides itself and pulses the currency display. The SetupEffect,
 * ChangeIcon and PlayEffect overloads set the text and icon. PlayEffect starts two alpha
 * coroutines and arms Update, which moves the object by elapsed time until the line and curve
 * durations together have passed. SetupPathEffect must supply a non-empty path before playing,
 * because Update indexes it on every frame.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIClickEffect : MonoBehaviour {
	[SerializeField] private UILabel 	label;
	[SerializeField] private UISprite 	icon;

	/// <summary>
	/// Set by PlayEffect and cleared only by FinishPlayEffect; while it is true, further PlayEffect
	/// calls return at once.
	/// </summary>
	private bool 					isPlaying;
	
	private bool 					isReachingTarget;
	private Vector3					temPoint;
	private Vector3					difPoint;
	private float					step;
	private float					duration;

	private List<Vector3> 			path;
	private float					lineDuration = 0.5f;
	private float 					curveDuration = 0.5f;

	public UISprite Icon
	{
		set
		{
			icon 			= value;
		}
		get
		{
			return icon;
		}
	}

	public bool IsPlaying
	{
		get
		{
			return isPlaying;
		}
	}

	// Update is called once per frame
	void Update() 
	{
		if (isReachingTarget)
		{
			if (step >= duration)
			{
				// Finish
				FinishPlayEffect();
				isReachingTarget = false;
			}
			else
			{
				float percentage 			= step / duration;
				// step is below duration here, so the index runs from 0 to Count - 1. With 10
				// points, duration 1 and step 0.55, point 5 is used.
				int pathIndex 				= (int)(percentage * path.Count);
				Vector3 point 				= path[pathIndex];
				transform.localPosition 	= point;
				step 			+= Time.deltaTime;
			}
		}
	}

	public void SetupPathEffect(List<Vector3> path, float lineDuration, float curveDuration)
	{
		this.path 	= path;
		this.lineDuration = lineDuration;
		this.curveDuration 	= curveDuration;
	}

	public void SetupEffect(string clickableID)
	{
		// Load other property from Data.
		string currencyID 			= DataCenter.Instance.ClickableCurrencyList[clickableID][0].CurrencyID;
		ChangeIcon(DataCenter.Instance.CurrencyList[currencyID].IconSpriteName);
		label.text 					= "+" + MathUtil.GetDisplayNumber(
			DataCenter.Instance.GetClickableIncreasePerTap(clickableID, "1"), 3, true);
	}

	public void SetupEffect(string iconSpriteName, string labelText)
	{
		ChangeIcon(iconSpriteName);
		label.text 					= labelText;
	}

	public void PlayEffect(string clickableID)
	{
		SetupEffect(clickableID);
		PlayEffect();
	}

	public void PlayEffect(double increaseAmount)
	{
		// These overloads change the text and icon before calling PlayEffect, so the change shows
		// even when a running effect makes PlayEffect return early.
		label.text 					= "+" + MathUtil.GetDisplayNumber(increaseAmount, 3, true);
		PlayEffect();
	}

	public void PlayEffect(double increaseAmount, string iconSpriteName)
	{
		ChangeIcon(iconSpriteName);
		label.text 					= "+" + MathUtil.GetDisplayNumber(increaseAmount, 3, true);
		PlayEffect();
	}

	public void ChangeIcon(string spriteName)
	{
		icon.spriteName 			= spriteName;
		Utilities.AdjustSpriteSize(icon, 50, 50);
	}

	public void PlayEffect()
	{
		if (isPlaying) 		return;

		isPlaying 					= true;
		label.enabled 				= true;
		icon.enabled 				= true;

		ReachTargetPoint();
	}

	// Animate
	public void ReachTargetPoint()
	{
		step 						= 0f;
		duration 					= lineDuration + curveDuration;

		// Both calls set alpha at once, so the fade-in must come second to leave alpha at 0. The
		// fade-out waits lineDuration, so the two fades together fill duration.
		EffectTweenAlpha(curveDuration, 8, 1f, 0f, lineDuration, true);
		EffectTweenAlpha(lineDuration, 8, 0f, 1f, 0f);

		isReachingTarget			= true;
	}

	public void EffectTweenAlpha(float duration, int step, float from, float to, float delay = 0, bool isDisable = false)
	{
		// With 8 steps from 0 to 1 over 0.5 s, alpha rises by 0.125 every 0.0625 s.
		float stepsize 				= (to - from) / step;
		float waittime 				= duration / step;
		label.alpha 				= from;
		icon.alpha 					= from;
		StartCoroutine(EffectTweenAlphaTo(step, waittime, stepsize, delay, isDisable));
	}

	IEnumerator EffectTweenAlphaTo(int step, float stepTime, float stepSize, float delay, bool isDisable)
	{
		if (delay > 0) yield return new WaitForSeconds(delay);

		for (int i = 0; i < step; i++)
		{
			yield return new WaitForSeconds(stepTime);
			label.alpha 			+= stepSize;
			icon.alpha 				+= stepSize;
		}
		// Only the label's visibility changes here; the icon keeps its state until
		// FinishPlayEffect.
		label.enabled 				= !isDisable;
	}

	public void FinishPlayEffect()
	{
		// Plays the currency display's scale tween forward and hides both widgets, so the next
		// PlayEffect can start.
		UICurrencyDisplay.Instance.CurrencyMeatScale.PlayForward();
		label.enabled 				= false;
		icon.enabled 				= false;
		isPlaying 					= false;
	}
}
