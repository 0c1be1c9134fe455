using System;
using System.Collections.Generic;

using Caravan;
using Caravan.QuestSystem;
using Caravan.UI;

using UnityEngine;

/// <summary>
/// Does the host's part: loads the UI scene, then plays the game's flow frame by frame as a
/// player would click it, printing what each screen shows, until the game quits.
/// </summary>
public static class Program
{
	public static void Main()
	{
		var root = CaravanScene.Build();
		CaravanScene.SaveProfile("Amira", new TimeSpan(2, 1, 5, 0));
		root.SetActive(true);

		var steps = new Queue<Action>();
		steps.Enqueue(() => Show("Main menu"));
		steps.Enqueue(() => Click("MenuManager/MainMenu/Buttons/Continue", "Continue"));
		steps.Enqueue(() => Click("MenuManager/HUD/Quests", "HUD quest button"));
		steps.Enqueue(() => Show("Quest log laid out"));
		steps.Enqueue(() => Click(CaravanScene.QuestRow("Spice Run"), "Spice Run row"));
		steps.Enqueue(() => Click(CaravanScene.QuestRow("Spice Run").GetComponentInChildren<UIToggle>().gameObject, "Spice Run track toggle"));
		steps.Enqueue(() => StartQuest("Desert Storm"));
		steps.Enqueue(() => Click(CaravanScene.QuestRow("Bandit Trouble"), "Bandit Trouble row"));
		steps.Enqueue(() => Click(CaravanScene.QuestRow("The Lost Caravan"), "The Lost Caravan row"));
		steps.Enqueue(() => Click("QuestLog/Details/Scroll/Layout/Show on map", "Show on map"));
		steps.Enqueue(() => Console.WriteLine("Map view at " + CaravanScene.Find("Map/View").transform.localPosition));
		steps.Enqueue(() => UIMap.Instance.Hide());
		steps.Enqueue(() => Click("MenuManager/HUD/Pause", "HUD pause button"));
		steps.Enqueue(() => Engine.PressButton("Pause"));
		steps.Enqueue(() => Show("Pause input button"));
		steps.Enqueue(() => Click("MenuManager/HUD/Pause", "HUD pause button"));
		steps.Enqueue(() => Click("PauseDialog/Back to main menu", "Back to main menu"));
		steps.Enqueue(() => Click("MenuManager/MainMenu/Buttons/New Game", "New Game"));
		steps.Enqueue(() => Click("MenuManager/ProfileSelection/Back", "Back"));
		steps.Enqueue(() => Click("MenuManager/MainMenu/Buttons/Load Game", "Load Game"));
		steps.Enqueue(() => Click("MenuManager/ProfileSelection/Back", "Back"));
		steps.Enqueue(() => Click("MenuManager/MainMenu/Buttons/Options", "Options"));
		steps.Enqueue(() => Click("OptionsDialog/Close", "Close"));
		steps.Enqueue(() => Click("MenuManager/MainMenu/Buttons/Credits", "Credits"));
		steps.Enqueue(() => Click("MenuManager/Credits/Back", "Back"));
		steps.Enqueue(() => Click("MenuManager/MainMenu/Buttons/Exit", "Exit"));

		while (!Engine.QuitRequested)
		{
			Engine.Frame();

			if (steps.Count > 0)
			{
				steps.Dequeue()();
			}
		}

		Console.WriteLine("The game has quit.");
	}

	private static void Click(string path, string what)
	{
		Click(CaravanScene.Find(path), what);
	}

	private static void Click(GameObject go, string what)
	{
		CaravanScene.Click(go);
		Show(what);
	}

	private static void StartQuest(string name)
	{
		var record = LocalPlayer.Instance.Record;
		CaravanScene.Record(record, CaravanScene.Quest(name, QuestType.SideQuest), QuestStateType.Inactive).State = QuestStateType.Active;
		Show("Quest " + name + " started");
	}

	private static void Show(string what)
	{
		Console.WriteLine("== " + what + " (time scale " + Time.timeScale + ")");
		Console.WriteLine(CaravanScene.Describe());
	}
}
