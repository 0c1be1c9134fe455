using System.Linq;
using Caravan;
using Caravan.Profile;
using UnityEngine;

/// <summary>Each test starts with no saved profile and no loaded player, on the example's UI root.</summary>
public abstract class GameTest : SceneTest
{
	protected GameTest()
	{
		foreach (var profile in ProfileManager.Profiles.ToArray())
		{
			ProfileManager.DeleteProfile(profile);
		}

		if (LocalPlayer.Instance.IsInitialized)
		{
			LocalPlayer.Instance.Shutdown();
		}

		CaravanScene.Build();
	}

	protected static bool Shown(string path)
	{
		return CaravanScene.Find(path).activeInHierarchy;
	}

	protected static void Start()
	{
		CaravanScene.Root.SetActive(true);
		Engine.Frame();
	}
}
