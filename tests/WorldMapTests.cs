/*
 * Tests of world-map HUD pieces after a saved profile loads. They cover route lines that show,
 * fade and recolour with encounter records, random encounter markers that fade in, accept one
 * click and return to a pool, and a parallax layer that follows the mouse. Most checks step frames
 * through Frames and compare exact positions, colours and alpha.
 */
using System;
using Caravan;
using Caravan.Encounter;
using Caravan.Graphics;
using Caravan.Profile;
using Caravan.UI;
using elbeRo.Rendering;
using elbeRo.UI.Menu;
using UnityEngine;
using Xunit;

public class WorldMapTests : GameTest
{
	/// <summary>
	/// The route colour expected whenever a route is shown and not selected.
	/// </summary>
	static readonly Color RouteColor = new Color(0.8f, 0.6f, 0.2f);

	static UIMapViewRoute Route(string name)
	{
		return CaravanScene.Find("MenuManager/HUD/MapView/" + name).GetComponent<UIMapViewRoute>();
	}

	static SplineRenderer Spline(string name)
	{
		return Route(name).GetComponent<SplineRenderer>();
	}

	static void Continue()
	{
		CaravanScene.SaveProfile("Amira", TimeSpan.Zero);
		Start();
		CaravanScene.Click("MenuManager/MainMenu/Buttons/Continue");
	}

	[Fact]
	public void Route_line_follows_the_records_and_the_player()
	{
		var profile = CaravanScene.SaveProfile("Amira", TimeSpan.Zero);
		Start();
		// With the HUD active but no profile loaded, route splines stay off until LoadProfile.
		MenuManager.Instance.ActivateMenu("HUD", null, MenuDeactivationType.Deactivate);
		Assert.False(Spline("A-B").enabled);
		ProfileManager.LoadProfile(profile);
		Assert.True(Spline("A-B").enabled && Spline("C-B").enabled && !Spline("A-D").enabled);
		Assert.Equal(RouteColor, Spline("A-B").Color);

		// Closing marker B's record fades the A-B line: half alpha after 10 frames, off after 21,
		// and a second UpdateVisibility keeps it off.
		var b = EncounterUtility.CreateOrLoadRecord(CaravanScene.Markers[1]);
		b.IsOpen = false;
		Route("A-B").UpdateVisibility();
		Frames(10);
		Assert.True(Spline("A-B").enabled);
		Assert.Equal(0.5f, Spline("A-B").Color.a, 2);
		Frames(11);
		Assert.False(Spline("A-B").enabled);
		Route("A-B").UpdateVisibility();
		Assert.False(Spline("A-B").enabled);

		// Reopening draws the line in point by point: after 10 frames the last point is still
		// clear, and after 22 more all points have the route colour.
		b.IsOpen = true;
		Route("A-B").UpdateVisibility();
		Frames(10);
		Assert.Equal(new[] { RouteColor, RouteColor, Color.clear }, Spline("A-B").PointColors);
		Frames(12);
		Assert.Equal(new[] { RouteColor, RouteColor, RouteColor }, Spline("A-B").PointColors);

		b.IsOpen = false;
		// Init with B closed hides the line at once, with no fade.
		Route("A-B").Init();
		Assert.False(Spline("A-B").enabled);
		Route("C-B").Select();
		Assert.Equal(Color.red, Spline("C-B").Color);
		Route("C-B").Deselect();
		Assert.Equal(RouteColor, Spline("C-B").Color);

		// Expected points with MapView moved 100 along x. The bool argument gives a different
		// point for the same fraction.
		CaravanScene.Find("MenuManager/HUD/MapView").transform.localPosition = new Vector3(100f, 0f);
		Assert.Equal(new Vector3(116.5f, 22f), Route("A-B").GetPointOnRoute(0.25f, false));
		Assert.Equal(new Vector3(162.5f, 40f), Route("A-B").GetPointOnRoute(0.25f, true));
		Assert.Equal(new Vector3(190f, 15f), Route("C-B").GetPointOnRoute(0.25f, false));
		Assert.Equal(new Vector3(190f, -35f), Route("C-B").GetPointOnRoute(0.25f, true));

		// A fade cut short by deactivating the route still ends hidden, with its colour back to
		// full RouteColor.
		b.IsOpen = true;
		Route("A-B").Init();
		b.IsOpen = false;
		Route("A-B").UpdateVisibility();
		Frames(5);
		Route("A-B").gameObject.SetActive(false);
		Route("A-B").gameObject.SetActive(true);
		Frames(30);
		Assert.False(Spline("A-B").enabled);
		Assert.Equal(RouteColor, Spline("A-B").Color);

		// Shutting down the local player hides the routes.
		LocalPlayer.Instance.Shutdown();
		Assert.False(Spline("C-B").enabled);
	}

