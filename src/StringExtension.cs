namespace DraronexFramework.Utils
{
	public static class StringExtension
	{
		/// <summary>
		/// Parses a whole number, e.g. a coin count shown in a text.
		/// </summary>
		public static int ToInt(this string value)
		{
			return int.Parse(value);
		}
	}
}
