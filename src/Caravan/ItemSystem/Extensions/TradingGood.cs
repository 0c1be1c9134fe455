/*
 * Marks an item as a trading good of a given kind.
 */
namespace Caravan.ItemSystem.Extensions
{
	public class TradingGood : ItemExtension
	{
		public TradingGoodType Type;
	}
}
