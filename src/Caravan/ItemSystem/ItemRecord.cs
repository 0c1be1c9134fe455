using Caravan.Encounter;

namespace Caravan.ItemSystem
{
	/// <summary>
	/// An item the player has or is shown: the item, the marker it belongs to and the attributes
	/// that override the item's.
	/// </summary>
	public class ItemRecord : UnityEngine.Object
	{
		/// <param name="owner">Not used by the records here.</param>
		/// <param name="source">Not used by the records here.</param>
		public ItemRecord(Item item, object owner, object source, MarkerRecord marker, ItemAttributes attributes)
		{
			this.Item = item;
			this.Marker = marker;
			this.Attributes = attributes;
			this.name = item.name;
		}

		public Item Item { get; private set; }

		public ItemType ItemType
		{
			get { return this.Item.Type; }
		}

		public MarkerRecord Marker { get; private set; }

		public ItemAttributes Attributes { get; private set; }
	}
}
