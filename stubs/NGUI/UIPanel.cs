// Stand-in for NGUI's UIPanel, UIDrawCall.Clipping, UIRoot, UIScrollView, UIProgressBar and UICamera.
using UnityEngine;

public class UIDrawCall
{
	public enum Clipping
	{
		None,
		TextureMask,
		SoftClip,
		ConstrainButDontClip
	}
}

public class UIPanel : UIRect
{
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	public Vector4 baseClipRegion;
	public Vector2 clipSoftness;
	public Texture2D clipTexture;
	public string sortingLayerName = "Default";
	public int sortingOrder;

	public bool hasClipping
	{
		get { return clipping == UIDrawCall.Clipping.SoftClip || clipping == UIDrawCall.Clipping.TextureMask; }
	}

	public Vector4 finalClipRegion
	{
		get { return baseClipRegion; }
	}

	public Vector4 drawCallClipRange
	{
		get { return finalClipRegion; }
	}

	/// <summary>Rebuilds the panel's draw calls; nothing is drawn here.</summary>
	public void Refresh()
	{
	}

	public UIPanel parentPanel
	{
		get { return cachedTransform.parent ? cachedTransform.parent.GetComponentInParent<UIPanel>() : null; }
	}
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	public int activeHeight
	{
		get { return manualHeight; }
	}
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted
	}

	public Movement movement = Movement.Vertical;
	public UIProgressBar verticalScrollBar;
	public bool disableDragIfFits;
	public float scrollWheelFactor = 0.25f;

	/// <summary>The bounds of the content, in the panel's space.</summary>
	public Bounds bounds { get; set; }

	public UIPanel panel
	{
		get { return GetComponent<UIPanel>(); }
	}

	public bool canMoveHorizontally
	{
		get { return movement != Movement.Vertical; }
	}

	public bool canMoveVertically
	{
		get { return movement != Movement.Horizontal; }
	}

	public bool shouldMoveHorizontally
	{
		get { return bounds.size.x > panel.finalClipRegion.z; }
	}

	public bool shouldMoveVertically
	{
		get { return bounds.size.y > panel.finalClipRegion.w; }
	}

	/// <summary>Moves the content back to its start.</summary>
	public void ResetPosition()
	{
		transform.localPosition = Vector3.zero;
	}

	/// <summary>Keeps the content where it is after a layout change.</summary>
	public void UpdatePosition()
	{
	}

	/// <summary>Moves the content by the wheel delta along the axis it can move on.</summary>
	public void Scroll(float delta)
	{
		var offset = delta * scrollWheelFactor;
		transform.localPosition += canMoveVertically ? new Vector3(0f, offset) : new Vector3(offset, 0f);
	}
}

public class UIProgressBar : UIWidget
{
	public float value;
}

public class UICamera : MonoBehaviour
{
	public static Vector2 lastEventPosition;

	/// <summary>Sends an event to the object under the pointer, as NGUI's input does.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go && go.activeInHierarchy)
		{
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		}
	}
}
