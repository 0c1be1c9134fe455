/*
 * A pause menu that freezes game time while it is open. Show sets the time scale to zero before
 * showing, and Hide sets it back to one only when the base dialog actually starts hiding. The
 * buttons continue, load the last checkpoint, open options, return to the main menu or quit the
 * game, and the Pause input also closes the menu.
 */
using UnityEngine;
using elbeRo;
using Caravan.Utilities;

namespace Caravan.UI.Dialogs
{
	[AddComponentMenu("Caravan/UI/Dialogs/Pause Dialog")]
	public class UIPauseDialog : AbstractDialog<UIPauseDialog>
	{
		// Fields
		[VerifyNotNull, Header("Buttons"), SerializeField]
		private GameObject continueButton;
		[VerifyNotNull, SerializeField]
		private GameObject loadLastCheckpointButton;
		[VerifyNotNull, SerializeField]
		private GameObject backToMainMenuButton;
		[VerifyNotNull, SerializeField]
		private GameObject optionsButton;
		[VerifyNotNull, SerializeField]
		private GameObject exitGameButton;

		// Methods
		protected override void OnAwake()
		{
			base.OnAwake();
			UIEventListener.Get(this.backToMainMenuButton).onClick = this.HandleBackToMainMenuButtonClickEvent;
			UIEventListener.Get(this.continueButton).onClick = this.HandleContinueButtonClickEvent;
			UIEventListener.Get(this.loadLastCheckpointButton).onClick = this.HandleLoadLastCheckpointButtonClickEvent;
			UIEventListener.Get(this.optionsButton).onClick = this.HandleOptionsButtonClickEvent;
			UIEventListener.Get(this.exitGameButton).onClick = this.HandleExitButtonClickEvent;
		}

		protected override void Update()
		{
			base.Update();
			// Update still runs at a time scale of zero, so the Pause button can close the dialog.
			// The IsHiding check prevents a second hide while one is already under way.
			if (Input.GetButtonDown("Pause") && !this.IsHiding)
			{
				this.Hide(null);
			}
		}

		public void Show()
		{
			Time.timeScale = 0f;
			this.ShowInternal(null, null);
		}

		public override void UpdateData()
		{
		}

		public override bool Hide(System.Action onComplete = null)
		{
			bool flag = base.Hide(onComplete);
			// When the base refuses to hide, time stays frozen to match the dialog that is still
			// open.
			if (flag)
			{
				Time.timeScale = 1f;
			}
			return flag;
		}

		private void HandleBackToMainMenuButtonClickEvent(GameObject button)
		{
			// The dialog is hidden only if the callback reports that the exit really happened;
			// otherwise the pause menu stays up.
			Caravan.Utilities.GameUtilities.ExitToMainMenu(true, delegate (bool wasExit) {
				if (wasExit)
				{
					this.Hide(null);
				}
			});
		}

		private void HandleContinueButtonClickEvent(GameObject button)
		{
			this.Hide(null);
		}

		private void HandleLoadLastCheckpointButtonClickEvent(GameObject button)
		{
			GameUtilities.LoadLastCheckpoint();
			// Hiding afterwards sets the time scale back to one.
			this.Hide(null);
		}

		private void HandleOptionsButtonClickEvent(GameObject button)
		{
			// Options open on top of the pause dialog, which stays open with time still frozen.
			MonoBehaviourSingleton<UIOptionsDialog>.Instance.Show();
		}

		private void HandleExitButtonClickEvent(GameObject button)
		{
			GameUtilities.QuitGame(true);
		}
	}
}
