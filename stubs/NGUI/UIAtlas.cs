// Stand-in for NGUI's UIAtlas, UISpriteData, BetterList, NGUIMath and NGUITools.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();
	public Texture texture;

	public UISpriteData GetSprite(string name)
	{
		return spriteList.Find(s => s.name == name);
	}
}

[System.Serializable]
public class UISpriteData
{
	public string name;
	public int x;
	public int y;
	public int width;
	public int height;
}

public class BetterList<T>
{
	public T[] buffer = new T[8];
	public int size;

	/// <summary>
	/// Only reading by index is offered here; NGUI's BetterList also sets items by index.
	/// </summary>
	public T this[int i]
	{
		get { return buffer[i]; }
	}

	public void Add(T item)
	{
		if (size == buffer.Length)
		{
			System.Array.Resize(ref buffer, size * 2);
		}

		buffer[size++] = item;
	}
}

public static class NGUIMath
{
	/// <summary>A pixel rect of a texture (y from the top) as a UV rect (y from the bottom).</summary>
	public static Rect ConvertToTexCoords(Rect rect, int width, int height)
	{
		return width == 0 || height == 0 ? rect : new Rect(rect.x / width, 1f - rect.yMax / height, rect.width / width, rect.height / height);
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go)
		{
			go.SetActive(state);
		}
	}

	public static bool GetActive(Behaviour mb)
	{
		return mb && mb.enabled && mb.gameObject.activeInHierarchy;
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		return trans ? trans.GetComponentInParent<T>() : null;
	}
}
