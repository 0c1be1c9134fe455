// Stand-in for NGUI's UILabel, UITable, UIGrid, UIToggle and UIEventListener.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField]
	private string mText;

	public string text
	{
		get { return mText; }
		// Setting text here only stores it; NGUI's UILabel also marks the label changed so it is
		// redrawn.
		set { mText = value; }
	}
}

public class UITable : MonoBehaviour
{
	public delegate void OnReposition();

	public OnReposition onReposition;
	public System.Comparison<Transform> onCustomSort;
	public bool repositionNow;
	public Vector2 padding;

	protected void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>Lays the active children out one below the other, each as high as its tallest widget.</summary>
	public void Reposition()
	{
		var children = new List<Transform>();

		for (int i = 0; i < transform.childCount; i++)
		{
			if (transform.GetChild(i).gameObject.activeSelf)
			{
				children.Add(transform.GetChild(i));
			}
		}

		if (onCustomSort != null)
		{
			children.Sort(onCustomSort);
		}

		float y = 0f;

		foreach (var child in children)
		{
			float height = 0f;

			foreach (var widget in child.GetComponentsInChildren<UIWidget>())
			{
				height = widget.height > height ? widget.height : height;
			}

			child.localPosition = new Vector3(0f, -y);
			y += height + padding.y;
		}

		if (onReposition != null)
		{
			onReposition();
		}
	}
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 100f;

	/// <summary>Lays the active children out side by side, one cell apart.</summary>
	public void Reposition()
	{
		float x = 0f;

		for (int i = 0; i < transform.childCount; i++)
		{
			var child = transform.GetChild(i);

			if (child.gameObject.activeSelf)
			{
				child.localPosition = new Vector3(x, 0f);
				x += cellWidth;
			}
		}
	}
}

public class UIToggle : MonoBehaviour
{
	public bool value;

	private void OnClick()
	{
		// A click here always flips value; NGUI's UIToggle also keeps toggles of one group
		// exclusive.
		value = !value;
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	private void OnClick()
	{
		if (onClick != null)
		{
			onClick(gameObject);
		}
	}

	public static UIEventListener Get(GameObject go)
	{
		var listener = go.GetComponent<UIEventListener>();
		return listener ? listener : go.AddComponent<UIEventListener>();
	}
}
