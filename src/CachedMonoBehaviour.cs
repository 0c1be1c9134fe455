using UnityEngine;

/// <summary>
/// Base of the project's components: caches the transform and GameObject on first use, so they
/// work even before Awake, and tells whether the application is quitting.
/// </summary>
public abstract class CachedMonoBehaviour : MonoBehaviour
{
	private Transform cachedTransformField;
	private GameObject cachedGameObjectField;

	public Transform cachedTransform
	{
		get
		{
			if (!this.cachedTransformField)
			{
				this.cachedTransformField = this.transform;
			}

			return this.cachedTransformField;
		}
	}

	public GameObject cachedGameObject
	{
		get
		{
			if (!this.cachedGameObjectField)
			{
				this.cachedGameObjectField = this.gameObject;
			}

			return this.cachedGameObjectField;
		}
	}

	protected static bool IsApplicationShuttingDown
	{
		get;
		private set;
	}

	protected virtual void Awake()
	{
	}

	protected virtual void OnEnable()
	{
	}

	private void OnApplicationQuit()
	{
		IsApplicationShuttingDown = true;
	}
}
