using System;
using System.Collections.Generic;
using System.Linq;

using Caravan;
using Caravan.Agent;
using Caravan.Profile;
using Caravan.UI;
using Caravan.UI.Dialogs;
using Caravan.UI.ProfileSelection;
using elbeRo;
using elbeRo.UI.Menu;

using UnityEngine;

/// <summary>
/// Builds the game's UI root the way the scene would load it: objects made inactive, components
/// added, serialized fields set, then the root activated by the caller.
/// </summary>
public static class CaravanScene
{
	public static GameObject Root { get; private set; }

	public static GameObject Build()
	{
		Root = new GameObject("UI Root");
		Root.SetActive(false);
		Root.AddComponent<UIRoot>();
		var menus = Child(Root, "MenuManager");
		menus.AddComponent<MenuManager>();

		var mainMenu = Child(menus, "MainMenu").AddComponent<UIMainMenu>();
		var buttons = Child(mainMenu.gameObject, "Buttons").AddComponent<UITable>();
		Set(mainMenu, "buttonTable", buttons);
		Set(mainMenu, "continueButton", Button(buttons.gameObject, "Continue"));
		Set(mainMenu, "loadGameButton", Button(buttons.gameObject, "Load Game"));
		Set(mainMenu, "newGameButton", Button(buttons.gameObject, "New Game"));
		Set(mainMenu, "optionsButton", Button(buttons.gameObject, "Options"));
		Set(mainMenu, "creditsButton", Button(buttons.gameObject, "Credits"));
		Set(mainMenu, "exitButton", Button(buttons.gameObject, "Exit"));

		var selection = Menu<UIProfileSelection>(menus, "ProfileSelection");

		for (int i = 0; i < 3; i++)
		{
			var slot = Child(selection, "Slot " + i).AddComponent<UIProfileItem>();
			Set(slot, "image", Child(slot.gameObject, "Portrait").AddComponent<UISprite>());
			Set(slot, "nameLabel", Label(slot.gameObject, "Name", null));
			Set(slot, "descriptionLabel", Label(slot.gameObject, "Description", null));
			Set(slot, "playButton", Button(slot.gameObject, "Play"));
			Set(slot, "createButton", Button(slot.gameObject, "Create"));
			Set(slot, "deleteButton", Button(slot.gameObject, "Delete"));
		}

		BackButton(selection);

		var hud = Menu<UIMenu>(menus, "HUD");
		UIEventListener.Get(Button(hud, "Pause")).onClick = go => UIPauseDialog.Instance.Show();

		var credits = Menu<UIMenu>(menus, "Credits");
		Label(credits, "Text", "A game by the Caravan team");
		BackButton(credits);

		var loadingScreen = Child(Root, "LoadingScreen");
		loadingScreen.SetActive(false);
		loadingScreen.AddComponent<UILoadingScreen>();
		Label(loadingScreen, "Text", "Loading...");

		var options = Child(Root, "OptionsDialog");
		options.SetActive(false);
		options.AddComponent<UIOptionsDialog>();
		Label(options, "Title", "Options");
		UIEventListener.Get(Button(options, "Close")).onClick = go => UIOptionsDialog.Instance.Hide();

		var pause = Child(Root, "PauseDialog");
		pause.SetActive(false);
		var pauseDialog = pause.AddComponent<UIPauseDialog>();
		Set(pauseDialog, "continueButton", Button(pause, "Continue"));
		Set(pauseDialog, "loadLastCheckpointButton", Button(pause, "Load last checkpoint"));
		Set(pauseDialog, "backToMainMenuButton", Button(pause, "Back to main menu"));
		Set(pauseDialog, "optionsButton", Button(pause, "Options"));
		Set(pauseDialog, "exitGameButton", Button(pause, "Exit game"));
		return Root;
	}

	/// <summary>
	/// Saves a profile the way the game's save step would.
	/// </summary>
	public static PlayerProfile SaveProfile(string name, TimeSpan playtime)
	{
		var avatar = ScriptableObject.CreateInstance<AgentSettings>();
		avatar.PortraitImage = ScriptableObject.CreateInstance<SerializedSprite>();
		avatar.PortraitImage.spriteName = "portrait_" + name.ToLowerInvariant();
		var profile = new PlayerProfile(new PlayerRecord { Name = name, AvatarAgent = avatar }, playtime);
		ProfileManager.SaveProfile(profile);
		return profile;
	}

	public static GameObject Find(string path)
	{
		var found = Root;

		foreach (var name in path.Split('/'))
		{
			var parent = found.transform;
			found = Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).gameObject).First(go => go.name == name);
		}

		return found;
	}

	/// <summary>
	/// Clicks the object, as NGUI does for the object under the pointer.
	/// </summary>
	public static void Click(string path)
	{
		UICamera.Notify(Find(path), "OnClick", null);
	}

	/// <summary>
	/// The open screens, each with the texts and sprites it shows.
	/// </summary>
	public static string Describe()
	{
		var screens = new List<string>();
		var candidates = Find("MenuManager").GetComponentsInChildren<UIMenu>().Select(m => m.gameObject).ToList();

		for (int i = 1; i < Root.transform.childCount; i++)
		{
			candidates.Add(Root.transform.GetChild(i).gameObject);
		}

		foreach (var screen in candidates.Where(go => go.activeInHierarchy))
		{
			var shown = screen.GetComponentsInChildren<UIWidget>().Select(w => w is UILabel label ? label.text : "<" + ((UISprite)w).spriteName + ">");
			screens.Add(screen.name + ": " + string.Join(" | ", shown));
		}

		return string.Join(Environment.NewLine, screens);
	}

	public static GameObject Child(GameObject parent, string name)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	public static void Set(object component, string field, object value)
	{
		Engine.SetField(component, field, value);
	}

	private static GameObject Menu<T>(GameObject menus, string name) where T : UIMenu
	{
		var menu = Child(menus, name);
		menu.SetActive(false);
		menu.AddComponent<T>();
		return menu;
	}

	private static UILabel Label(GameObject parent, string name, string text)
	{
		var label = Child(parent, name).AddComponent<UILabel>();
		label.text = text;
		label.height = 40;
		return label;
	}

	private static GameObject Button(GameObject parent, string text)
	{
		return Label(parent, text, text).gameObject;
	}

	private static void BackButton(GameObject menu)
	{
		UIEventListener.Get(Button(menu, "Back")).onClick = go => MenuManager.Instance.ActivateMenu("MainMenu", null, MenuDeactivationType.Deactivate);
	}
}
