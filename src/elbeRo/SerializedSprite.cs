using UnityEngine;

namespace elbeRo
{
	/// <summary>
	/// A sprite asset: the atlas and the name of the sprite in it.
	/// </summary>
	public class SerializedSprite : ScriptableObject
	{
		public UIAtlas atlas;
		public string spriteName;
	}
}
