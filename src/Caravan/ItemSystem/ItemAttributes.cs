using System;

namespace Caravan.ItemSystem
{
	/// <summary>
	/// Values of an item that an entry can set instead of the item's own.
	/// </summary>
	[Serializable]
	public class ItemAttributes
	{
	}
}
