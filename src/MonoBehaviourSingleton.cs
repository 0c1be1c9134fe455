using UnityEngine;

/// <summary>
/// A component of which the scene holds one. Instance finds it even while its object is
/// inactive; Awake calls OnAwake, then OnInitialized.
/// </summary>
public abstract class MonoBehaviourSingleton<T> : CachedMonoBehaviour where T : MonoBehaviourSingleton<T>
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (!instance)
			{
				var found = FindObjectsOfType<T>(true);
				instance = found.Length > 0 ? found[0] : null;
			}

			return instance;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		instance = (T)this;
		this.OnAwake();
		this.OnInitialized();
	}

	protected virtual void OnAwake()
	{
	}

	protected virtual void OnInitialized()
	{
	}

	protected virtual void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}
}
