using Caravan.ItemSystem;
using elbeRo;

using UnityEngine;

namespace Caravan.UI
{
	/// <summary>
	/// Shows an item record's image; only an interactable one takes clicks.
	/// </summary>
	[AddComponentMenu("Caravan/UI/Inventory Item")]
	public class UIInventoryItem : CachedMonoBehaviour
	{
		public bool interactable = true;

		[VerifyNotNull, SerializeField]
		private UISprite image;

		public ItemRecord ItemRecord { get; private set; }

		/// <param name="owner">Not used by the items here.</param>
		/// <param name="flag">Passed on by the callers; changes nothing here.</param>
		public void UpdateData(ItemRecord itemRecord, object owner, bool flag)
		{
			this.ItemRecord = itemRecord;
			this.image.ApplySerializedSprite(itemRecord.Item.Image);
		}
	}
}
