using UnityEngine;

namespace Caravan.ItemSystem
{
	/// <summary>
	/// Base of the extension assets that give an item its kind's data.
	/// </summary>
	public abstract class ItemExtension : ScriptableObject
	{
	}
}
