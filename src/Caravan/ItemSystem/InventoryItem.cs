using System;

using Caravan.Encounter;

namespace Caravan.ItemSystem
{
	/// <summary>
	/// An item entry of an inventory asset, with the marker it belongs to and, when
	/// OverrideAttributes is set, its own attributes.
	/// </summary>
	[Serializable]
	public class InventoryItem
	{
		public Item Item;
		public MarkerSettings Marker;
		public bool OverrideAttributes;
		public ItemAttributes Attributes;
	}
}
