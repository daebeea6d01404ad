/*
 * Computes a bonus as Modifier times the summed counts of the listed IDs, taken from the
 * DataCenter dictionary for IDType. Extra recomputes this on every read.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectExtra
{
	public ListIDType IDType;
	public double Modifier;
	public string[] ObjectIDList;

	public EffectExtra ()
	{
	}

	public EffectExtra (ListIDType type, double modifier, string[] list)
	{
		IDType = type;
		Modifier = modifier;
		// An empty list is only logged; GetTotalAmount then counts nothing.
		if (list.GetLength (0) == 0)
			Debug.Log ("Null Effect Extra List");
		ObjectIDList = list;
	}

	public double Extra
	{
		get
		{
			return RefreshEffectExtra ();
		}
	}

	public double RefreshEffectExtra ()
	{
		return Modifier * GetTotalAmount ();
	}

	public int GetTotalAmount ()
	{
		int amount = 0;
		Dictionary<string, int> systemObject = DataCenter.GetListByIDType (IDType);
		// A first entry of "0" counts every entry in the dictionary. For example, counts {a:2,
		// b:3} with Modifier 0.5 give 2.5.
		if (ObjectIDList.Length > 0 && ObjectIDList [0].Equals ("0")) {
			foreach (KeyValuePair<string, int> pair in systemObject) {
				amount += pair.Value;
			}
		} else {
			for (int i = 0; i < ObjectIDList.GetLength(0); i++) {
				// Listed IDs that are absent from the dictionary add nothing.
				if (systemObject.ContainsKey (ObjectIDList[i])) {
					amount += systemObject [ObjectIDList [i]];
				}
			}
		}
		return amount;
	}

}
