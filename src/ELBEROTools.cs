using UnityEngine;

public static class ELBEROTools
{
	/// <summary>
	/// Destroys the object at once; allowDestroyingAssets lets it destroy assets as well.
	/// </summary>
	public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
	{
		if (obj)
		{
			Object.DestroyImmediate(obj, allowDestroyingAssets);
		}
	}
}
