/*
 * Animates one atlas sprite laid out as a grid of sheetWidth by sheetHeight cells, showing one
 * cell per frame. UpdateSprite turns the frame index into a grid position, UpdateUVs turns that
 * into a pixel rectangle inside the sprite's atlas area and stores it as the outer UV, and OnFill
 * draws with it. OnDisable puts the whole sprite area back.
 */
using System.Collections;
using System.Reflection;
using UnityEngine;

[AddComponentMenu("ELBERO/UI/UIAnimatedSpriteSheet")]
[ExecuteInEditMode]
public sealed class UIAnimatedSpriteSheet : UIAbstractAnimatedSprite
{
	[SerializeField]
	public int sheetWidth = 1;
	[SerializeField]
	public int sheetHeight = 1;

	private Vector2 frame;
	private Rect originalUV;
	private Vector2 frameSize;
	private FieldInfo mOuterUVField;

	public override int NumTotalFrames
	{
		get { return this.sheetHeight * this.sheetWidth; }
	}

	// For compatibility reasons as NGUI rev 330 makes mOuterUV private
	private Rect OuterUV
	{
		get
		{
			if (this.mOuterUVField == null)
			{
				// The field is looked up once by reflection and cached for both accessors.
				this.mOuterUVField = typeof(UIBasicSprite).GetField("mOuterUV", BindingFlags.Instance | BindingFlags.NonPublic);
			}

			return (Rect)this.mOuterUVField.GetValue(this);
		}
		set
		{
			if (this.mOuterUVField == null)
			{
				this.mOuterUVField = typeof(UIBasicSprite).GetField("mOuterUV", BindingFlags.Instance | BindingFlags.NonPublic);
			}

			this.mOuterUVField.SetValue(this, value);
		}
	}

	#region Initialization
	protected override void Awake()
	{
		var spriteData = this.atlas != null ? this.atlas.GetSprite(this.spriteName) : null;

		if (spriteData != null)
		{
			// Pixel area of the whole sheet in the atlas, the base for every cell.
			this.originalUV = new Rect(spriteData.x, spriteData.y, spriteData.width, spriteData.height);
		}

		this.frame = Vector2.zero;
		// Both values must be set before base Awake, which calls UpdateSprite and so UpdateUVs.
		this.frameSize = new Vector2(1f / this.sheetWidth, 1f / this.sheetHeight);

		// Important to call it last!
		base.Awake();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		UpdateSprite();
	}
	#endregion

	#region Methods
	protected override void OnDisable()
	{
		base.OnDisable();
		if (this.atlas != null && this.atlas.texture != null)
		{
			this.OuterUV = NGUIMath.ConvertToTexCoords(this.originalUV, this.atlas.texture.width, this.atlas.texture.height);
			this.MarkAsChanged();
		}
	}

	private void UpdateUVs()
	{
		if (this.atlas != null && this.atlas.texture != null)
		{
			var uv = this.frame;
			uv.x = this.originalUV.x + (uv.x * this.originalUV.width);
			uv.y = this.originalUV.y + (uv.y * this.originalUV.height);
			// Example: sheet at x 100 with width 200 and sheetWidth 4; frame.x 0.5 gives a cell
			// starting at 200 and 50 pixels wide.
			var rect = new Rect(uv.x, uv.y, this.frameSize.x * this.originalUV.width, this.frameSize.y * this.originalUV.height);

			this.OuterUV = NGUIMath.ConvertToTexCoords(rect, this.atlas.texture.width, this.atlas.texture.height);
			// The widget is sized to one cell in pixels.
			this.width = (int)rect.width;
			this.height = (int)rect.height;
			this.MarkAsChanged();
		}
	}

	#region Play once
	public IEnumerator PlayOnce(System.Action onComplete = null)
	{
		// The previous wrap mode comes back once play turns false; Once leaves the sprite on its
		// first frame.
		var prevMode = this.wrapeMode;
		this.wrapeMode = WrapMode.Once;

		this.Play();

		while (this.play)
		{
			yield return null;
		}

		this.wrapeMode = prevMode;

		if (onComplete != null)
		{
			onComplete();
		}
	}
	#endregion

	public void SetFrame(int frame)
	{
		// Out-of-range frames are clamped, e.g. 20 on a 4x4 sheet shows frame 15.
		this.currentFrame = Mathf.Clamp(frame, 0, this.NumTotalFrames - 1);
		UpdateSprite();
	}

	protected override void UpdateSprite()
	{
		var i = this.currentFrame;
		// Row-major: with sheetWidth 4, frame 6 gives column 2 and row 1.
		var x = i % this.sheetWidth;
		var y = (i - x) / this.sheetWidth;

		// Determine frame
		this.frame.x = x / (float)this.sheetWidth;
		this.frame.y = y / (float)this.sheetHeight;
		UpdateUVs();
	} 
	#endregion

	#region UIBasicSprite fix

	public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols)
	{
		Texture tex = mainTexture;
		if (tex == null) return;
		if (this.mSprite == null) this.mSprite = this.atlas.GetSprite(this.spriteName);
		if (this.mSprite == null) return;

		int offset = verts.size;
		// Passing OuterUV for both outer and inner UVs makes the fill use the current cell.
		Fill(verts, uvs, cols, OuterUV, OuterUV);

		if (onPostFill != null)
		{
			onPostFill(this, offset, verts, uvs, cols);
		}
	}



	#endregion
}
