using System.Linq;
using Caravan;
using Caravan.Profile;
using System.Reflection;
using elbeRo;
using UnityEngine;

/// <summary>Each test starts as the game does: no saved profile, no loaded player, no event listener, not quitting, on the example's UI root.</summary>
public abstract class GameTest : SceneTest
{
	protected GameTest()
	{
		foreach (var profile in ProfileManager.Profiles.ToArray())
		{
			ProfileManager.DeleteProfile(profile);
		}

		foreach (var singleton in new[] { typeof(Singleton<LocalPlayer>), typeof(Singleton<EventSystem>) })
		{
			singleton.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}

		typeof(CachedMonoBehaviour).GetProperty("IsApplicationShuttingDown", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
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
