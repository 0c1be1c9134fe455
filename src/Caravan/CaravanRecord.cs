using System;
using System.Collections.Generic;

using Caravan.Agent;
using Caravan.ItemSystem;

namespace Caravan
{
	/// <summary>
	/// The saved state of the player's caravan.
	/// </summary>
	public class CaravanRecord
	{
		public List<AgentRecord> Agents { get; } = new List<AgentRecord>();

		public InventoryRecord Inventory { get; } = new InventoryRecord();

		public int MaxInventorySlots { get; set; }

		public float SightRadius { get; set; }

		public CaravanMovementState MovementState { get; set; }

		public bool IsAlive { get; set; } = true;

		public List<AgentRecord> GetAgents(Predicate<AgentRecord> match)
		{
			return this.Agents.FindAll(match);
		}

		public int GetMaxInventorySlots()
		{
			return this.MaxInventorySlots;
		}

		/// <returns>How far the caravan sees, in map units.</returns>
		public float GetSightRadius()
		{
			return this.SightRadius;
		}
	}
}
