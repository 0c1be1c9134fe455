/*
 * Plays the attached Animation each time the component is enabled, after an optional delay in
 * seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("ELBERO/UI/UIAnimation")]
[RequireComponent(typeof(Animation))]
public class UIAnimation : UIBase 
{ 
	public float delay = 0f;
	private Coroutine playCoroutine;

	protected override void OnEnable() 
	{
		base.OnEnable();
		// The handle is kept so OnDisable can kill a pending start; Play clears it once the delay
		// has passed.
		this.playCoroutine = Coroutine.Create(this.Play(this.delay));
	}

	protected override void OnDisable() 
	{
		if (this.playCoroutine != null)
		{
			this.playCoroutine.KillCoroutine();
			this.playCoroutine = null;
		}

		base.OnDisable();
	}
	
	public IEnumerator Play(float delay)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}

		this.playCoroutine = null;
		var cachedAnimation = this.GetComponent<Animation>();

		if (cachedAnimation)
		{
			cachedAnimation.Play();
		}
	}
} 
