using System.Collections.Generic;

using Caravan.Agent;
using Caravan.Encounter;
using Caravan.QuestSystem;
using Caravan.Route;

namespace Caravan
{
	/// <summary>
	/// The saved state of a player.
	/// </summary>
	public class PlayerRecord
	{
		public string Name { get; set; }

		public AgentSettings AvatarAgent { get; set; }

		public CaravanRecord CaravanRecord { get; } = new CaravanRecord();

		public List<QuestRecord> Quests { get; } = new List<QuestRecord>();

		/// <summary>
		/// The records of the map's encounters, one for each settings asset.
		/// </summary>
		public Dictionary<MarkerSettings, EncounterRecord> EncounterRecords { get; } = new Dictionary<MarkerSettings, EncounterRecord>();

		public Dictionary<RouteSettings, RouteRecord> RouteRecords { get; } = new Dictionary<RouteSettings, RouteRecord>();

		/// <returns>A new list of the quests whose state is in the mask.</returns>
		public List<QuestRecord> GetQuests(QuestStateType states)
		{
			return this.Quests.FindAll(q => (q.State & states) != 0);
		}
	}
}
