/*
 * Finds a UIRoot among its parents and stores it in a static property shared by every UIBase,
 * gathers child transitions on first access, and calls the DoReset hook on each enable.
 */
using System;

using elbeRo.UI.Transition;

using UnityEngine;

[AddComponentMenu("")]
[Obsolete("This will be removed sooner later, please don't use it anymore. Inherit from ITransitionContainer", false)]
public class UIBase : CachedMonoBehaviour, IReset, ITransitionContainer, IUIBase
{
	public static UIRoot Root
	{
		get;
		private set;
	}

	private AbstractTransition[] transitionsDoNotUseDirectly;

	public virtual AbstractTransition[] Transitions
	{
		get
		{
			if (transitionsDoNotUseDirectly == null)
			{
				// Includes inactive children; the array is built once, so children added later are
				// not seen.
				transitionsDoNotUseDirectly = GetComponentsInChildren<AbstractTransition>(true);
			}

			return transitionsDoNotUseDirectly;
		}
	}

	protected override void Awake()
	{
		base.Awake();

		if (!Root)
		{
			Root = gameObject.GetComponentInParents<UIRoot>();
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		if (!Root)
		{
			Root = gameObject.GetComponentInParents<UIRoot>();
		}

		this.DoReset();
	}

	protected virtual void OnDisable()
	{
	}

	private Coroutine tweenCoroutine;

	public virtual void DoReset()
	{
	}
}
