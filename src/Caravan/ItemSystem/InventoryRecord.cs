/*
 * Holds a caravan's item records in a list that callers may edit directly; Count and GetItems only
 * read it.
 */
using System;
using System.Collections.Generic;

namespace Caravan.ItemSystem
{
	/// <summary>
	/// The items a caravan carries.
	/// </summary>
	public class InventoryRecord
	{
		public List<ItemRecord> Items { get; } = new List<ItemRecord>();

		public int Count
		{
			get { return this.Items.Count; }
		}

		public List<ItemRecord> GetItems(Predicate<ItemRecord> match)
		{
			return this.Items.FindAll(match);
		}
	}
}
