/*
 * Checks caravan achievements against caravans built from short text specs. Each case loads a
 * caravan one agent, item or slot short of an achievement's rule, then one that meets it, and only
 * the second may unlock it. Each Load call saves and loads a fresh profile, replacing the player's
 * caravan, while the achievements singleton keeps whatever was already unlocked. Further tests
 * check inventory rules alone, manual clearing and unlocking, and the Steam manager's leftover app
 * id file.
 */
using System;
using System.Diagnostics;
using System.IO;
using Caravan;
using Caravan.Agent;
using Caravan.ItemSystem;
using Caravan.ItemSystem.Extensions;
using Caravan.Profile;
using Caravan.Steamworks;
using UnityEngine;
using Xunit;

public class AchievementTests : GameTest
{
	/// <summary>Loads a player whose caravan holds what the spec lists, e.g. "6 horse, 1 thief-f, 5 spice, 20 slot".</summary>
	static CaravanRecord Load(string spec)
	{
		var profile = CaravanScene.SaveProfile("Amira", TimeSpan.Zero);
		var caravan = profile.Record.CaravanRecord;

		foreach (var entry in spec.Split(", "))
		{
			// Each entry is a count and a kind; "-f" after the kind makes agents female. An entry
			// without a space throws on parts[1].
			var parts = entry.Split(' ');
			var what = parts[1].Split('-');

			for (int i = 0; i < int.Parse(parts[0]); i++)
			{
				var settings = ScriptableObject.CreateInstance<AgentSettings>();
				settings.Gender = what.Length > 1 ? Gender.Female : Gender.Male;
				var item = ScriptableObject.CreateInstance<Item>();
				item.name = "Sack of " + what[0];

				// The kind is tried as an animal, then as a hero profession, both
				// case-insensitively. So "horse" becomes an animal agent and "thief-f" a female
				// hero, "slot" adds one inventory slot, and any other kind becomes an inventory
				// item.
				if (Enum.TryParse<AnimalType>(what[0], true, out var animal))
				{
					settings.BehaviourType = AgentBehaviourType.Animal;
					var behaviour = ScriptableObject.CreateInstance<AnimalBehaviour>();
					behaviour.Type = animal;
					settings.Behaviours.Add(behaviour);
					caravan.Agents.Add(new AgentRecord(settings));
				}
				else if (Enum.TryParse<HeroProfessionType>(what[0], true, out var profession))
				{
					caravan.Agents.Add(new HeroRecord(settings, profession));
				}
				else if (what[0] == "slot")
				{
					caravan.MaxInventorySlots++;
				}
				else
				{
					// Only spice gets the Spices good type and every other item here carries Silk.
					// Only spice and silk are typed as trading goods; any other kind reaching this
					// branch becomes a Misc item.
					var good = ScriptableObject.CreateInstance<TradingGood>();
					good.Type = what[0] == "spice" ? TradingGoodType.Spices : TradingGoodType.Silk;
					item.Type = what[0] == "spice" || what[0] == "silk" ? ItemType.TradingGood : ItemType.Misc;
					item.Extensions.Add(good);
					caravan.Inventory.Items.Add(new ItemRecord(item, null, null, null, null));
				}
			}
		}

		ProfileManager.LoadProfile(profile);
		return caravan;
	}

