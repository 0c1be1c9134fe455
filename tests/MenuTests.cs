/*
 * Clicks through the built Caravan scene's menus by object path and checks which screens show,
 * what the profile slots display and what the player and time state become. Each test starts from
 * GameTest's clean state and calls Start to activate the scene root for one frame. Profiles saved
 * while the main menu is open change its buttons only after the menu is shown again.
 */
using System;
using Caravan;
using Caravan.Profile;
using Caravan.UI.Dialogs;
using Caravan.UI.ProfileSelection;
using elbeRo;
using elbeRo.UI.Menu;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	const string Buttons = "MenuManager/MainMenu/Buttons/";

	static UIProfileSelection Selection
	{
		get { return CaravanScene.Find("MenuManager/ProfileSelection").GetComponent<UIProfileSelection>(); }
	}

	[Fact]
	public void Main_menu_offers_saved_games_and_opens_each_screen()
	{
		Start();
		Assert.False(Shown(Buttons + "Continue") || Shown(Buttons + "Load Game"));
		// With no saved profile, Continue and Load Game are hidden and Options sits at y -40.
		Assert.Equal(new Vector3(0f, -40f), CaravanScene.Find(Buttons + "Options").transform.localPosition);

		var broken = new PlayerProfile(null, TimeSpan.Zero);
		ProfileManager.SaveProfile(broken);
		CaravanScene.Click(Buttons + "Credits");
		Assert.False(Shown("MenuManager/MainMenu"));
		CaravanScene.Click("MenuManager/Credits/Back");
		Assert.True(Shown(Buttons + "Continue") && Shown(Buttons + "Load Game"));
		// Once the menu is shown again, the two extra buttons push Options down by 2 × 40 to y
		// -120.
		Assert.Equal(new Vector3(0f, -120f), CaravanScene.Find(Buttons + "Options").transform.localPosition);
		CaravanScene.Click(Buttons + "Continue");
		// A profile with a null record can't be continued: the main menu stays, and neither the
		// HUD nor the loading screen appears.
		Assert.True(Shown("MenuManager/MainMenu") && !Shown("MenuManager/HUD") && !Shown("LoadingScreen"));

		ProfileManager.DeleteProfile(broken);
		var profile = CaravanScene.SaveProfile("Amira", TimeSpan.FromHours(3));
		MenuManager.Instance.ActivateMenu("MainMenu", null, MenuDeactivationType.Deactivate);
		CaravanScene.Click(Buttons + "New Game");
		// New Game opens profile selection with character creation on; Load Game opens it with
		// creation off.
		Assert.True(Selection.EnableCharacterCreation && Shown("MenuManager/ProfileSelection"));
		Assert.False(Shown("MenuManager/MainMenu"));
		CaravanScene.Click("MenuManager/ProfileSelection/Back");
		CaravanScene.Click(Buttons + "Load Game");
		Assert.False(Selection.EnableCharacterCreation);
		CaravanScene.Click("MenuManager/ProfileSelection/Back");
		CaravanScene.Click(Buttons + "Options");
		Assert.True(Shown("OptionsDialog"));
		CaravanScene.Click(Buttons + "Continue");
		Assert.True(Shown("MenuManager/HUD") && !Shown("MenuManager/MainMenu") && !Shown("LoadingScreen"));
		// Continue loads the saved record into the local player and goes straight to the HUD.
		Assert.Same(profile.Record, LocalPlayer.Instance.Record);

		CaravanScene.Click("MenuManager/HUD/Pause");
		CaravanScene.Click("PauseDialog/Back to main menu");
		CaravanScene.Click(Buttons + "Exit");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void Profile_slot_shows_a_saved_or_an_empty_profile_by_mode()
	{
		var profile = CaravanScene.SaveProfile("Amira", new TimeSpan(2, 1, 5, 0));
		Start();
		CaravanScene.Click(Buttons + "New Game");
		var slot = CaravanScene.Find("MenuManager/ProfileSelection/Slot 0");
		var item = slot.GetComponent<UIProfileItem>();
		Assert.Equal("Amira", CaravanScene.Find("MenuManager/ProfileSelection/Slot 0/Name").GetComponent<UILabel>().text);
		Assert.Equal("portrait_amira", CaravanScene.Find("MenuManager/ProfileSelection/Slot 0/Portrait").GetComponent<UISprite>().spriteName);
		Assert.Equal("2 Days 1 Hour 5 Minutes", CaravanScene.Find("MenuManager/ProfileSelection/Slot 0/Description").GetComponent<UILabel>().text);
		// Only non-zero parts are named, singular for 1: 1 day, 0 hours and 1 minute give "1 Day 1
		// Minute". Under a minute gives an empty string.
		Assert.Equal("1 Day 1 Minute", item.GetLocalizedTimeString(new TimeSpan(1, 0, 1, 0)));
		Assert.Equal("", item.GetLocalizedTimeString(TimeSpan.FromSeconds(59)));
		// In New Game mode a saved slot offers Delete but not Play, and the empty slot offers
		// Create.
		Assert.True(Shown("MenuManager/ProfileSelection/Slot 0/Delete") && !Shown("MenuManager/ProfileSelection/Slot 0/Play"));
		Assert.Equal("New Caravan", CaravanScene.Find("MenuManager/ProfileSelection/Slot 1/Name").GetComponent<UILabel>().text);
		Assert.True(Shown("MenuManager/ProfileSelection/Slot 1/Create") && Shown("MenuManager/ProfileSelection/Slot 1/Description"));

		Localizer.Instance.CurrentLanguage = "German";
		Assert.Equal("3 Stunden", item.GetLocalizedTimeString(TimeSpan.FromHours(3)));
		CaravanScene.Click("MenuManager/ProfileSelection/Back");
		CaravanScene.Click(Buttons + "Load Game");
		// Load Game mode swaps this: Play shows, Delete does not, and the empty slot hides Create
		// and its name.
		Assert.True(Shown("MenuManager/ProfileSelection/Slot 0/Play") && !Shown("MenuManager/ProfileSelection/Slot 0/Delete"));
		Assert.False(Shown("MenuManager/ProfileSelection/Slot 1/Create") || Shown("MenuManager/ProfileSelection/Slot 1/Name"));

		UIProfileItem raised = null;
		item.OnPlayClicked += i => raised = i;
		var play = CaravanScene.Find("MenuManager/ProfileSelection/Slot 0/Play");
		UICamera.Notify(play, "OnClick", null);
		Assert.Same(item, raised);
		Assert.Same(profile.Record, LocalPlayer.Instance.Record);

		MenuManager.Instance.ActivateMenu("MainMenu", null, MenuDeactivationType.Deactivate);
		CaravanScene.Click(Buttons + "New Game");
		var name = CaravanScene.Find("MenuManager/ProfileSelection/Slot 1/Name").GetComponent<UILabel>().text;
		CaravanScene.Click("MenuManager/ProfileSelection/Slot 1/Create");
		var created = ProfileManager.GetLatestProfile();
		Assert.Equal(2, ProfileManager.Profiles.Count);
		Assert.Same(created.Record, LocalPlayer.Instance.Record);
		// Create saves a second profile under the name the empty slot showed, loads it and opens
		// the HUD.
		Assert.Equal(name, created.Record.Name);
		Assert.True(Shown("MenuManager/HUD") && !Shown("MenuManager/ProfileSelection"));

		MenuManager.Instance.ActivateMenu("MainMenu", null, MenuDeactivationType.Deactivate);
		CaravanScene.Click(Buttons + "New Game");
		CaravanScene.Click("MenuManager/ProfileSelection/Slot 1/Delete");
		// Deleting the created profile leaves only the first one, and the slot offers Create
		// again.
		Assert.Equal(new[] { profile }, ProfileManager.Profiles);
		Assert.True(Shown("MenuManager/ProfileSelection/Slot 1/Create"));

		GameObjectPool.ReturnToPool(slot);
		raised = null;
		slot.SetActive(true);
		UICamera.Notify(play, "OnClick", null);
		// A slot returned to the pool no longer raises OnPlayClicked, even after it is activated
		// again.
		Assert.Null(raised);
	}

	[Fact]
	public void Pause_dialog_stops_game_time_until_it_closes()
	{
		var profile = CaravanScene.SaveProfile("Amira", TimeSpan.Zero);
		Start();
		CaravanScene.Click(Buttons + "Continue");
		var dialog = UIPauseDialog.Instance;
		dialog.Show();
		// Showing the dialog stops game time and Continue restores it; Hide on the already closed
		// dialog returns false.
		Assert.Equal(0f, Time.timeScale);
		CaravanScene.Click("PauseDialog/Continue");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(dialog.Hide());

		dialog.Show();
		Engine.PressButton("Pause");
		Engine.Frame();
		// The Pause button closes the open dialog on the next frame and time runs again.
		Assert.False(Shown("PauseDialog"));
		Assert.Equal(1f, Time.timeScale);

		LocalPlayer.Instance.Shutdown();
		dialog.Show();
		CaravanScene.Click("PauseDialog/Load last checkpoint");
		// After a shutdown, Load last checkpoint reloads the saved profile and restores time.
		Assert.Same(profile.Record, LocalPlayer.Instance.Record);
		Assert.Equal(1f, Time.timeScale);

		dialog.Show();
		CaravanScene.Click("PauseDialog/Options");
		Assert.True(Shown("OptionsDialog"));
		CaravanScene.Click("PauseDialog/Back to main menu");
		Assert.True(Shown("MenuManager/MainMenu") && !Shown("MenuManager/HUD") && !Shown("PauseDialog"));
		Assert.False(LocalPlayer.Instance.IsInitialized);
		Assert.Equal(1f, Time.timeScale);

		dialog.Show();
		CaravanScene.Click("PauseDialog/Exit game");
		Assert.True(Engine.QuitRequested);
	}
}
