using System.Collections;

using UnityEngine;

/// <summary>
/// A coroutine that needs no component of its own: it runs on a hidden host object and can be
/// killed for good.
/// </summary>
public class Coroutine
{
	private static MonoBehaviour host;

	private bool killed;

	public static Coroutine Create(IEnumerator routine)
	{
		if (!host)
		{
			host = new GameObject("Coroutines").AddComponent<CoroutineHost>();
		}

		var coroutine = new Coroutine();
		host.StartCoroutine(coroutine.Run(routine));
		return coroutine;
	}

	public void KillCoroutine()
	{
		this.killed = true;
	}

	private IEnumerator Run(IEnumerator routine)
	{
		while (!this.killed && routine.MoveNext())
		{
			yield return routine.Current;
		}
	}

	private sealed class CoroutineHost : MonoBehaviour
	{
	}
}
