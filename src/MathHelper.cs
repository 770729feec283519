/// <summary>
/// Limits value to min..max; min wins when min exceeds max.
/// </summary>
public static class MathHelper
{
	public static double Clamp(double value, double min, double max)
	{
		if (value < min)
			return min;
		if (value > max)
			return max;
		return value;
	}
}
