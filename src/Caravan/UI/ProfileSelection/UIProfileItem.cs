/*
 * Shows one profile slot in a list. UpdateData fills the portrait, the name and the playtime, and
 * it picks which of the create, play and delete buttons are visible. That choice depends on
 * whether the slot holds a profile and whether character creation mode is on. Button clicks are
 * passed on as events that carry this item, so the list owner can act on its Index or Profile.
 * OnReturnedToPool clears the subscribers and the profile, so a reused item does not notify its
 * previous owner.
 */
using UnityEngine;

using elbeRo;
using Caravan.Profile;
using System.Text;

namespace Caravan.UI.ProfileSelection
{
	[AddComponentMenu("Caravan/UI/Profile Item")]
	public class UIProfileItem : CachedMonoBehaviour
	{
		#region Properties

		public PlayerProfile Profile { get; private set; }

		public int Index { get; private set; }

		#endregion

		public event System.Action<UIProfileItem> OnPlayClicked;

		public event System.Action<UIProfileItem> OnDeleteClicked;

		public event System.Action<UIProfileItem> OnCreateClicked;

		#region Unity Event Functions

		protected override void Awake()
		{
			base.Awake();
			UIEventListener.Get(deleteButton).onClick = HandleDeleteButtonClickEvent;
			UIEventListener.Get(playButton).onClick = HandlePlayButtonClickEvent;
			UIEventListener.Get(createButton).onClick = HandleCreateButtonClickEvent;
		}

		#endregion

		#region Methods

		/// <summary>
		/// The buttons follow from two flags. An empty slot shows create only in creation mode. A
		/// filled slot shows delete in creation mode and play otherwise. An empty slot outside
		/// creation mode shows no button and hides both labels.
		/// </summary>
		public void UpdateData(PlayerProfile profile, int index, bool enableCharacterCreation)
		{
			this.enableCharacterCreation = enableCharacterCreation;
			Index = index;
			this.Profile = profile;

			// Portrait
			NGUITools.SetActive(image.gameObject, profile != null);

			// Buttons
			NGUITools.SetActive(createButton, profile == null && enableCharacterCreation);
			NGUITools.SetActive(playButton, profile != null && !enableCharacterCreation);
			NGUITools.SetActive(deleteButton, profile != null && enableCharacterCreation);

			// Data or datafields?
			if (profile != null) {
				// The portrait is set only when the record has an avatar agent. Otherwise the
				// sprite keeps whatever it showed before.
				if (profile.Record.AvatarAgent) {
					image.ApplySerializedSprite(profile.Record.AvatarAgent.PortraitImage, false, true);
				}
				var time = profile.Playtime;

				descriptionLabel.text = GetLocalizedTimeString(time);

				NGUITools.SetActive(descriptionLabel.gameObject, true);
				NGUITools.SetActive(nameLabel.gameObject, true);
				nameLabel.text = profile.Record.Name;
			} else {
				nameLabel.text = Localizer.Get("ProfileSelection.Label.Name");
				descriptionLabel.text = Localizer.Get("ProfileSelection.Label.NewDescription");

				NGUITools.SetActive(descriptionLabel.gameObject, enableCharacterCreation);
				NGUITools.SetActive(nameLabel.gameObject, enableCharacterCreation);
			}
		}

		/// <summary>
		/// Joins only the non-zero days, hours and minutes, with a space between parts and the
		/// singular key for a count of 1. For example, 1 day, 0 hours and 5 minutes gives "1", the
		/// localized Day, "5", the localized Minutes. Seconds are ignored, so a time under one
		/// minute returns an empty string.
		/// </summary>
		public string GetLocalizedTimeString(System.TimeSpan time)
		{
			var sb = new StringBuilder();
			if (time.Days != 0) {
				sb.Append(time.Days.ToString());
				sb.Append(" ");
				sb.Append(Localizer.Get(time.Days == 1 ? "Day" : "Days"));
			}

			if (time.Hours != 0) {
				if (time.Days != 0) {
					sb.Append(" ");
				}
				sb.Append(time.Hours.ToString());
				sb.Append(" ");
				sb.Append(Localizer.Get(time.Hours == 1 ? "Hour" : "Hours"));
			}

			if (time.Minutes != 0) {
				// A separator is needed whenever any earlier part was written, not only the one
				// just before.
				if (time.Days != 0 || time.Hours != 0) {
					sb.Append(" ");
				}
				sb.Append(time.Minutes.ToString());
				sb.Append(" ");
				sb.Append(Localizer.Get(time.Minutes == 1 ? "Minute" : "Minutes"));
			}
			return sb.ToString();
		}

		void HandleDeleteButtonClickEvent(GameObject button)
		{
			if (OnDeleteClicked != null) {
				OnDeleteClicked(this);
			}
		}

		void HandlePlayButtonClickEvent(GameObject button)
		{
			if (OnPlayClicked != null) {
				OnPlayClicked(this);
			}
		}

		void HandleCreateButtonClickEvent(GameObject button)
		{
			if (OnCreateClicked != null) {
				OnCreateClicked(this);
			}
		}

		void OnReturnedToPool()
		{
			// Dropping the handlers here keeps a pooled item that is reused later from raising
			// events into old listeners.
			OnCreateClicked = null;
			OnPlayClicked = null;
			OnDeleteClicked = null;
			Profile = null;
			enableCharacterCreation = false;
		}
		#endregion

		#region Variables

		[VerifyNotNull]
		[SerializeField]
		UISprite image;

		[VerifyNotNull]
		[SerializeField]
		UILabel nameLabel;

		[VerifyNotNull]
		[SerializeField]
		GameObject playButton;

		[VerifyNotNull]
		[SerializeField]
		GameObject createButton;

		[VerifyNotNull]
		[SerializeField]
		GameObject deleteButton;

		[VerifyNotNull]
		[SerializeField]
		UILabel descriptionLabel;

		bool enableCharacterCreation = false;

		#endregion
	}
}