	[Theory]
	[InlineData(AchievementType.HorseLord, "5 horse, 9 donkey", "6 horse")]
	[InlineData(AchievementType.CamelBreeder, "5 dromedary", "6 dromedary")]
	[InlineData(AchievementType.NoahsCaravan, "2 horse, 2 dromedary, 1 donkey", "2 horse, 2 dromedary, 2 donkey")]
	[InlineData(AchievementType.Diversity, "1 thief, 1 sage, 1 merchant, 1 mercenary, 5 caravanmaster", "1 thief, 1 sage, 1 merchant, 1 mercenary, 1 scout")]
	[InlineData(AchievementType.Specialist, "2 thief, 2 sage, 2 merchant, 2 mercenary, 2 scout", "3 scout")]
	[InlineData(AchievementType.ThreeWiseMen, "2 sage, 1 sage-f, 1 gold, 1 frankincense, 1 myrrh", "3 sage, 1 gold, 1 frankincense, 1 myrrh")]
	[InlineData(AchievementType.SpiceGirls, "1 thief-f, 1 sage-f, 1 mercenary-f, 1 merchant-f, 1 scout, 5 spice", "1 thief-f, 1 sage-f, 1 mercenary-f, 1 merchant-f, 1 scout-f, 5 spice")]
	[InlineData(AchievementType.SpiceGirls, "1 thief-f, 1 sage-f, 1 mercenary-f, 1 merchant-f, 1 scout-f, 4 spice, 3 silk", "1 thief-f, 1 sage-f, 1 mercenary-f, 1 merchant-f, 1 scout-f, 5 spice")]
	[InlineData(AchievementType.FilledToTheBrim, "19 slot, 20 gold", "20 slot, 20 gold")]
	[InlineData(AchievementType.FilledToTheBrim, "20 slot, 19 gold", "20 slot, 20 gold")]
	public void Achievement_unlocks_only_when_its_rule_is_met(AchievementType type, string oneShort, string met)
	{
		var achievements = SteamStatsAndAchievements.Instance;
		Load(met);
		// With the player shut down, even a caravan that meets the rule must not unlock the
		// achievement.
		LocalPlayer.Instance.Shutdown();
		achievements.CheckCaravanAchievements();
		Assert.False(achievements.GetAchievement(type).achieved);

		// One short, e.g. 5 horses for HorseLord or 19 slots with 20 gold for FilledToTheBrim,
		// must stay locked; the met spec loaded next must unlock.
		Load(oneShort);
		achievements.CheckCaravanAchievements();
		Assert.False(achievements.GetAchievement(type).achieved);
		Load(met);
		achievements.CheckCaravanAchievements();
		Assert.True(achievements.GetAchievement(type).achieved);
	}

	[Fact]
	public void Inventory_achievements_are_checked_alone_and_the_list_can_be_changed()
	{
		var achievements = SteamStatsAndAchievements.Instance;
		Assert.Equal(Enum.GetValues(typeof(AchievementType)).Length, achievements.Achievements.Count);
		Load("20 slot, 20 gold, 6 horse");
		// Only inventory rules are checked, so FilledToTheBrim unlocks while HorseLord stays
		// locked although six horses meet it.
		achievements.CheckInventoryAchievements();
		Assert.True(achievements.GetAchievement(AchievementType.FilledToTheBrim).achieved);
		Assert.False(achievements.GetAchievement(AchievementType.HorseLord).achieved);

		achievements.ClearAchievement(AchievementType.FilledToTheBrim);
		Assert.False(achievements.GetAchievement(AchievementType.FilledToTheBrim).achieved);
		achievements.UnlockAchievement(AchievementType.Diversity);
		Assert.True(achievements.GetAchievement(AchievementType.Diversity).achieved);
	}

	[Fact]
	public void SteamManager_deletes_a_leftover_app_id_file_or_quits()
	{
		var folder = Directory.CreateTempSubdirectory().FullName;
		var previous = Environment.CurrentDirectory;
		Environment.CurrentDirectory = folder;

		try
		{
			File.WriteAllText("steam_appid.txt", "0");
			new GameObject("Steam").AddComponent<SteamManager>();
			Assert.False(File.Exists("steam_appid.txt"));
			Assert.False(Engine.QuitRequested);

			File.WriteAllText("steam_appid.txt", "0");
			// chattr +i makes the folder immutable on Linux (setting it needs that privilege). The
			// file can then no longer be deleted, so the manager must request a quit instead.
			Process.Start("chattr", "+i " + folder).WaitForExit();
			Engine.Clear();
			new GameObject("Steam").AddComponent<SteamManager>();
			Assert.True(File.Exists("steam_appid.txt"));
			Assert.True(Engine.QuitRequested);
		}
		finally
		{
			// The flag must be cleared first, since entries of an immutable folder can't be
			// removed.
			Process.Start("chattr", "-i " + folder).WaitForExit();
			Environment.CurrentDirectory = previous;
			Directory.Delete(folder, true);
		}
	}
}
