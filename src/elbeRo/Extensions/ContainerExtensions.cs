using UnityEngine;

namespace elbeRo.Extensions
{
	public static class ContainerExtensions
	{
		/// <summary>
		/// Returns the children that carry a T to the GameObjectPool and leaves the others. The
		/// flag is passed on by the callers and changes nothing here.
		/// </summary>
		public static void ClearItems<T>(this Component container, bool flag) where T : Component
		{
			var transform = container.transform;

			for (int i = transform.childCount - 1; i >= 0; i--)
			{
				var child = transform.GetChild(i);

				if (child.GetComponent<T>())
				{
					GameObjectPool.ReturnToPool(child.gameObject);
				}
			}
		}
	}
}
