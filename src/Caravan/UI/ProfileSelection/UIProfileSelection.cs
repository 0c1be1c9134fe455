using Caravan.Profile;
using elbeRo;
using elbeRo.UI.Menu;

using UnityEngine;

namespace Caravan.UI.ProfileSelection
{
	/// <summary>
	/// The profile slots, in creation mode (New Game) or load mode (Load Game). A slot's Play loads
	/// its profile into the HUD, its Delete deletes the profile and its Create starts a new one.
	/// </summary>
	[AddComponentMenu("Caravan/UI/Profile Selection")]
	public class UIProfileSelection : UIMenuSingleton<UIProfileSelection>
	{
		public bool EnableCharacterCreation { get; set; }

		/// <summary>
		/// Fills the slots with the saved profiles each time the menu opens.
		/// </summary>
		protected override void OnEnable()
		{
			base.OnEnable();
			this.UpdateSlots();
		}

		private void UpdateSlots()
		{
			var profiles = ProfileManager.Profiles;
			var slots = GetComponentsInChildren<UIProfileItem>(true);

			for (int i = 0; i < slots.Length; i++)
			{
				slots[i].UpdateData(i < profiles.Count ? profiles[i] : null, i, this.EnableCharacterCreation);
				slots[i].OnPlayClicked -= this.HandlePlayClicked;
				slots[i].OnPlayClicked += this.HandlePlayClicked;
				slots[i].OnDeleteClicked -= this.HandleDeleteClicked;
				slots[i].OnDeleteClicked += this.HandleDeleteClicked;
				slots[i].OnCreateClicked -= this.HandleCreateClicked;
				slots[i].OnCreateClicked += this.HandleCreateClicked;
			}
		}

		private void HandlePlayClicked(UIProfileItem item)
		{
			this.Play(item.Profile);
		}

		private void Play(PlayerProfile profile)
		{
			if (ProfileManager.LoadProfile(profile))
			{
				MenuManager.Instance.ActivateMenu("HUD", null, MenuDeactivationType.Deactivate);
			}
		}

		private void HandleDeleteClicked(UIProfileItem item)
		{
			ProfileManager.DeleteProfile(item.Profile);
			this.UpdateSlots();
		}

		/// <summary>
		/// Saves a new profile, named as the empty slot shows it, and plays it.
		/// </summary>
		private void HandleCreateClicked(UIProfileItem item)
		{
			var profile = new PlayerProfile(new PlayerRecord { Name = Localizer.Get("ProfileSelection.Label.Name") }, System.TimeSpan.Zero);
			ProfileManager.SaveProfile(profile);
			this.Play(profile);
		}
	}
}
