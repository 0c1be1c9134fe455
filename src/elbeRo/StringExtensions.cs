namespace elbeRo
{
	public static class StringExtensions
	{
		/// <summary>
		/// Replaces the placeholder {key} with the value.
		/// </summary>
		public static string Substitute(this string text, string key, string value)
		{
			return text.Replace("{" + key + "}", value);
		}
	}
}
