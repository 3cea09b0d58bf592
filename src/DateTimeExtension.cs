using System;

public static class DateTimeExtension
{
	/// <summary>
	/// Reads what DateTime.ToString() wrote. Anything else, such as the empty date of a new player,
	/// gives DateTime.MinValue, so the time since it is long but never negative.
	/// </summary>
	public static DateTime ToDateTime(this string value)
	{
		DateTime dateTime;
		return DateTime.TryParse(value, out dateTime) ? dateTime : DateTime.MinValue;
	}
}
