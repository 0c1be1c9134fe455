namespace elbeRo
{
	public static class SpriteExtensions
	{
		/// <summary>
		/// Makes the sprite show the serialized sprite; an unset one changes nothing. The two flags
		/// are passed on by the callers and change nothing here.
		/// </summary>
		public static void ApplySerializedSprite(this UISprite sprite, SerializedSprite serializedSprite, bool flag1 = false, bool flag2 = false)
		{
			if (serializedSprite)
			{
				sprite.atlas = serializedSprite.atlas;
				sprite.spriteName = serializedSprite.spriteName;
			}
		}
	}
}
