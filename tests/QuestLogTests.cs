/*
 * Tests of the quest log, driven through a saved profile. OpenLog saves a profile, lets an
 * optional callback edit its record, starts the game, clicks Continue and then opens the log from
 * the HUD. The helpers read the scene back: List joins the names of the visible rows, Highlighted
 * looks for the row marker and Text reads a label. Most tests change a quest's State or click a
 * row, then check that the list order, the selection and the details panel follow. One test
 * instead builds single log components on bare objects, setting their fields through
 * Engine.SetField.
 */
using System;
using System.Linq;
using Caravan;
using Caravan.GameTime;
using Caravan.ItemSystem;
using Caravan.QuestSystem;
using Caravan.UI;
using Caravan.UI.Dialogs.QuestLog;
using elbeRo;
using UnityEngine;
using Xunit;

public class QuestLogTests : GameTest
{
	static QuestRecord Quest(string name)
	{
		// First throws if no quest record has that name, so a typo fails the test here rather than
		// at a later assert.
		return LocalPlayer.Instance.Record.Quests.First(q => q.name == name);
	}

	static string Text(string path)
	{
		return CaravanScene.Find(path).GetComponent<UILabel>().text;
	}

	static string List()
	{
		var table = CaravanScene.Find("QuestLog/List/Table").transform;
		// Only children with activeSelf set are counted, so hidden rows leave no trace. Rows
		// without a UIQuestLogListItem add their GameObject name instead, which is how "Active",
		// "Completed" and "Empty" appear in the expected strings.
		return string.Join(", ", Enumerable.Range(0, table.childCount).Select(i => table.GetChild(i).gameObject).Where(go => go.activeSelf)
			.Select(go => go.GetComponent<UIQuestLogListItem>() ? go.GetComponent<UIQuestLogListItem>().QuestRecord.name : go.name));
	}

	static bool Highlighted(string quest)
	{
		// The selected row is the one holding a label whose text is ">".
		return CaravanScene.QuestRow(quest).GetComponentsInChildren<UILabel>().Any(l => l.text == ">");
	}

	static void OpenLog(Action<PlayerRecord> prepare = null)
	{
		// The callback edits the saved record before Start and the Continue click, so its changes
		// are already in place when the profile is loaded.
		var profile = CaravanScene.SaveProfile("Amira", TimeSpan.Zero);

		if (prepare != null)
		{
			prepare(profile.Record);
		}

		Start();
		CaravanScene.Click("MenuManager/MainMenu/Buttons/Continue");
		CaravanScene.Click("MenuManager/HUD/Quests");
	}

	[Fact]
	public void Quest_log_lists_active_then_succeeded_quests_and_follows_quest_events()
	{
		OpenLog();
		// Initially the rows are a header, the two active quests, a header and the succeeded
		// quest, and the first active quest is selected.
		Assert.Equal("Active, The Lost Caravan, Spice Run, Completed, Bandit Trouble", List());
		Assert.True(Highlighted("The Lost Caravan"));
		CaravanScene.Click(CaravanScene.QuestRow("Spice Run"));
		Assert.True(Highlighted("Spice Run") && !Highlighted("The Lost Caravan"));
		Assert.Equal("Spice Run", Text("QuestLog/Details/Scroll/Layout/Name"));

		// Only the record changes here, with no UI call, yet the open log moves the quest under
		// Completed while the selection stays on Spice Run.
		Quest("The Lost Caravan").State = QuestStateType.Succeeded;
		Assert.Equal("Active, Spice Run, Completed, The Lost Caravan, Bandit Trouble", List());
		Assert.True(Highlighted("Spice Run"));
		// With Spice Run failed, no active quest is left, so an "Empty" row follows the Active
		// header and the failed quest is not listed. The order of the two succeeded quests is not
		// fixed, hence Contains, and the selection moves to The Lost Caravan.
		Quest("Spice Run").State = QuestStateType.Failed;
		var succeeded = List();
		Assert.StartsWith("Active, Empty, Completed, ", succeeded);
		Assert.Contains("The Lost Caravan", succeeded);
		Assert.Contains("Bandit Trouble", succeeded);
		Assert.True(Highlighted("The Lost Caravan"));
		Assert.Equal("The Lost Caravan", Text("QuestLog/Details/Scroll/Layout/Name"));

		// Once the log is closed, state changes no longer rebuild it, so the list still equals the
		// earlier snapshot.
		CaravanScene.Click("QuestLog/Close");
		Quest("Spice Run").State = QuestStateType.Active;
		Assert.Equal(succeeded, List());
	}

