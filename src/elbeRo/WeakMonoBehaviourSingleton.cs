using UnityEngine;

namespace elbeRo
{
	/// <summary>
	/// A singleton that lets several instances live: Instance is the first one in the scene, and
	/// no duplicate is destroyed.
	/// </summary>
	public abstract class WeakMonoBehaviourSingleton<T> : CachedMonoBehaviour where T : WeakMonoBehaviourSingleton<T>
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				if (!instance)
				{
					var found = FindObjectsOfType<T>();
					instance = found.Length > 0 ? found[0] : null;
				}

				return instance;
			}
		}
	}
}