	[Fact]
	public void Random_encounter_marker_fades_in_takes_one_click_and_goes_back_to_the_pool()
	{
		Continue();
		var caravan = LocalPlayer.Instance.Record.CaravanRecord;
		caravan.MovementState = CaravanMovementState.QuickTravel;
		// At map scale 2 the marker is expected to counter-scale to 0.5.
		CaravanScene.Find("MenuManager/HUD/MapView").transform.localScale = new Vector3(2f, 2f, 2f);
		var marker = CaravanScene.SpawnEncounterMarker(RandomEncounterType.Treasure, new Vector3(20f, 10f));
		var icon = marker.GetComponentInChildren<UISprite>();
		Assert.Equal("treasure", icon.spriteName);
		Assert.Equal(0f, icon.alpha);
		// A click during the fade-in is ignored, and the icon reaches full alpha after 11 frames.
		CaravanScene.Click(marker.gameObject);
		Frames(11);
		Assert.Equal(1f, icon.alpha);
		Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), marker.transform.localScale);
		Assert.Empty(RouteManager.Instance.Encounters);

		// Clicks are ignored while the caravan is dead or Travelling. In QuickTravel two clicks
		// still start exactly one encounter, and the marker then leaves after 11 frames.
		caravan.IsAlive = false;
		CaravanScene.Click(marker.gameObject);
		caravan.IsAlive = true;
		caravan.MovementState = CaravanMovementState.Travelling;
		CaravanScene.Click(marker.gameObject);
		Assert.Empty(RouteManager.Instance.Encounters);
		caravan.MovementState = CaravanMovementState.QuickTravel;
		CaravanScene.Click(marker.gameObject);
		CaravanScene.Click(marker.gameObject);
		Assert.Equal(RandomEncounterType.Treasure, Assert.Single(RouteManager.Instance.Encounters).Settings.Type);
		Frames(11);
		Assert.False(marker.gameObject.activeSelf || marker.transform.parent);

		// The pool hands back the same marker with a new icon, and one spawned at x 300 is removed
		// within 22 frames.
		var far = CaravanScene.SpawnEncounterMarker(RandomEncounterType.NaturalPhenomenon, new Vector3(300f, 0f));
		Assert.Same(marker, far);
		Assert.Equal("question_mark", icon.spriteName);
		Frames(22);
		Assert.False(far.transform.parent);

		// A marker at the origin is still present after 15 frames and gone 40 frames later.
		var near = CaravanScene.SpawnEncounterMarker(RandomEncounterType.Fight, Vector3.zero);
		Frames(15);
		Assert.True(near.transform.parent);
		Frames(40);
		Assert.False(near.transform.parent);
	}

	[Fact]
	public void Parallax_layer_eases_toward_the_mouse_offset()
	{
		Continue();
		var layer = CaravanScene.Find("MenuManager/HUD/Parallax");
		Assert.Equal(new Vector3(-20f, -10f), layer.transform.localPosition);
		// With the pointer at (1280, 540) the layer moves from (-20, -10) toward (20, 5), reaching
		// it within 40 frames even though Time.timeScale is 0.
		UICamera.lastEventPosition = new Vector2(1280f, 540f);
		Time.timeScale = 0f;
		Frames(1);
		Assert.Equal(new Vector3(0f, -2.5f), layer.transform.localPosition);
		Frames(40);
		Assert.Equal(new Vector3(20f, 5f), layer.transform.localPosition);

		layer.SetActive(false);
		// With range 0.5 and the pointer at (960, 360), reactivating the layer puts it straight at
		// (20, 0).
		Engine.SetField(layer.GetComponent<ParallaxWithMouse>(), "range", 0.5f);
		UICamera.lastEventPosition = new Vector2(960f, 360f);
		layer.SetActive(true);
		Assert.Equal(new Vector3(20f, 0f), layer.transform.localPosition);
	}
}
