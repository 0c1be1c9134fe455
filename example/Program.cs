/*
 * Runs the example: builds the scene, saves a profile, activates Root, then runs a queue of
 * scripted steps that click or inspect the UI and print what the screens show. One step runs after
 * each Engine.Frame, so every step sees the results of the frame that followed the previous step.
 * The loop ends only when Engine.QuitRequested becomes true, and the last step clicks Exit.
 */
using System;
using System.Collections.Generic;

using Caravan;
using Caravan.Encounter;
using Caravan.Graphics;
using Caravan.QuestSystem;
using Caravan.UI;
using elbeRo.Rendering;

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
		// The profile has to be saved after Build, which creates the Markers it reads; TimeSpan(2,
		// 1, 5, 0) is two days, one hour and five minutes of playtime.
		CaravanScene.SaveProfile("Amira", new TimeSpan(2, 1, 5, 0));
		root.SetActive(true);

		var steps = new Queue<Action>();
		steps.Enqueue(() => Show("Main menu"));
		steps.Enqueue(() => Click("MenuManager/MainMenu/Buttons/Continue", "Continue"));
		steps.Enqueue(ShowRoutes);
		steps.Enqueue(ShowEncounters);
		steps.Enqueue(() => Click("MenuManager/HUD/Quests", "HUD quest button"));
		steps.Enqueue(() => Show("Quest log laid out"));
		// QuestRow is called when the step runs, not when it is queued, so it finds rows laid out
		// by earlier steps.
		steps.Enqueue(() => Click(CaravanScene.QuestRow("Spice Run"), "Spice Run row"));
		steps.Enqueue(() => Click(CaravanScene.QuestRow("Spice Run").GetComponentInChildren<UIToggle>().gameObject, "Spice Run track toggle"));
		steps.Enqueue(() => StartQuest("Desert Storm"));
		steps.Enqueue(() => Click(CaravanScene.QuestRow("Bandit Trouble"), "Bandit Trouble row"));
		steps.Enqueue(() => Click(CaravanScene.QuestRow("The Lost Caravan"), "The Lost Caravan row"));
		steps.Enqueue(() => Click("QuestLog/Details/Scroll/Layout/Show on map", "Show on map"));
		steps.Enqueue(() => Console.WriteLine("Map view at " + CaravanScene.Find("Map/View").transform.localPosition));
		steps.Enqueue(() => UIMap.Instance.Hide());
		steps.Enqueue(() => Click("MenuManager/HUD/Pause", "HUD pause button"));
		// This step presses the Pause input instead of clicking, between two clicks on the HUD
		// pause button.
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

		// Once the queue is empty, frames keep running until quit is requested.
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

	private static void ShowRoutes()
	{
		foreach (var route in CaravanScene.Find("MenuManager/HUD/MapView").GetComponentsInChildren<UIMapViewRoute>())
		{
			var spline = route.GetComponent<SplineRenderer>();
			Console.WriteLine("Route " + route.name + (spline.enabled ? " shows" : " is hidden") + (route.IsReversed ? " (reversed)" : "") + "; a quarter along it lies " + route.GetPointOnRoute(0.25f, false));
		}

		var colors = CaravanScene.Find("MenuManager/HUD/MapView/A-B").GetComponent<SplineRenderer>();
		// The A-B colours are printed about one second in, then again about 2.5 seconds in.
		Frames(1f);
		Console.WriteLine("Route A-B one second into its reveal sweep: " + string.Join(", ", colors.PointColors));
		Frames(1.5f);
		Console.WriteLine("Route A-B after the sweep: " + string.Join(", ", colors.PointColors));
	}

	private static void ShowEncounters()
	{
		var player = LocalPlayer.Instance.Record.CaravanRecord;
		var treasure = CaravanScene.SpawnEncounterMarker(RandomEncounterType.Treasure, new Vector3(20f, 10f));
		var icon = treasure.GetComponentInChildren<UISprite>();
		Console.WriteLine("Encounter marker <" + icon.spriteName + "> taken from the pool, alpha " + icon.alpha);
		Frames(0.5f);
		Console.WriteLine("Fading in: alpha " + icon.alpha.ToString("F2"));
		Frames(0.6f);
		Console.WriteLine("Faded in: alpha " + icon.alpha);
		// QuickTravel is set before the click, so the printout shows what clicking a marker does
		// in that state; Encounters[0] throws if the click spawned nothing.
		player.MovementState = CaravanMovementState.QuickTravel;
		CaravanScene.Click(treasure.gameObject);
		Console.WriteLine("Clicked during quick travel: " + RouteManager.Instance.Encounters.Count + " encounter spawned, of type " + RouteManager.Instance.Encounters[0].Settings.Type);
		Frames(1.1f);
		// A marker that no longer has a parent is reported as back in the pool.
		Console.WriteLine("The clicked marker faded out and is " + (treasure.transform.parent ? "still on the map" : "back in the pool"));

		var fight = CaravanScene.SpawnEncounterMarker(RandomEncounterType.Fight, new Vector3(-30f, 0f));
		Frames(1.1f);
		Console.WriteLine("Marker <" + fight.GetComponentInChildren<UISprite>().spriteName + "> shows, alpha " + fight.GetComponentInChildren<UISprite>().alpha);
		// Five seconds is longer than the 4-hour upper lifetime set in BuildMap if game time runs
		// at GameTimeManager's default of one game hour a second.
		Frames(5f);
		Console.WriteLine("Its lifetime of 2 to 4 game hours is over: it is " + (fight.transform.parent ? "still on the map" : "back in the pool"));

		var parallax = CaravanScene.Find("MenuManager/HUD/Parallax").transform;
		Console.WriteLine("Parallax layer at " + parallax.localPosition + " for the mouse at " + UICamera.lastEventPosition);
		// Moves the pointer to the right edge of the screen, at three quarters of its height.
		UICamera.lastEventPosition = new Vector2(Screen.width, Screen.height * 0.75f);
		Frames(0.2f);
		Console.WriteLine("The mouse moves to " + UICamera.lastEventPosition + ": the layer eases to " + parallax.localPosition);
		Frames(2f);
		Console.WriteLine("and two seconds later stands at " + parallax.localPosition);
	}

	/// <summary>
	/// Runs 0.1-second frames until the summed time reaches seconds, so Frames(2f) runs about 20
	/// frames.
	/// </summary>
	private static void Frames(float seconds)
	{
		for (float time = 0f; time < seconds; time += 0.1f)
		{
			Engine.Frame(0.1f);
		}
	}

	private static void StartQuest(string name)
	{
		var record = LocalPlayer.Instance.Record;
		// The record is added as Inactive and then switched to Active, so the state change happens
		// on a record already in the player's quests.
		CaravanScene.Record(record, CaravanScene.Quest(name, QuestType.SideQuest), QuestStateType.Inactive).State = QuestStateType.Active;
		Show("Quest " + name + " started");
	}

	private static void Show(string what)
	{
		// Printing the time scale makes the effect of the pause steps visible.
		Console.WriteLine("== " + what + " (time scale " + Time.timeScale + ")");
		Console.WriteLine(CaravanScene.Describe());
	}
}
