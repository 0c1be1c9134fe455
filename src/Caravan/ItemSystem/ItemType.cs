/*
 * Item kinds that Item.Type and ItemRecord.ItemType report.
 */
namespace Caravan.ItemSystem
{
	public enum ItemType
	{
		Misc,
		TradingGood
	}
}
