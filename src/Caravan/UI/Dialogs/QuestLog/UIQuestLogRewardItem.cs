/*
 * Shows an item's image in a reward slot and keeps the item until the pooled instance is returned,
 * when the reference is cleared.
 */
using Caravan.ItemSystem;
using elbeRo;
using UnityEngine;

namespace Caravan.UI.Dialogs.QuestLog
{
	[AddComponentMenu("Caravan//UI/Dialogs/QuestLog/Quest Log Reward Item")]
	public class UIQuestLogRewardItem : CachedMonoBehaviour
	{
		public Item Item { get; private set; }

		[VerifyNotNull, SerializeField]
		private UISprite image;

		public void UpdateData(Item item)
		{
			this.Item = item;
			this.image.ApplySerializedSprite(item.Image, false, true);
		}

		private void OnReturnedToPool()
		{
			this.Item = null;
		}
	}
}
