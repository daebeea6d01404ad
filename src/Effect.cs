/*
 * Holds a multiplier, an addend, a count and extra effects, starting at the neutral values 1, 0
 * and 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class Effect
{
	public double Multiples;
	public double Addend;
	public int Count;

	public List<EffectExtra> ExtraEffect = new List<EffectExtra> ();

	public Effect ()
	{
		Multiples = 1;
		Addend = 0;
		Count = 0;
	}
}
