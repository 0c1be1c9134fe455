using System.Globalization;

namespace Caravan.Extensions
{
	public static class CreditsExtensions
	{
		/// <summary>
		/// The amount as display text, in the given number format (grouped digits when null).
		/// </summary>
		public static string ToCredits(this int credits, string format)
		{
			return credits.ToString(format ?? "N0", CultureInfo.InvariantCulture) + " Cr";
		}
	}
}
