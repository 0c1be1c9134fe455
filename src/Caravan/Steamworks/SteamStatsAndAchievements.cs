/*
 * Keeps an in-memory list of achievement entries, one per AchievementType value, and unlocks them
 * by inspecting the local player's caravan record. The list is filled when the singleton
 * initializes; until then GetAchievement finds nothing and every check skips its unlock.
 * CheckCaravanAchievements runs the inventory checks first, then counts animals by type and heroes
 * by profession against fixed thresholds. Each check looks its entry up through GetAchievement and
 * unlocks only when the entry exists and is not yet achieved. UnlockAchievement and
 * ClearAchievement change only the achieved flag on the entry in this list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using Caravan.Agent;

namespace Caravan.Steamworks
{
	/// <summary>
	/// Displays and handles all of this game's achievements.
	/// </summary>
	[AddComponentMenu("Caravan/Steamworks.NET/SteamStatsAndAchievements")]
	internal class SteamStatsAndAchievements : MonoBehaviourSingleton<SteamStatsAndAchievements>
	{
		// -- Types --------------------------------------------------------------------

		/// <summary>
		/// Represents an achievement, including it's id and display properties.
		/// </summary>
		public class SteamAchievement
		{
			/// <summary>
			/// GetAchievement matches on this id and returns the first entry that has it.
			/// </summary>
			public AchievementType achievementId; // Unique key used to unlock achievement.
			public string name;	   				 // Display name of achievement
			public string description;			 // Description of achievement criteria.
			/// <summary>
			/// Starts false in the constructor; within this class only UnlockAchievement sets it
			/// and only ClearAchievement resets it.
			/// </summary>
			public bool achieved;

			public SteamAchievement(AchievementType achievementId, string name, string desc)
			{
				this.achievementId = achievementId;
				this.name = name;
				this.description = desc;
				this.achieved = false;
			}
		}


		// -- Privates -----------------------------------------------------------------

		private bool requestedStats;
		private bool statsValid;
		private bool storeStats;

		/// <summary>
		/// Empty until OnInitialized runs; entries follow the order Enum.GetValues returns, which
		/// is sorted by underlying value.
		/// </summary>
		private List<SteamAchievement> achievements = new List<SteamAchievement>();
		// -- Properties ---------------------------------------------------------------

		public List<SteamAchievement> Achievements
		{
			// Returns the live list rather than a copy, so a caller that changes it also changes
			// what GetAchievement searches.
			get { return achievements; }
		}

		// -- Mono ---------------------------------------------------------------------

		
		protected override void OnInitialized()
		{
			base.OnInitialized();

			// One entry per enum value, named after the member; HorseLord, for example, gets the
			// description "The HorseLord achievement."
			foreach (AchievementType type in Enum.GetValues(typeof(AchievementType)))
			{
				achievements.Add(new SteamAchievement(type, type.ToString(), "The " + type + " achievement."));
			}
		}

		/// <summary>
		/// Checks for progress on all achievements of interest
		/// that aren't hooked into one of the evaluators
		/// 
		/// </summary>
		public void CheckCaravanAchievements()
		{
			// Runs before the guard below, so the inventory checks still happen when the caravan
			// checks are skipped; each of them does its own IsInitialized test.
			CheckInventoryAchievements();

			// Without an initialized local player there is no record to read, so no caravan-based
			// achievement can unlock.
			if (LocalPlayer.Instance.IsInitialized)
			{
				// iterate mounts
				CaravanRecord record = LocalPlayer.Instance.Record.CaravanRecord;

				// The && short-circuits, so the AnimalBehaviour is read only from agents whose
				// behaviour type is Animal.
				List<AgentRecord> horses = record.GetAgents(delegate(AgentRecord agent)
					{
						return agent.AgentBehaviourType == AgentBehaviourType.Animal
							&& agent.Settings.GetBehaviour<AnimalBehaviour>().Type == AnimalType.Horse;
					});

				List<AgentRecord> camels = record.GetAgents(delegate (AgentRecord agent)
					{
						return agent.AgentBehaviourType == AgentBehaviourType.Animal
							&& agent.Settings.GetBehaviour<AnimalBehaviour>().Type == AnimalType.Dromedary;
					});

				List<AgentRecord> donkeys = record.GetAgents(delegate(AgentRecord agent)
					{
						return agent.AgentBehaviourType == AgentBehaviourType.Animal
							&& agent.Settings.GetBehaviour<AnimalBehaviour>().Type == AnimalType.Donkey;
					});
				
				SteamAchievement achievement = GetAchievement(AchievementType.HorseLord);

				// Five horses leave HorseLord locked, while six unlock it.
				if (achievement != null && !achievement.achieved && horses.Count >= 6) {
					UnlockAchievement(AchievementType.HorseLord);
				} 

				achievement = GetAchievement(AchievementType.CamelBreeder);
				if (achievement != null  && !achievement.achieved && camels.Count >= 6) {
					UnlockAchievement(AchievementType.CamelBreeder);
				} 

				achievement = GetAchievement(AchievementType.NoahsCaravan);
				
				// Each strict test needs two or more of that kind: two horses, two camels and two
				// donkeys unlock it, but a single donkey does not.
				if (achievement != null && !achievement.achieved && horses.Count > 1  && camels.Count > 1 && donkeys.Count > 1) {
					UnlockAchievement(AchievementType.NoahsCaravan);
				} 

				// The list holds only HeroRecord agents, so the `as HeroRecord` casts in the
				// filters below never yield null.
				List<AgentRecord> heroes = record.GetAgents(delegate(AgentRecord agent)
						{
							return agent is HeroRecord;
						});
				// iterate professions
				AgentRecord[] caravanMasters = heroes
					.Where(delegate (AgentRecord agent) {
						return (agent as HeroRecord).ProfessionType == HeroProfessionType.CaravanMaster;
					})
					.ToArray();
				
				AgentRecord[] thieves = heroes
					.Where(delegate (AgentRecord agent){
						return (agent as HeroRecord).ProfessionType == HeroProfessionType.Thief;
					})
					.ToArray();

				AgentRecord[] sages = heroes
					.Where(delegate (AgentRecord agent) {
						return (agent as HeroRecord).ProfessionType == HeroProfessionType.Sage;
					})
					.ToArray();

				AgentRecord[] mercenaries = heroes
					.Where(delegate (AgentRecord agent) {
						return (agent as HeroRecord).ProfessionType == HeroProfessionType.Mercenary;
					})
					.ToArray();

				AgentRecord[] merchants = heroes
					.Where(delegate (AgentRecord agent) {
						return (agent as HeroRecord).ProfessionType == HeroProfessionType.Merchant;
					})
					.ToArray();


				AgentRecord[] scouts = heroes
					.Where(delegate (AgentRecord agent) {
						return (agent as HeroRecord).ProfessionType == HeroProfessionType.Scout;
					})
					.ToArray();

				achievement = GetAchievement(AchievementType.Diversity);
				// Needs at least one hero in each of five professions: thief, sage, merchant,
				// mercenary and scout.
				if (achievement != null && !achievement.achieved  && thieves.Length > 0 && sages.Length > 0 && merchants.Length > 0 && mercenaries.Length > 0 && scouts.Length > 0) {
					UnlockAchievement(AchievementType.Diversity);
				}

				achievement = GetAchievement(AchievementType.Specialist);
				if (achievement != null && !achievement.achieved)
                {
                    // Three or more heroes in any single profession are enough; three scouts
                    // unlock it even with no heroes of the other four professions.
                    if (thieves.Length > 2 || sages.Length > 2 || merchants.Length > 2 || mercenaries.Length > 2 || scouts.Length > 2)
                    {
						UnlockAchievement(AchievementType.Specialist);
					}
				}



			}
		}

		/// <summary>
		/// Unlocks when the caravan has three or more male heroes and at least one inventory item
		/// whose lowercased name contains each of "gold", "frankincense" and "myrrh".
		/// </summary>
		private void CheckThreeWiseMenAchievement()
        {
			SteamAchievement achievement = GetAchievement(AchievementType.ThreeWiseMen);
			if (LocalPlayer.Instance.IsInitialized && achievement != null && !achievement.achieved)
            {
				CaravanRecord record = LocalPlayer.Instance.Record.CaravanRecord;
				List<AgentRecord> heroes = record.GetAgents(delegate(AgentRecord agent)
				{
					return agent is HeroRecord;
				});
				AgentRecord[] maleHeroes = heroes
					.Where(delegate (AgentRecord agent) { return agent is HeroRecord && agent.Settings.Gender == Gender.Male; })
					.ToArray();
				if (maleHeroes.Length > 2)
                {
					// This is a substring test on the lowercased name, so any item with "Gold"
					// anywhere in its name counts; each value is the number of matching item
					// records.
					int goldCount = record.Inventory
						.GetItems(delegate (ItemSystem.ItemRecord item) { return item.Item.name.ToLower().Contains("gold"); })
						.Count;

					int frankCount = record.Inventory
						.GetItems(delegate (ItemSystem.ItemRecord item) { return item.Item.name.ToLower().Contains("frankincense"); })
						.Count;

					int myrrhCount = record.Inventory
						.GetItems(delegate (ItemSystem.ItemRecord item) { return item.Item.name.ToLower().Contains("myrrh"); })
						.Count;

					if (goldCount > 0 && frankCount > 0 && myrrhCount > 0)
                    {
						UnlockAchievement(AchievementType.ThreeWiseMen);
					}
                }
            }
		}

		/// <summary>
		/// Unlocks when every one of the five professions has at least one female hero and the
		/// inventory holds five or more spice trading-good records.
		/// </summary>
		private void CheckSpiceGirlsAchievement()
        {
			SteamAchievement achievement = GetAchievement(AchievementType.SpiceGirls);
			if (LocalPlayer.Instance.IsInitialized && achievement != null && !achievement.achieved)
			{
				CaravanRecord record = LocalPlayer.Instance.Record.CaravanRecord;
				List<AgentRecord> heroes = record.GetAgents(delegate(AgentRecord agent)
				{
					return agent is HeroRecord;
				});

				AgentRecord[] thieves = heroes
					.Where(delegate (AgentRecord agent) { return (agent as HeroRecord).ProfessionType == HeroProfessionType.Thief; })
					.ToArray();

				AgentRecord[] sages = heroes
						.Where(delegate (AgentRecord agent) { return (agent as HeroRecord).ProfessionType == HeroProfessionType.Sage; })
						.ToArray();

				AgentRecord[] mercenaries = heroes
						.Where(delegate (AgentRecord agent) { return (agent as HeroRecord).ProfessionType == HeroProfessionType.Mercenary; })
						.ToArray();

				AgentRecord[] merchants = heroes
						.Where(delegate (AgentRecord agent) { return (agent as HeroRecord).ProfessionType == HeroProfessionType.Merchant; })
						.ToArray();

				AgentRecord[] scouts = heroes
						.Where(delegate (AgentRecord agent) { return (agent as HeroRecord).ProfessionType == HeroProfessionType.Scout; })
						.ToArray();

				// Each nested test requires a female hero in one profession, and the first
				// profession without one ends the check.
				if (thieves.Count(delegate (AgentRecord agent) { return agent.Settings.Gender == Gender.Female; }) > 0) {
					if (sages.Count(delegate (AgentRecord agent) { return agent.Settings.Gender == Gender.Female; }) > 0) {
						if (mercenaries.Count(delegate (AgentRecord agent) { return agent.Settings.Gender == Gender.Female; }) > 0) {
							if (merchants.Count(delegate (AgentRecord agent) { return agent.Settings.Gender == Gender.Female; }) > 0) {
								if (scouts.Count(delegate (AgentRecord agent) { return agent.Settings.Gender == Gender.Female; }) > 0) {
									
									// ItemType is tested first, so the TradingGood extension is
									// read only from trading-good items.
									List<ItemSystem.ItemRecord> spices = record.Inventory
										.GetItems(delegate (ItemSystem.ItemRecord item) { return item.ItemType == ItemSystem.ItemType.TradingGood
											&& item.Item.GetExtension<ItemSystem.Extensions.TradingGood>().Type == ItemSystem.TradingGoodType.Spices;
										});

									// A strict test against four, so four spice records fall short
									// and five unlock the achievement.
									if (spices.Count > 4)
                                    {
										UnlockAchievement(AchievementType.SpiceGirls);
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Public, and also called at the start of CheckCaravanAchievements; it runs the two
		/// item-based checks and then the FilledToTheBrim check.
		/// </summary>
		public void CheckInventoryAchievements()
		{
			CheckThreeWiseMenAchievement();
			CheckSpiceGirlsAchievement();

			if (LocalPlayer.Instance.IsInitialized)
            {
				CaravanRecord record = LocalPlayer.Instance.Record.CaravanRecord;
				SteamAchievement achievement = GetAchievement(AchievementType.FilledToTheBrim);
	
				
				// Both limits are inclusive: a capacity of 20 slots and 20 inventory entries
				// unlock it, while 19 of either does not.
				if (achievement != null && !achievement.achieved
					// Player has upgraded caravan to hold at least 20 items
					&& record.GetMaxInventorySlots() >= 20
					// Player has 20 items in their inventory
					&& record.Inventory.Count >= 20)
				{
					UnlockAchievement(AchievementType.FilledToTheBrim);
				}
			}
			
		}


		// -- Privates -----------------------------------------------------------------

		private void EvaluateAchievements()
		{
			int count = achievements.Count;
			for(int i = 0; i < count; ++i)
			{
				SteamAchievement achievement = achievements[i];

				if(achievement.achieved == true)
				{
					continue;
				}
			}
		}

		
		private bool StoreAchievements()
		{
			return false;
		}

		
		// -- Public -------------------------------------------------------------------

		/// <summary>
		/// Marks the achievement with the matching Id as achieved.
		/// </summary>
		/// <param name="achievementId"></param>
		public void UnlockAchievement(AchievementType achievementId)
		{
			// For an unknown id no entry changes, yet storeStats is still set.
			SteamAchievement achievement = GetAchievement(achievementId);
			if (achievement != null) {
				achievement.achieved = true;
			}

			storeStats = true;
		}
		
		/// <summary>
		/// Sets the flag back to false, which lets the next matching check unlock the achievement
		/// again.
		/// </summary>
		public void ClearAchievement(AchievementType achievementId)
		{
			SteamAchievement achievement = GetAchievement(achievementId);
			if (achievement != null) {
				achievement.achieved = false;
			}

			storeStats = true;
		}

		/// <summary>
		/// Returns the achievement with the matching enum Id. Null otherwise.
		/// </summary>
		/// <param name="achievementId"></param>
		public SteamAchievement GetAchievement(AchievementType achievementId)
		{
			// A linear search that returns null when no entry has the id, which is the case for
			// every id before OnInitialized fills the list.
			int count = achievements.Count;
			for (int i = 0; i < count; ++i) {
				SteamAchievement achievement = achievements[i];

				if (achievementId == achievement.achievementId) {
					return achievement;
				}
			}

			return null;
		}
		
		

		public void ResetAllStats()
		{

		}
	}
}
