using UnityEngine;

namespace elbeRo
{
	/// <summary>
	/// A singleton that creates its own GameObject when it is first asked for and none is in the
	/// scene.
	/// </summary>
	public abstract class AutoCreatedMonoBehaviourSingleton<T> : CachedMonoBehaviour where T : AutoCreatedMonoBehaviourSingleton<T>
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				if (!instance)
				{
					var found = FindObjectsOfType<T>();
					instance = found.Length > 0 ? found[0] : new GameObject(typeof(T).Name).AddComponent<T>();
				}

				return instance;
			}
		}
	}
}