	[Fact]
	public void Quest_details_show_the_selected_quest_and_lead_to_its_marker()
	{
		OpenLog();
		const string Layout = "QuestLog/Details/Scroll/Layout/";
		Assert.Equal("The Lost Caravan: description", Text(Layout + "Description"));
		Assert.Equal("portrait_elder", CaravanScene.Find(Layout + "Portrait").GetComponent<UISprite>().spriteName);
		// Objective rows are sorted top to bottom by their parent's y position, highest first.
		var objectives = CaravanScene.Find(Layout + "Objectives/Table").GetComponentsInChildren<UILabel>().OrderByDescending(l => l.transform.parent.localPosition.y).ToArray();
		// The completed objective is wrapped in [s] and [-] markup and drawn grey, while the open
		// one is plain.
		Assert.Equal(new[] { "Find the oasis", "[s]Talk to the elder[-]" }, objectives.Select(l => l.text));
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f), objectives[1].color);
		Assert.False(Shown(Layout + "Reward"));

		// Experience is set to zero on the quest definition before the row is selected, and the
		// Experience reward row is expected to be hidden.
		Quest("Bandit Trouble").GetQuest().Reward.Experience = 0;
		CaravanScene.Click(CaravanScene.QuestRow("Bandit Trouble"));
		Assert.Equal("bandits", CaravanScene.Find(Layout + "Portrait").GetComponent<UISprite>().spriteName);
		Assert.False(Shown(Layout + "Reward/Experience") || Shown(Layout + "Show on map"));
		// 1200 credits is expected as "1,200 Cr", with a thousands separator.
		Assert.Equal("1,200 Cr", Text(Layout + "Reward/Credits/Label"));
		var items = CaravanScene.Find(Layout + "Reward/Items").GetComponentsInChildren<UIInventoryItem>();
		Assert.Equal(new[] { "dagger", "amulet" }, items.Select(i => i.GetComponentInChildren<UISprite>().spriteName));
		Assert.DoesNotContain(items, i => i.interactable);

		CaravanScene.Click(CaravanScene.QuestRow("The Lost Caravan"));
		// Show on map closes the log, opens the map and moves the map view to (-120, -40).
		CaravanScene.Click(Layout + "Show on map");
		Assert.True(Shown("Map") && !Shown("QuestLog"));
		Assert.Equal(new Vector3(-120f, -40f), CaravanScene.Find("Map/View").transform.localPosition);

		// Second pass: the view is reset to zero first, and the target position is checked only
		// after six frames.
		CaravanScene.Find("Map/View").transform.localPosition = Vector3.zero;
		CaravanScene.Click("MenuManager/HUD/Quests");
		CaravanScene.Click(Layout + "Show on map");
		Assert.True(Shown("Map") && !Shown("QuestLog"));
		Frames(6);
		Assert.Equal(new Vector3(-120f, -40f), CaravanScene.Find("Map/View").transform.localPosition);
	}

	[Fact]
	public void Quest_row_shows_type_tracking_and_time_left()
	{
		OpenLog(player =>
		{
			// GameTimeManager's hoursPerSecond field is set to zero before the game starts, and
			// both end times are set inside the callback.
			Engine.SetField(GameTimeManager.Instance, "hoursPerSecond", 0f);
			player.Quests.First(q => q.name == "Spice Run").EndTime = CaravanTime.FromHours(1.5f);
			// Adds an extra active side quest whose end time is 0.075 hours, which is 4.5 minutes.
			CaravanScene.Record(player, CaravanScene.Quest("Short", QuestType.SideQuest), QuestStateType.Active).EndTime = CaravanTime.FromHours(0.075f);
		});
		string Label(string quest, string child) => CaravanScene.QuestRow(quest).GetComponentsInChildren<UILabel>().First(l => l.name == child).text;
		// With these end times, 1.5 hours shows as "2h" and 4.5 minutes as "5m", so in both cases
		// the half unit goes up.
		Assert.Equal("3d", Label("The Lost Caravan", "Time"));
		Assert.Equal("2h", Label("Spice Run", "Time"));
		Assert.Equal("5m", Label("Short", "Time"));
		Assert.Equal("Bandit Trouble", Label("Bandit Trouble", "Name"));
		// The succeeded quest's row holds only the Name and Type widgets among its active
		// children, with no time label.
		Assert.Equal(new[] { "Name", "Type" }, CaravanScene.QuestRow("Bandit Trouble").GetComponentsInChildren<UIWidget>().Select(w => w.name));

		// The row's first sprite is its type icon, and an "_active" suffix marks the selected row,
		// as the click on Spice Run below shows.
		string Icon(string quest) => CaravanScene.QuestRow(quest).GetComponentsInChildren<UISprite>()[0].spriteName;
		Assert.Equal("main_active", Icon("The Lost Caravan"));
		Assert.Equal("side", Icon("Spice Run"));
		CaravanScene.Click(CaravanScene.QuestRow("Spice Run"));
		Assert.Equal("main", Icon("The Lost Caravan"));
		Assert.Equal("side_active", Icon("Spice Run"));

		// Clicking the row's toggle sets TrackOnMap on the quest record and leaves the toggle on.
		CaravanScene.Click(CaravanScene.QuestRow("Spice Run").GetComponentInChildren<UIToggle>().gameObject);
		Assert.True(Quest("Spice Run").TrackOnMap);
		Assert.True(CaravanScene.QuestRow("Spice Run").GetComponentInChildren<UIToggle>().value);
	}

	[Fact]
	public void Quest_log_parts_show_what_they_are_given()
	{
		var quest = CaravanScene.Quest("Q", QuestType.SideQuest, "Cross the dunes");
		var record = new QuestRecord(quest);
		// Objective 0 is marked succeeded, so the sub item should use strikethrough markup and
		// completedTextColor.
		record.SetSubQuestStatus(0, SubQuestStateStatus.Succeeded);
		var sub = Add("Sub").AddComponent<UIQuestLogListSubItem>();
		Engine.SetField(sub, "label", Add("Label", sub.gameObject).AddComponent<UILabel>());
		Engine.SetField(sub, "completedTextColor", Color.red);
		sub.UpdateData(record, record.GetSubQuestStateRecordAt(0));
		Assert.Equal("[s]Cross the dunes[-]", sub.GetComponentInChildren<UILabel>().text);
		Assert.Equal(Color.red, sub.GetComponentInChildren<UILabel>().color);

		var item = ScriptableObject.CreateInstance<Item>();
		item.Image = CaravanScene.Sprite("dagger");
		var rewardItem = Add("Reward").AddComponent<UIQuestLogRewardItem>();
		Engine.SetField(rewardItem, "image", rewardItem.gameObject.AddComponent<UISprite>());
		rewardItem.UpdateData(item);
		Assert.Equal("dagger", rewardItem.GetComponent<UISprite>().spriteName);
		// Returning the reward item to the pool clears its Item.
		GameObjectPool.ReturnToPool(rewardItem.gameObject);
		Assert.Null(rewardItem.Item);

		var tab = Add("Tab").AddComponent<UIQuestLogTab>();
		var on = Add("On", tab.gameObject);
		var off = Add("Off", tab.gameObject);
		Engine.SetField(tab, "activeContainer", on);
		Engine.SetField(tab, "inactiveContainer", off);
		UIQuestLogTab clicked = null;
		tab.Click += t => clicked = t;
		// While inactive, the tab shows its inactive container, yet a click still raises Click
		// with the tab itself.
		tab.SetActive(false);
		CaravanScene.Click(tab.gameObject);
		Assert.Same(tab, clicked);
		Assert.True(off.activeSelf && !on.activeSelf);

		var text = Add("Text").AddComponent<UIQuestLogRewardText>();
		Engine.SetField(text, "label", text.gameObject.AddComponent<UILabel>());
		text.SetText("250");
		Assert.Equal("250", text.GetComponent<UILabel>().text);
	}

	[Fact]
	public void Quest_log_button_lights_up_when_a_quest_starts_until_clicked()
	{
		OpenLog();
		Assert.False(Shown("MenuManager/HUD/Quests/Highlight"));
		// Starting a quest while playing lights the HUD Quests highlight, and clicking the button
		// clears it.
		CaravanScene.Record(LocalPlayer.Instance.Record, CaravanScene.Quest("New", QuestType.SideQuest), QuestStateType.Active);
		Assert.True(Shown("MenuManager/HUD/Quests/Highlight"));
		CaravanScene.Click("MenuManager/HUD/Quests");
		Assert.False(Shown("MenuManager/HUD/Quests/Highlight"));

		var highlight = CaravanScene.Find("MenuManager/HUD/Quests/Highlight");
		// With the button destroyed, a later quest start leaves the highlight object captured
		// earlier inactive.
		UnityEngine.Object.Destroy(CaravanScene.Find("MenuManager/HUD/Quests"));
		CaravanScene.Record(LocalPlayer.Instance.Record, CaravanScene.Quest("Later", QuestType.SideQuest), QuestStateType.Active);
		Assert.False(highlight.activeSelf);
	}
}
