/*
 * Serializable list of item entries, such as a quest reward's items.
 */
using System;
using System.Collections.Generic;

namespace Caravan.ItemSystem
{
	[Serializable]
	public class InventorySettings
	{
		public List<InventoryItem> Items = new List<InventoryItem>();
	}
}
