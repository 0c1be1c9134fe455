/*
 * Animates through every atlas sprite whose name starts with prefix, in sorted name order, showing
 * one sprite per frame.
 */
using System.Collections.Generic;

using UnityEngine;

public sealed class UIAnimatedSpritePrefix : UIAbstractAnimatedSprite
{
	public string prefix;
	
	private List<string> spriteNames = new List<string>();

	public override int NumTotalFrames
	{
		get { return this.spriteNames.Count; }
	}

	#region Initialization
	protected override void Awake()
	{
		// The list must be filled before base Awake, which reads NumTotalFrames and calls
		// UpdateSprite.
		this.RebuildSpriteList();
		base.Awake();
	} 
	#endregion

	#region Methods
	protected override void UpdateSprite()
	{
		// Keeps the current sprite when no atlas sprite matches the prefix and the list is empty.
		if (spriteNames.Count == 0)
		{
			return;
		}

		this.spriteName = spriteNames[this.currentFrame];
		this.MakePixelPerfect();
	}

	private void RebuildSpriteList()
	{
		spriteNames.Clear();

		if (atlas != null)
		{
			List<UISpriteData> sprites = atlas.spriteList;
			int size = sprites.Count;

			for (int i = 0, imax = size; i < imax; ++i)
			{
				UISpriteData sprite = sprites[i];

				// An empty or null prefix takes every sprite in the atlas.
				if (string.IsNullOrEmpty(prefix) || sprite.name.StartsWith(prefix))
				{
					spriteNames.Add(sprite.name);
				}
			}

			// Sorting makes the frame order follow the sprite names.
			spriteNames.Sort();
		}
	} 
	#endregion
}
