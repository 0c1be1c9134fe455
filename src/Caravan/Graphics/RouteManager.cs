/*
 * Keeps, in spawn order, every encounter started through SpawnRandomEncounter, each one wrapping
 * the settings it was given.
 */
using System.Collections.Generic;

using Caravan.Encounter;

namespace Caravan.Graphics
{
	/// <summary>
	/// Starts the encounters met on the routes.
	/// </summary>
	public class RouteManager : MonoBehaviourSingleton<RouteManager>
	{
		private readonly List<EncounterInstance> encounters = new List<EncounterInstance>();

		public IList<EncounterInstance> Encounters
		{
			// Returns a read-only view over the live list, so callers see later spawns but cannot
			// change the list.
			get { return this.encounters.AsReadOnly(); }
		}

		public EncounterInstance SpawnRandomEncounter(RandomEncounterSettings settings)
		{
			var encounter = new EncounterInstance(settings);
			this.encounters.Add(encounter);
			return encounter;
		}
	}
}
