using System.Collections.Generic;
using System.Linq;

using elbeRo;

using UnityEngine;

namespace Caravan.ItemSystem
{
	/// <summary>
	/// An item asset.
	/// </summary>
	public class Item : ScriptableObject
	{
		public SerializedSprite Image;
		public ItemType Type;
		public List<ItemExtension> Extensions = new List<ItemExtension>();

		/// <returns>The first extension of type T, or null.</returns>
		public T GetExtension<T>() where T : ItemExtension
		{
			return this.Extensions.OfType<T>().FirstOrDefault();
		}
	}
}
