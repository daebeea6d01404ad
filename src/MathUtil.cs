using System;
using System.Globalization;

/// <summary>
/// Number formatting for the UI: amounts of 1000 and more are scaled to a unit, 1500 is "1.5K".
/// </summary>
public static class MathUtil
{
	private static readonly string[] units = { "", "K", "M", "B", "T" };

	/// <summary>
	/// Shows at most digits significant digits, whole numbers in full: 3 gives "3", 102 gives
	/// "102", 1.234 gives "1.23" and 123456 gives "123K". Without units the number is not scaled.
	/// </summary>
	public static string GetDisplayNumber(double value, int digits, bool withUnit)
	{
		string unit = withUnit ? ScaleToUnit(ref value) : string.Empty;
		int integerDigits = Math.Abs(value) < 1 ? 1 : (int)Math.Floor(Math.Log10(Math.Abs(value))) + 1;
		return Format(value, Math.Max(0, digits - integerDigits)) + unit;
	}

	/// <summary>
	/// The scaled number with up to decimals decimals, its unit given out: 1234567 gives "1.23"
	/// and "M".
	/// </summary>
	public static string GetDecimalNumer(out string unit, double value, int decimals)
	{
		unit = ScaleToUnit(ref value);
		return Format(value, decimals);
	}

	/// <summary>
	/// now / max kept within 0..1; 0 when there is no max.
	/// </summary>
	public static float GetProgressBarValue(double now, double max)
	{
		if (max <= 0) return 0;
		return (float)Math.Min(1, Math.Max(0, now / max));
	}

	private static string ScaleToUnit(ref double value)
	{
		int unitIndex = 0;
		while (Math.Abs(value) >= 1000 && unitIndex < units.Length - 1)
		{
			value /= 1000;
			unitIndex++;
		}
		return units[unitIndex];
	}

	private static string Format(double value, int decimals)
	{
		return value.ToString("0." + new string('#', decimals), CultureInfo.InvariantCulture);
	}
}
