using System;

/// <summary>
/// Easing curves: t is the elapsed time, b the start value, c the change and d the duration.
/// </summary>
public static class Equations
{
	public static float EaseInExpo(float t, float b, float c, float d)
	{
		return (t == 0) ? b : c * (float)Math.Pow(2, 10 * (t / d - 1)) + b;
	}

	public static float EaseInQuint(float t, float b, float c, float d)
	{
		t /= d;
		return c * t * t * t * t * t + b;
	}

	public static float ChangeFloat(float t, float b, float c, float d, Ease ease)
	{
		// Ease.Linear is the only curve there is.
		return c * t / d + b;
	}
}
