/*
 * Serialized reward values that QuestRecord.GetQuestReward hands out from the quest asset.
 */
using System;

using Caravan.ItemSystem;

namespace Caravan.QuestSystem
{
	[Serializable]
	public class QuestReward
	{
		public int Experience;
		public int Credits;
		public InventorySettings Items = new InventorySettings();
	}
}
