using UnityEngine;

public static class GameObjectExtensions
{
	/// <summary>
	/// The first T on the GameObject or on its parents, or null.
	/// </summary>
	public static T GetComponentInParents<T>(this GameObject go) where T : Component
	{
		for (var transform = go.transform; transform; transform = transform.parent)
		{
			var component = transform.GetComponent<T>();

			if (component)
			{
				return component;
			}
		}

		return null;
	}

	public static void Destroy(this GameObject go)
	{
		Object.Destroy(go);
	}
}
