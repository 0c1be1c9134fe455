/*
 * Drives the prefix-based and sheet-based animated sprites through engine frames and checks which
 * sprite or sheet cell each shows. The helpers configure a sprite while its object is inactive,
 * then activate it. Steps advances 0.11 s per frame, just over one animation frame at 10 FPS, and
 * records the sprite name after each.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AnimatedSpriteTests : SceneTest
{
	static UIAtlas Atlas(params UISpriteData[] sprites)
	{
		var atlas = Add("Atlas").AddComponent<UIAtlas>();
		atlas.texture = new Texture2D(256, 256);
		atlas.spriteList.AddRange(sprites);
		return atlas;
	}

	static UIAnimatedSpritePrefix Prefix(WrapMode mode, UIAbstractAnimatedSprite.Direction direction = UIAbstractAnimatedSprite.Direction.Forward)
	{
		var go = Add("Sprite");
		go.SetActive(false);
		var sprite = go.AddComponent<UIAnimatedSpritePrefix>();
		// Prefix "f" keeps f01, f02, f03 and f10 in name order and drops g01. Widths 10 to 14
		// follow the list order, so the shown f01 must be 13 wide.
		sprite.atlas = Atlas(new[] { "f02", "f10", "g01", "f01", "f03" }.Select((n, i) => new UISpriteData { name = n, width = 10 + i }).ToArray());
		sprite.prefix = "f";
		sprite.wrapeMode = mode;
		sprite.FPS = 10f;
		sprite.direction = direction;
		go.SetActive(true);
		return sprite;
	}

	static string Steps(UIAbstractAnimatedSprite sprite, int count)
	{
		var shown = new string[count];

		for (int i = 0; i < count; i++)
		{
			Engine.Frame(0.11f);
			shown[i] = sprite.spriteName;
		}

		return string.Join(" ", shown);
	}

	[Theory]
	[InlineData(WrapMode.Loop, "f01 f02 f03 f10 f01 f02")]
	[InlineData(WrapMode.Once, "f01 f02 f03 f10 f01 f01")]
	[InlineData(WrapMode.Once, "f10 f03 f02 f01 f10 f10", UIAbstractAnimatedSprite.Direction.Reverse)]
	[InlineData(WrapMode.ClampForever, "f01 f02 f03 f10 f10 f10")]
	[InlineData(WrapMode.PingPong, "f01 f02 f03 f10 f10 f03 f02 f01 f01 f01")]
	public void UIAnimatedSpritePrefix_shows_the_prefixed_sprites_in_order_and_ends_by_wrap_mode(WrapMode mode, string expected, UIAbstractAnimatedSprite.Direction direction = UIAbstractAnimatedSprite.Direction.Forward)
	{
		var sprite = Prefix(mode, direction);
		Assert.Equal(sprite.atlas.GetSprite(sprite.spriteName).width, sprite.width);
		// The name before any frame leads the expected string. Once returns to its first frame and
		// stays there. ClampForever holds the last frame. PingPong repeats f10 at the turn and
		// then stays on f01.
		Assert.Equal(expected, sprite.spriteName + " " + Steps(sprite, expected.Split(' ').Length - 1));
	}

	[Fact]
	public void UIAnimatedSpritePrefix_play_controls_rate_direction_and_rewind()
	{
		var sprite = Prefix(WrapMode.Loop);
		sprite.Pause();
		Assert.Equal("f01 f01", Steps(sprite, 2));
		sprite.Continue();
		Assert.Equal("f02", Steps(sprite, 1));
		sprite.Stop();
		Assert.Equal("f01 f01", Steps(sprite, 2));

		sprite.FPS = 5f;
		sprite.Play();
		// At 5 FPS a frame lasts 0.2 s: after one step only 0.11 s has passed and f01 stays, after
		// two steps 0.22 s has passed and f02 shows.
		Assert.Equal("f01 f02", Steps(sprite, 2));

		sprite.direction = UIAbstractAnimatedSprite.Direction.Reverse;
		sprite.FPS = 10f;
		sprite.Play();
		// Play restarts from the direction's first frame, f10 when reversed, so the first step
		// shows f03 and the loop wraps from f01 back to f10.
		Assert.Equal("f03 f02 f01 f10", Steps(sprite, 4));

		sprite.gameObject.SetActive(false);
		sprite.gameObject.SetActive(true);
		// Re-enabling resets the direction to Forward and restarts, so the next step shows f02.
		Assert.Equal(UIAbstractAnimatedSprite.Direction.Forward, sprite.direction);
		Assert.Equal("f02", Steps(sprite, 1));

		sprite.ignoreTimeScale = true;
		Time.timeScale = 0f;
		Assert.Equal("f03", Steps(sprite, 1));
	}

	[Fact]
	public void Animated_sprites_without_an_atlas_run_and_stop_showing_nothing()
	{
		var prefix = Add("Prefix").AddComponent<UIAnimatedSpritePrefix>();
		var sheet = Add("Sheet").AddComponent<UIAnimatedSpriteSheet>();
		Frames(2, 0.11f);
		sheet.gameObject.SetActive(false);
		Assert.True(string.IsNullOrEmpty(prefix.spriteName));
	}

	[Fact]
	public void UIAnimatedSpriteSheet_shows_one_frame_of_the_sheet_at_a_time()
	{
		var go = Add("Sheet");
		go.SetActive(false);
		var sheet = go.AddComponent<UIAnimatedSpriteSheet>();
		sheet.atlas = Atlas(new UISpriteData { name = "walk", x = 0, y = 0, width = 256, height = 128 });
		sheet.spriteName = "walk";
		sheet.sheetWidth = 4;
		sheet.sheetHeight = 2;
		sheet.FPS = 10f;
		go.SetActive(true);

		var verts = new BetterList<Vector3>();
		var uvs = new BetterList<Vector2>();
		var cols = new BetterList<Color>();
		int postFillOffset = -1;
		sheet.onPostFill = (widget, offset, v, u, c) => postFillOffset = offset;
		verts.Add(Vector3.zero);
		// One vertex is preloaded, so onPostFill must report this widget's vertices starting at
		// index 1. A 256x128 sprite cut into 4x2 cells gives 64x64 frames centred on the origin,
		// hence (-32, -32).
		sheet.OnFill(verts, uvs, cols);
		Assert.Equal(64, sheet.width);
		Assert.Equal(64, sheet.height);
		Assert.Equal(1, postFillOffset);
		Assert.Equal(new Vector3(-32f, -32f), verts[1]);
		Assert.Equal(new Vector2(0f, 0.75f), uvs[0]);
		Assert.Equal(new Vector2(0.25f, 1f), uvs[2]);
		Assert.Equal(4, cols.size);

		Frames(5, 0.11f);
		// Five frames on, cell 5 shows: column 1 of the lower row. SetFrame(99) lands on the last
		// cell, 7, rather than 99 mod 8 = 3.
		Assert.Equal(new Vector2(0.25f, 0.5f), FirstUV(sheet));
		sheet.SetFrame(99);
		Assert.Equal(new Vector2(0.75f, 0.5f), FirstUV(sheet));

		bool done = false;
		sheet.wrapeMode = WrapMode.Loop;
		// PlayOnce runs under Once. After the eighth frame it calls back, restores Loop and is on
		// cell 0 again.
		sheet.StartCoroutine(sheet.PlayOnce(() => done = true));
		Frames(7, 0.11f);
		Assert.Equal(WrapMode.Once, sheet.wrapeMode);
		Frames(1, 0.11f);
		Assert.True(done);
		Assert.Equal(WrapMode.Loop, sheet.wrapeMode);
		Assert.Equal(new Vector2(0f, 0.75f), FirstUV(sheet));

		go.SetActive(false);
		Assert.Equal(new Vector2(0f, 0.5f), FirstUV(sheet));
	}

	static Vector2 FirstUV(UIWidget widget)
	{
		var uvs = new BetterList<Vector2>();
		widget.OnFill(new BetterList<Vector3>(), uvs, new BetterList<Color>());
		return uvs[0];
	}
}
