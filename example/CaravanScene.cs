/*
 * Builds the game's UI hierarchy in code and provides helpers to seed a save, find objects and
 * drive them. Build creates every screen under an inactive Root and fills each component's
 * serialized fields through Set. It also fills the static Markers and GameSettings that
 * SaveProfile and the map read, so Build must run before SaveProfile. Later code reaches objects
 * by slash-separated name paths through Find, and because Button names each object after its
 * caption, paths such as "PauseDialog/Back to main menu" follow the visible text. Click sends
 * NGUI's OnClick to an object, and Describe reports the texts and sprites of every active screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Caravan;
using Caravan.Agent;
using Caravan.Encounter;
using Caravan.GameTime;
using Caravan.Graphics;
using Caravan.ItemSystem;
using Caravan.QuestSystem;
using Caravan.Route;
using Caravan.Steamworks;
using Caravan.Profile;
using Caravan.UI;
using Caravan.UI.Dialogs;
using Caravan.UI.Dialogs.QuestLog;
using Caravan.UI.ProfileSelection;
using Caravan.WorldMap;
using elbeRo;
using elbeRo.Rendering;
using elbeRo.UI.Menu;

using UnityEngine;

/// <summary>
/// Builds the game's UI root the way the scene would load it: objects made inactive, components
/// added, serialized fields set, then the root activated by the caller.
/// </summary>
public static class CaravanScene
{
	/// <summary>
	/// Build sets this, and Find, Describe and the rest of Build start from it, so none of them
	/// work before Build has run.
	/// </summary>
	public static GameObject Root { get; private set; }

	public static GameObject Build()
	{
		Root = new GameObject("UI Root");
		// Root is made inactive before any component is added, so components under it do not wake
		// until the caller activates Root, after Set has filled their fields.
		Root.SetActive(false);
		Root.AddComponent<UIRoot>();
		// MenuManager is Root's first child, which is why Describe skips child index 0 and gathers
		// the menus under it separately.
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

		// Adds three profile slots, named Slot 0 to Slot 2, each with a portrait, two texts and
		// play, create and delete buttons.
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
		// The handler looks up UIPauseDialog.Instance only when clicked, since the pause dialog is
		// created further down in Build.
		UIEventListener.Get(Button(hud, "Pause")).onClick = go => UIPauseDialog.Instance.Show();
		var questButton = Button(hud, "Quests");
		// The "(new)" label starts hidden and is handed to UIQuestLogButton as its
		// questChangedEffect.
		var highlight = Label(questButton, "Highlight", "(new)").gameObject;
		highlight.SetActive(false);
		Set(questButton.AddComponent<UIQuestLogButton>(), "questChangedEffect", highlight);
		// LocalPlayer.Instance is read only on click, so no player record has to exist while Build
		// runs.
		UIEventListener.Get(questButton).onClick = go => UIQuestLog.Instance.Show(LocalPlayer.Instance.Record);

		BuildMap(hud);

		var credits = Menu<UIMenu>(menus, "Credits");
		Label(credits, "Text", "A game by the Caravan team");
		BackButton(credits);

		// LoadingScreen, OptionsDialog, PauseDialog, QuestLog and Map all start inactive, so
		// Describe lists each one only while it is shown.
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

		// These manager objects are not under Root, so they are active at once and their
		// components wake as they are added, before Root is activated.
		new GameObject("GameTime").AddComponent<GameTimeManager>();
		new GameObject("RouteManager").AddComponent<RouteManager>();
		var steam = new GameObject("Steam");
		steam.AddComponent<SteamManager>();
		steam.AddComponent<SteamStatsAndAchievements>();
		BuildQuestLog();
		// Program prints the local position of this Map/View child after the Show on map button is
		// clicked.
		var map = Child(Root, "Map");
		map.SetActive(false);
		Set(map.AddComponent<UIMap>(), "view", Child(map, "View").transform);
		return Root;
	}

	/// <summary>
	/// The world map's markers: A, B and C are open, D is not.
	/// </summary>
	public static MarkerSettings[] Markers { get; private set; }

	/// <summary>
	/// Creates marker assets A to D at indices 0 to 3 and registers them with a new
	/// WorldMapSettings. It sets the random encounter lifetime to 2 to 4 hours, then builds the map
	/// view's routes, the hidden encounter template and the parallax layer.
	/// </summary>
	private static void BuildMap(GameObject hud)
	{
		Markers = new[] { "A", "B", "C", "D" }.Select(n => { var m = ScriptableObject.CreateInstance<MarkerSettings>(); m.name = n; return m; }).ToArray();
		GameSettings.WorldMap = ScriptableObject.CreateInstance<WorldMapSettings>();
		GameSettings.WorldMap.Markers.AddRange(Markers);
		GameSettings.RandomEncounterLifetime = ScriptableObject.CreateInstance<HourRange>();
		GameSettings.RandomEncounterLifetime.Min = 2f;
		GameSettings.RandomEncounterLifetime.Max = 4f;

		var view = Child(hud, "MapView").AddComponent<UIMapView>();
		var caravan = Child(view.gameObject, "Caravan").transform;
		// Route arguments are marker indices: A-B joins Markers[0] to Markers[1], C-B joins index
		// 2 to index 1 and is flagged reversed, and A-D joins 0 to 3.
		Route(view, "A-B", 0, 1, false, new Vector3(0f, 0f), new Vector3(30f, 40f), new Vector3(90f, 40f));
		Route(view, "C-B", 2, 1, true, new Vector3(90f, -60f), new Vector3(90f, 40f));
		Route(view, "A-D", 0, 3, false, new Vector3(0f, 0f), new Vector3(-50f, 0f));

		// This inactive template is what SpawnEncounterMarker clones. It is found by the path
		// MenuManager/HUD/MapView/Encounter, so renaming any part of that path breaks the lookup.
		var marker = Child(view.gameObject, "Encounter");
		marker.SetActive(false);
		var indicator = marker.AddComponent<UIRandomEncounterIndicator>();
		Set(indicator, "sprite", Child(marker, "Icon").AddComponent<UISprite>());
		Set(indicator, "caravanIndicator", caravan);
		Set(indicator, "fightSprite", Sprite("fight"));
		Set(indicator, "treasureSprite", Sprite("treasure"));
		Set(indicator, "questionMarkSprite", Sprite("question_mark"));

		var parallax = Child(hud, "Parallax").AddComponent<ParallaxWithMouse>();
		Set(parallax, "parallaxStrength", new Vector2(20f, 10f));
	}

	/// <summary>
	/// Makes a RouteSettings asset linking Markers[from] to Markers[to], plus a child object whose
	/// SplineRenderer holds the points in the given order. Indices outside 0 to 3 throw, since
	/// Markers has four entries.
	/// </summary>
	private static void Route(UIMapView view, string name, int from, int to, bool reversed, params Vector3[] points)
	{
		var settings = ScriptableObject.CreateInstance<RouteSettings>();
		settings.name = name;
		settings.From = Markers[from];
		settings.To = Markers[to];
		var go = Child(view.gameObject, name);
		go.AddComponent<SplineRenderer>().Points.AddRange(points);
		var route = go.AddComponent<UIMapViewRoute>();
		Set(route, "routeSettings", settings);
		Set(route, "isReversed", reversed);
		Set(route, "routeColor", new Color(0.8f, 0.6f, 0.2f));
		Set(route, "selectedColor", Color.red);
	}

	/// <summary>
	/// Puts a random encounter marker on the map at the position, as the map does when the
	/// caravan meets an encounter.
	/// </summary>
	public static UIRandomEncounterIndicator SpawnEncounterMarker(RandomEncounterType type, Vector3 position)
	{
		// Both lookups go through Find, so they throw if Build has not run or a name on the path
		// has changed.
		var view = Find("MenuManager/HUD/MapView");
		// The template under MapView stays inactive; only the clone is positioned and shown.
		var marker = GameObjectPool.Instantiate(Find("MenuManager/HUD/MapView/Encounter"), view.transform);
		marker.transform.localPosition = position;
		NGUITools.SetActive(marker, true);
		// Each call makes a new settings asset that carries only the type, and passes it with the
		// map view to UpdateData.
		var settings = ScriptableObject.CreateInstance<RandomEncounterSettings>();
		settings.Type = type;
		var indicator = marker.GetComponent<UIRandomEncounterIndicator>();
		indicator.UpdateData(settings, view.GetComponent<UIMapView>());
		return indicator;
	}

	/// <summary>
	/// Builds the inactive QuestLog dialog: a Row template handed to UIQuestLog as questListItem,
	/// the scrolling list table with its Active, Empty and Completed dividers, and the details view
	/// with its objective and reward item templates.
	/// </summary>
	private static void BuildQuestLog()
	{
		var dialog = Child(Root, "QuestLog");
		dialog.SetActive(false);
		var log = dialog.AddComponent<UIQuestLog>();
		UIEventListener.Get(Button(dialog, "Close")).onClick = go => UIQuestLog.Instance.Hide();

		// The Row template is a child of the dialog, outside List/Table, so QuestRow never matches
		// the template itself.
		var row = Child(dialog, "Row").AddComponent<UIQuestLogListItem>();
		Set(row, "label", Label(row.gameObject, "Name", null));
		Set(row, "highlightBackground", Label(row.gameObject, "Highlight", ">").gameObject);
		// Describe marks the label of this Track toggle with [x] or [ ] according to the toggle's
		// value.
		var toggle = Child(row.gameObject, "Track").AddComponent<UIToggle>();
		Label(toggle.gameObject, "Label", "Track");
		Set(row, "mapTrackToggle", toggle);
		Set(row, "timeRemainingLabel", Label(row.gameObject, "Time", null));
		Set(row, "questTypeSprite", Child(row.gameObject, "Type").AddComponent<UISprite>());
		Set(row, "mainQuestDefaultSprite", Sprite("main"));
		Set(row, "mainQuestActiveSprite", Sprite("main_active"));
		Set(row, "sideQuestDefaultSprite", Sprite("side"));
		Set(row, "sideQuestActiveSprite", Sprite("side_active"));
		Set(log, "questListItem", row.gameObject);

		var scroll = Child(dialog, "List").AddComponent<UIScrollView>();
		scroll.gameObject.AddComponent<UIPanel>();
		var table = Child(scroll.gameObject, "Table").AddComponent<UITable>();
		Set(log, "scrollView", scroll);
		Set(log, "questList", table);
		Set(log, "activeQuestsDivider", Label(table.gameObject, "Active", "Active quests").gameObject);
		Set(log, "emptyQuestList", Label(table.gameObject, "Empty", "No active quests").gameObject);
		Set(log, "completedQuestsDivider", Label(table.gameObject, "Completed", "Completed quests").gameObject);

		var details = Child(dialog, "Details").AddComponent<UIQuestLogDetailsView>();
		Set(log, "questDetailsView", details);
		var objective = Child(details.gameObject, "Objective").AddComponent<UIQuestLogDetailsItem>();
		Set(objective, "label", Label(objective.gameObject, "Text", null));
		Set(objective, "normalTextColor", Color.white);
		Set(objective, "completedTextColor", new Color(0.5f, 0.5f, 0.5f));
		Set(details, "questDetailsItem", objective.gameObject);
		var rewardItem = Child(details.gameObject, "RewardItem").AddComponent<UIInventoryItem>();
		Set(rewardItem, "image", Child(rewardItem.gameObject, "Image").AddComponent<UISprite>());
		Set(details, "rewardItemPrefab", rewardItem.gameObject);

		var detailsScroll = Child(details.gameObject, "Scroll").AddComponent<UIScrollView>();
		Set(details, "scrollView", detailsScroll);
		Set(details, "scrollPanel", detailsScroll.gameObject.AddComponent<UIPanel>());
		// The details scroll bar is a UIProgressBar, a widget type that Describe leaves out.
		detailsScroll.verticalScrollBar = Child(details.gameObject, "ScrollBar").AddComponent<UIProgressBar>();
		var layout = Child(detailsScroll.gameObject, "Layout").AddComponent<UITable>();
		Set(details, "layoutTable", layout);
		Set(details, "questNameLabel", Label(layout.gameObject, "Name", null));
		Set(details, "questGiverPortrait", Child(layout.gameObject, "Portrait").AddComponent<UISprite>());
		Set(details, "questDetailsLabel", Label(layout.gameObject, "Description", null));
		var section = Child(layout.gameObject, "Objectives");
		Set(details, "questDetailsSection", section);
		Set(details, "questDetailsTable", Child(section, "Table").AddComponent<UITable>());
		var reward = Child(layout.gameObject, "Reward");
		Set(details, "rewardContainer", reward);
		Set(details, "rewardExperienceLabel", RewardText(reward, "Experience"));
		Set(details, "rewardCreditsLabel", RewardText(reward, "Credits"));
		Set(details, "rewardItemGrid", Child(reward, "Items").AddComponent<UIGrid>());
		Set(details, "showOnMapButton", Button(layout.gameObject, "Show on map"));
	}

	/// <summary>
	/// Adds a child with a UIQuestLogRewardText whose label is a blank Label child; Build uses it
	/// for the Experience and Credits lines.
	/// </summary>
	private static UIQuestLogRewardText RewardText(GameObject parent, string name)
	{
		var text = Child(parent, name).AddComponent<UIQuestLogRewardText>();
		Set(text, "label", Label(text.gameObject, "Label", null));
		return text;
	}

	/// <summary>
	/// Each call makes a new SerializedSprite holding only the sprite name, so two calls with the
	/// same name never share an instance.
	/// </summary>
	public static SerializedSprite Sprite(string spriteName)
	{
		var sprite = ScriptableObject.CreateInstance<SerializedSprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>
	/// Gives the record the example's quests: a timed main quest with objectives and a marker, a
	/// side quest, a succeeded quest with a reward and a quest the log does not show.
	/// </summary>
	public static void AddQuests(PlayerRecord record)
	{
		// The oasis marker is not one of Markers A to D; its map position is (120, 40).
		var oasis = ScriptableObject.CreateInstance<MarkerSettings>();
		oasis.MapPosition = new Vector2(120f, 40f);
		var elder = ScriptableObject.CreateInstance<AgentSettings>();
		elder.PortraitImage = Sprite("portrait_elder");

		var main = Quest("The Lost Caravan", QuestType.MainQuest, "Talk to the elder", "Find the oasis", "Return home");
		// Quest gives the objectives priorities 0, 1 and 2; this line lowers "Find the oasis" to
		// -1 and the next one attaches the oasis marker to it.
		main.SubQuestStates[1].Priority = -1;
		main.SubQuestStates[1].Marker = oasis;
		var lost = Record(record, main, QuestStateType.Active);
		// The quest ends at game hour 50, about 2.08 game days.
		lost.EndTime = CaravanTime.FromHours(50f);
		lost.QuestGiver = new AgentRecord(elder);
		// Hash 1 is the UniqueHash that Quest gave objective 1, "Find the oasis", which is the
		// objective set active below.
		lost.CurrentStateUniqueHash = 1;
		lost.SetSubQuestStatus(0, SubQuestStateStatus.Succeeded);
		lost.SetSubQuestStatus(1, SubQuestStateStatus.Active);
		Record(record, Quest("Spice Run", QuestType.SideQuest, "Buy saffron"), QuestStateType.Active).SetSubQuestStatus(0, SubQuestStateStatus.Active);

		// Bandit Trouble has no objectives. It carries 250 experience, 1200 credits and the two
		// items below, and is recorded as succeeded.
		var bandits = Quest("Bandit Trouble", QuestType.SideQuest);
		bandits.Image = Sprite("bandits");
		bandits.HasReward = true;
		bandits.Reward.Experience = 250;
		bandits.Reward.Credits = 1200;

		foreach (var itemName in new[] { "Dagger", "Amulet" })
		{
			var item = ScriptableObject.CreateInstance<Item>();
			item.name = itemName;
			// The sprite names are the lowercased item names, dagger and amulet.
			item.Image = Sprite(itemName.ToLowerInvariant());
			bandits.Reward.Items.Items.Add(new InventoryItem { Item = item });
		}

		Record(record, bandits, QuestStateType.Succeeded);
		// This quest is recorded as active but is hidden from the log through its quest's
		// ShowInQuestLog flag.
		Record(record, Quest("Tutorial", QuestType.SideQuest), QuestStateType.Active).GetQuest().ShowInQuestLog = false;
	}

	/// <summary>
	/// Creates a quest asset whose Unity name and Name are both set to the given name. The
	/// objective at index i becomes a SubQuestState with UniqueHash and Priority i and the
	/// objective text as QuestLog, so Quest("X", t, "a", "b") gets states 0 and 1. With no
	/// objectives the list stays empty.
	/// </summary>
	public static Quest Quest(string name, QuestType type, params string[] objectives)
	{
		var quest = ScriptableObject.CreateInstance<Quest>();
		quest.name = quest.Name = name;
		quest.Description = name + ": description";
		quest.Type = type;

		for (int i = 0; i < objectives.Length; i++)
		{
			var state = ScriptableObject.CreateInstance<SubQuestState>();
			state.UniqueHash = i;
			state.Priority = i;
			state.QuestLog = objectives[i];
			quest.SubQuestStates.Add(state);
		}

		return quest;
	}

	/// <summary>
	/// Wraps the quest in a new QuestRecord, sets its state and appends it to player.Quests,
	/// without checking whether the quest was already added.
	/// </summary>
	public static QuestRecord Record(PlayerRecord player, Quest quest, QuestStateType state)
	{
		var record = new QuestRecord(quest);
		record.State = state;
		player.Quests.Add(record);
		return record;
	}

	/// <summary>
	/// Saves a profile the way the game's save step would.
	/// </summary>
	public static PlayerProfile SaveProfile(string name, TimeSpan playtime)
	{
		// The avatar's portrait sprite name is "portrait_" followed by the lowercased profile
		// name.
		var avatar = ScriptableObject.CreateInstance<AgentSettings>();
		avatar.PortraitImage = ScriptableObject.CreateInstance<SerializedSprite>();
		avatar.PortraitImage.spriteName = "portrait_" + name.ToLowerInvariant();
		var record = new PlayerRecord { Name = name, AvatarAgent = avatar };
		AddQuests(record);
		// Marker D, at index 3, is recorded as closed; Markers must already have been filled by
		// Build.
		record.EncounterRecords[Markers[3]] = new MarkerRecord(Markers[3]) { IsOpen = false };
		record.CaravanRecord.SightRadius = 100f;
		var profile = new PlayerProfile(record, playtime);
		ProfileManager.SaveProfile(profile);
		return profile;
	}

	/// <summary>
	/// Walks the path segments from Root, taking at each level the first child with exactly that
	/// name; for example, "MenuManager/HUD/MapView" goes Root, then MenuManager, then HUD, then
	/// MapView. A missing name throws InvalidOperationException from First, and among siblings with
	/// the same name the first in child order wins.
	/// </summary>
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
	/// The quest log's row of the named quest.
	/// </summary>
	public static GameObject QuestRow(string questName)
	{
		// Throws InvalidOperationException when no row in List/Table has a QuestRecord with that
		// name.
		return Find("QuestLog/List/Table").GetComponentsInChildren<UIQuestLogListItem>().First(row => row.QuestRecord.name == questName).gameObject;
	}

	/// <summary>
	/// Clicks the object, as NGUI does for the object under the pointer.
	/// </summary>
	public static void Click(string path)
	{
		Click(Find(path));
	}

	/// <summary>
	/// Sends the OnClick message to the object through UICamera.Notify, with no extra data.
	/// </summary>
	public static void Click(GameObject go)
	{
		UICamera.Notify(go, "OnClick", null);
	}

	/// <summary>
	/// The open screens, each with the texts and sprites it shows.
	/// </summary>
	public static string Describe()
	{
		var screens = new List<string>();
		// The candidates are the UIMenu objects under MenuManager, plus Root's other children from
		// index 1 on, so MenuManager itself at index 0 is skipped.
		var candidates = Find("MenuManager").GetComponentsInChildren<UIMenu>().Select(m => m.gameObject).ToList();

		for (int i = 1; i < Root.transform.childCount; i++)
		{
			candidates.Add(Root.transform.GetChild(i).gameObject);
		}

		// Only objects active in the hierarchy count, so hidden menus and dialogs are left out, as
		// is everything while Root is inactive.
		foreach (var screen in candidates.Where(go => go.activeInHierarchy))
		{
			// Progress bars are skipped. A label becomes its text, with " [x]" or " [ ]" added
			// when a UIToggle sits above it; every other widget is cast to UISprite and shown as
			// "<spriteName>".
			var shown = screen.GetComponentsInChildren<UIWidget>().Where(w => !(w is UIProgressBar)).Select(w => w is UILabel label ? label.text + (w.GetComponentInParent<UIToggle>() ? (w.GetComponentInParent<UIToggle>().value ? " [x]" : " [ ]") : "") : "<" + ((UISprite)w).spriteName + ">");
			// Each screen becomes one line of its name followed by its parts joined with " | ".
			screens.Add(screen.name + ": " + string.Join(" | ", shown));
		}

		return string.Join(Environment.NewLine, screens);
	}

	/// <summary>
	/// Passing false to SetParent keeps the new object's local position at zero under the parent.
	/// </summary>
	public static GameObject Child(GameObject parent, string name)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	/// <summary>
	/// Hands the component, field name and value to Engine.SetField; the field names are plain
	/// strings that the compiler does not check against the component types.
	/// </summary>
	public static void Set(object component, string field, object value)
	{
		Engine.SetField(component, field, value);
	}

	/// <summary>
	/// The object is made inactive before T is added, so each menu starts hidden and Describe skips
	/// it until something activates it.
	/// </summary>
	private static GameObject Menu<T>(GameObject menus, string name) where T : UIMenu
	{
		var menu = Child(menus, name);
		menu.SetActive(false);
		menu.AddComponent<T>();
		return menu;
	}

	/// <summary>
	/// Every label, and so every button, gets a height of 40; a null text is assigned as is.
	/// </summary>
	private static UILabel Label(GameObject parent, string name, string text)
	{
		var label = Child(parent, name).AddComponent<UILabel>();
		label.text = text;
		label.height = 40;
		return label;
	}

	/// <summary>
	/// A button is only a label whose name and caption are both the text; clicks are wired through
	/// UIEventListener or through the owning component's field.
	/// </summary>
	private static GameObject Button(GameObject parent, string text)
	{
		return Label(parent, text, text).gameObject;
	}

	private static void BackButton(GameObject menu)
	{
		// Returns to MainMenu through MenuManager, deactivating the current menu.
		UIEventListener.Get(Button(menu, "Back")).onClick = go => MenuManager.Instance.ActivateMenu("MainMenu", null, MenuDeactivationType.Deactivate);
	}
}
