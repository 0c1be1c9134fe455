/*
 * Tests small elbeRo UI and serialization pieces: stored per-element UI state, renaming of old
 * serialized type names, and components whose behaviour depends on when they are enabled, disabled
 * or started.
 */
using Caravan;
using Caravan.Serialization;
using elbeRo.UI.Transition;
using UnityEngine;
using Xunit;

public class ElberoBaseTests : SceneTest
{
	/// <summary>
	/// Counts DoReset calls so the test can see when UIBase resets.
	/// </summary>
	class CountingBase : UIBase
	{
		public int resets;

		public override void DoReset()
		{
			resets++;
		}
	}

	/// <summary>
	/// An empty concrete transition, only so one can be added as a component.
	/// </summary>
	class TestTransition : AbstractTransition
	{
	}

	[Fact]
	public void UIStateRecord_returns_values_per_element_and_key_or_the_default()
	{
		var record = new UIStateRecord();
		var value = new object();
		record.Set(7, "open", true);
		record.Set(7, "count", 3);
		record.Set(7, "scale", 1.5);
		record.Set(7, "title", "Log");
		record.Set(7, "ref", value);

		Assert.True(record.GetBool(7, "open"));
		Assert.Equal(3, record.GetInt(7, "count"));
		Assert.Equal(1.5f, record.GetFloat(7, "scale"));
		Assert.Equal("Log", record.GetString(7, "title"));
		Assert.Same(value, record.GetObject(7, "ref"));
		// A missing key or element gives the passed default, or false from GetBool when none is
		// passed. The double 1.5 set earlier reads back as a float.
		Assert.Equal(4, record.GetInt(7, "missing", 4));
		Assert.Equal("none", record.GetString(8, "title", "none"));
		Assert.False(record.GetBool(8, "open"));
	}

	[Fact]
	public void SerializationTypeReplacer_moves_the_old_database_types_to_elbeRo()
	{
		var replacer = new SerializationTypeReplacer();
		string assembly = "Assembly-CSharp", type = "Caravan.AssetRef`1[[Caravan.Item]]";
		// Only the namespace changes and the generic argument stays. A type not in the move list
		// returns false and is left as it was.
		Assert.True(replacer.ReplaceType(ref assembly, ref type));
		Assert.Equal("elbeRo.Database.AssetRef`1[[Caravan.Item]]", type);

		type = "Caravan.RuntimeDatabase";
		Assert.True(replacer.ReplaceType(ref assembly, ref type));
		Assert.Equal("elbeRo.Database.RuntimeDatabase", type);

		type = "Caravan.QuestRecord";
		Assert.False(replacer.ReplaceType(ref assembly, ref type));
		Assert.Equal("Caravan.QuestRecord", type);
	}

	[Fact]
	public void UIBase_finds_the_root_collects_transitions_once_and_resets_on_enable()
	{
		var root = Add("Root");
		root.SetActive(false);
		var uiRoot = root.AddComponent<UIRoot>();
		var panel = Add("Panel", root);
		var ui = panel.AddComponent<CountingBase>();
		var hidden = Add("Hidden", panel);
		hidden.AddComponent<TestTransition>();
		hidden.SetActive(false);
		// Activating the root last lets the panel find UIRoot and collect its transitions once,
		// including one under an inactive child; a transition added later is not picked up.
		root.SetActive(true);

		Assert.Same(uiRoot, UIBase.Root);
		Assert.Single(ui.Transitions);
		Add("Later", panel).AddComponent<TestTransition>();
		Assert.Single(ui.Transitions);
		Assert.Equal(1, ui.resets);

		panel.SetActive(false);
		panel.SetActive(true);
		Assert.Equal(2, ui.resets);
	}

	[Fact]
	public void UIAnimation_plays_after_its_delay_in_scaled_time_unless_disabled_first()
	{
		var go = Add("Animated");
		go.SetActive(false);
		go.AddComponent<UIAnimation>().delay = 0.5f;
		var animation = go.GetComponent<Animation>();
		Time.timeScale = 0.5f;
		go.SetActive(true);

		// At time scale 0.5 the half-second delay takes twice as much unscaled time, so nine
		// frames are not enough and eleven are.
		Frames(9);
		Assert.False(animation.isPlaying);
		Frames(2);
		Assert.True(animation.isPlaying);

		var other = Add("Cancelled");
		other.SetActive(false);
		other.AddComponent<UIAnimation>().delay = 0.5f;
		other.SetActive(true);
		Frames(2);
		other.SetActive(false);
		other.SetActive(true);
		other.SetActive(false);
		// Ending disabled cancels the pending play, even after a re-enable in between.
		Frames(20);
		Assert.False(other.GetComponent<Animation>().isPlaying);
	}

	[Theory]
	[InlineData(720, 768)]
	[InlineData(480, 580)]
	public void UIRootHeight_sets_the_root_height_from_the_screen_on_start(int screenHeight, int expected)
	{
		Engine.SetScreenSize(1280, screenHeight);
		var go = Add("Root");
		go.AddComponent<UIRootHeight>();
		Engine.Frame();
		Assert.Equal(expected, go.GetComponent<UIRoot>().manualHeight);
	}

	[Fact]
	public void UIShareFacebookButton_hides_itself_whenever_enabled()
	{
		var go = Add("Share");
		go.AddComponent<UIShareFacebookButton>();
		// The button deactivates itself as soon as it is added, and again each time it is
		// activated.
		Assert.False(go.activeSelf);

		go.SetActive(true);
		Assert.False(go.activeSelf);
	}
}
