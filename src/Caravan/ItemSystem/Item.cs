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
	}
}
