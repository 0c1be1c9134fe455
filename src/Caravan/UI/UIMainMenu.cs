/*
 * Runs the main menu. Awake binds each button to its handler. Each time the menu is enabled,
 * continue and load game are shown only when the profile manager reports a latest profile, and the
 * table is then repositioned so hidden buttons leave no gaps. Continue loads that profile behind
 * the loading screen and switches to the HUD. New game and load game both open the profile
 * selection menu, with character creation on or off. Credits opens its own menu, options shows a
 * dialog, and exit quits the game.
 */
using UnityEngine;

using elbeRo;
using elbeRo.UI.Menu;
using Caravan.Profile;
using Caravan.UI.Dialogs;
using Caravan.UI.ProfileSelection;
using Caravan.Utilities;

namespace Caravan.UI
{
	[AddComponentMenu("Caravan/UI/Main Menu")]
	public class UIMainMenu : UIMenuSingleton<UIMainMenu>
	{
		protected override void Awake()
		{
			base.Awake();
			UIEventListener.Get(continueButton).onClick = HandleContinueButtonClickEvent;
			UIEventListener.Get(newGameButton).onClick = HandleNewGameButtonClickEvent;
			UIEventListener.Get(optionsButton).onClick = HandleOptionsButtonClickEvent;
			UIEventListener.Get(creditsButton).onClick = HandleCreditsButtonClickEvent;
			UIEventListener.Get(exitButton).onClick = HandleExitButtonClickEvent;
			UIEventListener.Get(loadGameButton).onClick = HandleLoadGameButtonClickEvent;
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			// Show/Hide continue button
			var latestProfile = ProfileManager.GetLatestProfile();
			NGUITools.SetActive(continueButton, latestProfile != null);
			NGUITools.SetActive(loadGameButton, latestProfile != null);

			// Reposition the table
			buttonTable.Reposition();
		}

		void HandleContinueButtonClickEvent(GameObject button)
		{
			// The loading-screen callback runs later and needs this instance to deactivate the
			// menu, so it is captured here.
			var me = this;
			// The latest profile is looked up again at click time instead of reusing the one
			// checked in OnEnable.
			var profile = ProfileManager.GetLatestProfile();
			if (profile != null) {
				UILoadingScreen.Instance.Show(() =>
				{
					// The profile loads behind the loading screen; the menu closes and the HUD opens
					// only if loading works, but the loading screen is always hidden.
					if (ProfileManager.LoadProfile(profile)) {
						MenuManager.Instance.DeactivateMenuImmediately(me);
						MenuManager.Instance.ActivateMenu("HUD", null, MenuDeactivationType.Deactivate);
					}
					UILoadingScreen.Instance.Hide();
				});
			}
		}

		void HandleNewGameButtonClickEvent(GameObject button)
		{
			var profileSelection = MenuManager.Instance.GetMenu("ProfileSelection") as UIProfileSelection;
			// The mode flag is set before ActivateMenu, so it is already in place when the
			// selection menu becomes active.
			profileSelection.EnableCharacterCreation = true;
			// The deactivation type is None, so hiding the main menu is left to the callback
			// passed to ActivateMenu.
			MenuManager.Instance.ActivateMenu("ProfileSelection", () => { MenuManager.Instance.DeactivateMenu("MainMenu"); }, MenuDeactivationType.None);
		}

		void HandleLoadGameButtonClickEvent(GameObject button)
		{
			var profileSelection = MenuManager.Instance.GetMenu("ProfileSelection") as UIProfileSelection;
			// Same flow as new game, but with character creation off, so filled slots show play
			// instead of delete.
			profileSelection.EnableCharacterCreation = false;
			MenuManager.Instance.ActivateMenu("ProfileSelection", () => { MenuManager.Instance.DeactivateMenu("MainMenu"); }, MenuDeactivationType.None);
		}

		void HandleOptionsButtonClickEvent(GameObject button)
		{
			UIOptionsDialog.Instance.Show();
		}

		void HandleCreditsButtonClickEvent(GameObject button)
		{
			MenuManager.Instance.ActivateMenu("Credits", () => { MenuManager.Instance.DeactivateMenu("MainMenu"); }, MenuDeactivationType.None);
		}

		void HandleExitButtonClickEvent(GameObject button)
		{
			GameUtilities.QuitGame();
		}

		#region Fields

		[VerifyNotNull]
		[Header("Buttons")]
		[SerializeField]
		GameObject continueButton;

		[VerifyNotNull]
		[SerializeField]
		GameObject loadGameButton;

		[VerifyNotNull]
		[SerializeField]
		GameObject newGameButton;

		[VerifyNotNull]
		[SerializeField]
		GameObject optionsButton;

		[VerifyNotNull]
		[SerializeField]
		GameObject creditsButton;

		[VerifyNotNull]
		[SerializeField]
		GameObject exitButton;

		[VerifyNotNull]
		[Space(32)]
		[SerializeField]
		UITable buttonTable;

		#endregion
	}
}
