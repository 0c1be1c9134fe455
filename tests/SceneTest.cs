using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene; Add builds objects as the scene loader does.</summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Engine.Clear();
		Engine.SetScreenSize(1280, 720);
	}

	protected static GameObject Add(string name, GameObject parent = null)
	{
		var go = new GameObject(name);

		if (parent != null)
		{
			go.transform.SetParent(parent.transform, false);
		}

		return go;
	}

	protected static void Frames(int count, float deltaTime = 0.1f)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Frame(deltaTime);
		}
	}
}
