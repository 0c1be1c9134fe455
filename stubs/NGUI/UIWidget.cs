// Stand-in for NGUI's widget chain UIRect -> UIWidget -> UIBasicSprite -> UISprite.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	private Transform mTrans;

	public Transform cachedTransform
	{
		get { return mTrans ? mTrans : (mTrans = transform); }
	}

	protected virtual void Awake()
	{
	}

	protected virtual void OnEnable()
	{
	}

	protected virtual void OnDisable()
	{
	}

	protected void Start()
	{
		OnStart();
	}

	public void Update()
	{
		OnUpdate();
	}

	protected virtual void OnStart()
	{
	}

	protected virtual void OnUpdate()
	{
	}
}

public class UIWidget : UIRect
{
	public delegate void OnPostFillCallback(UIWidget widget, int bufferOffset, BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols);

	public OnPostFillCallback onPostFill;

	[SerializeField]
	protected Color mColor = Color.white;
	[SerializeField]
	protected int mWidth = 100;
	[SerializeField]
	protected int mHeight = 100;

	/// <summary>Set by MarkAsChanged: the panel has to fill the widget again.</summary>
	public bool hasChanged { get; set; }

	public Color color
	{
		get { return mColor; }
		// Color, alpha, width and height only store the value here; NGUI's UIWidget also marks the
		// widget changed and keeps width and height at least its minimum.
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int width
	{
		get { return mWidth; }
		set { mWidth = value; }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = value; }
	}

	public virtual Texture mainTexture
	{
		get { return null; }
	}

	public void MarkAsChanged()
	{
		hasChanged = true;
	}

	public virtual void MakePixelPerfect()
	{
	}

	public virtual void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols)
	{
	}
}

public abstract class UIBasicSprite : UIWidget
{
	[System.NonSerialized]
	private Rect mOuterUV = new Rect(0f, 0f, 1f, 1f);

	/// <summary>Writes the widget's quad, centred on its pivot, with the corners of the outer UV rect.</summary>
	protected void Fill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols, Rect outer, Rect inner)
	{
		// Only a plain quad is written and inner is unused; NGUI's UIBasicSprite also fills
		// sliced, tiled and filled sprites.
		float x0 = -mWidth * 0.5f, y0 = -mHeight * 0.5f, x1 = x0 + mWidth, y1 = y0 + mHeight;
		verts.Add(new Vector3(x0, y0));
		verts.Add(new Vector3(x0, y1));
		verts.Add(new Vector3(x1, y1));
		verts.Add(new Vector3(x1, y0));
		uvs.Add(new Vector2(outer.xMin, outer.yMin));
		uvs.Add(new Vector2(outer.xMin, outer.yMax));
		uvs.Add(new Vector2(outer.xMax, outer.yMax));
		uvs.Add(new Vector2(outer.xMax, outer.yMin));

		for (int i = 0; i < 4; i++)
		{
			cols.Add(mColor);
		}
	}
}

public class UISprite : UIBasicSprite
{
	[SerializeField]
	private UIAtlas mAtlas;
	[SerializeField]
	private string mSpriteName;

	[System.NonSerialized]
	protected UISpriteData mSprite;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; mSprite = null; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set
		{
			mSpriteName = value;
			mSprite = null;
			MarkAsChanged();
		}
	}

	public override Texture mainTexture
	{
		get { return mAtlas ? mAtlas.texture : null; }
	}

	/// <summary>Sizes the widget to its sprite's pixels.</summary>
	public override void MakePixelPerfect()
	{
		var sprite = mAtlas ? mAtlas.GetSprite(mSpriteName) : null;

		if (sprite != null)
		{
			width = sprite.width;
			height = sprite.height;
		}
	}
}
