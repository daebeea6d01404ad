using System;
using System.Collections.Generic;
using SimpleJSON;

namespace SelfClass
{
	/// <summary>
	/// A series of thresholds on one currency; each one the currency reaches completes a step.
	/// </summary>
	public class Achievement
	{
		public string AchievementID;
		public TaskCondition Condition;
		public string TargetID;
		public string IconName;
		public List<double> Thresholds = new List<double>();
		/// <summary>
		/// Steps completed so far.
		/// </summary>
		public int Level;

		private string name;

		public Achievement(JSONNode Data)
		{
			AchievementID = (string)Data["achievementId"];
			name = (string)Data["name"];
			IconName = (string)Data["iconName"];
			Condition = (TaskCondition)Enum.Parse(typeof(TaskCondition), (string)Data["condition"]);
			TargetID = (string)Data["targetId"];
			foreach (JSONNode value in Data["values"].Children)
				Thresholds.Add(value.AsDouble);
		}

		public string Name
		{
			get { return Localization.Get(name); }
		}

		public bool IsCompleteSeries
		{
			get { return Level >= Thresholds.Count; }
		}

		/// <summary>
		/// Completes every step the currency has reached; true when any was.
		/// </summary>
		public bool Advance()
		{
			bool advanced = false;
			while (!IsCompleteSeries && DataCenter.Instance.GetRCurrencyData(TargetID) >= Thresholds[Level])
			{
				Level++;
				advanced = true;
			}
			return advanced;
		}
	}
}
