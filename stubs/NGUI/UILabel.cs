// Stand-in for NGUI's UILabel, UITable and UIEventListener.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField]
	private string mText;

	public string text
	{
		get { return mText; }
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

	/// <summary>Lays the active children out one below the other, each as high as its widget.</summary>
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
			var widget = child.GetComponent<UIWidget>();
			child.localPosition = new Vector3(0f, -y);
			y += (widget ? widget.height : 0f) + padding.y;
		}

		if (onReposition != null)
		{
			onReposition();
		}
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
