using System.Collections.Generic;

using UnityEngine;

namespace elbeRo
{
	/// <summary>
	/// Keeps copies of prefabs for reuse: returned copies are deactivated and taken out of their
	/// parent until the same prefab is asked for again.
	/// </summary>
	public static class GameObjectPool
	{
		private static readonly Dictionary<GameObject, GameObject> prefabs = new Dictionary<GameObject, GameObject>();
		private static readonly Dictionary<GameObject, Stack<GameObject>> pooled = new Dictionary<GameObject, Stack<GameObject>>();

		/// <summary>
		/// A returned copy of the prefab, or a new one, placed last under the parent.
		/// </summary>
		public static GameObject Instantiate(GameObject prefab, Transform parent)
		{
			Stack<GameObject> stack;

			if (pooled.TryGetValue(prefab, out stack))
			{
				while (stack.Count > 0)
				{
					var go = stack.Pop();

					if (go)
					{
						go.transform.SetParent(parent, false);
						go.SetActive(prefab.activeSelf);
						return go;
					}
				}
			}

			var copy = Object.Instantiate(prefab, parent);
			prefabs[copy] = prefab;
			return copy;
		}

		/// <summary>
		/// Sends OnReturnedToPool to the object's components, deactivates it and takes it out of
		/// its parent.
		/// </summary>
		public static void ReturnToPool(GameObject go)
		{
			go.SendMessage("OnReturnedToPool", null, SendMessageOptions.DontRequireReceiver);
			go.SetActive(false);
			go.transform.SetParent(null, false);

			GameObject prefab;

			if (prefabs.TryGetValue(go, out prefab))
			{
				Stack<GameObject> stack;

				if (!pooled.TryGetValue(prefab, out stack))
				{
					pooled[prefab] = stack = new Stack<GameObject>();
				}

				stack.Push(go);
			}
		}
	}
}
