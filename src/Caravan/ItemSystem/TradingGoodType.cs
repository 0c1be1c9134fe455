/*
 * Kinds of trading good that a TradingGood extension names.
 */
namespace Caravan.ItemSystem
{
	public enum TradingGoodType
	{
		Spices,
		Silk
	}
}
