public static class NumberExtension
{
	/// <summary>
	/// Drops the fraction, as a cast does.
	/// </summary>
	public static int ToInt(this float value)
	{
		return (int)value;
	}
}
