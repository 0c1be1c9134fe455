using System;

using Caravan.Profile;
using elbeRo.UI.Menu;

using UnityEngine;

namespace Caravan.Utilities
{
	public static class GameUtilities
	{
		/// <summary>
		/// Quits the game. The flag is passed on by the callers and changes nothing here.
		/// </summary>
		public static void QuitGame(bool flag = false)
		{
			Application.Quit();
		}

		/// <summary>
		/// Lets the player go and opens the main menu, closing the other menus; reports whether the
		/// exit went ahead. The flag is passed on by the callers and changes nothing here.
		/// </summary>
		public static void ExitToMainMenu(bool flag, Action<bool> onDone)
		{
			LocalPlayer.Instance.Shutdown();
			MenuManager.Instance.ActivateMenu("MainMenu", null, MenuDeactivationType.Deactivate);

			if (onDone != null)
			{
				onDone(true);
			}
		}

		/// <summary>
		/// Loads the profile saved last again.
		/// </summary>
		public static void LoadLastCheckpoint()
		{
			ProfileManager.LoadProfile(ProfileManager.GetLatestProfile());
		}
	}
}
