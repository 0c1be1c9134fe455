namespace Caravan.Encounter
{
	/// <summary>
	/// The player's state of an encounter on the map.
	/// </summary>
	public class EncounterRecord : UnityEngine.Object
	{
		public EncounterRecord(MarkerSettings settings)
		{
			this.Settings = settings;
			this.name = settings.name;
		}

		public MarkerSettings Settings { get; private set; }

		public bool IsOpen { get; set; } = true;

		/// <returns>Whether the encounter is open to the player.</returns>
		public bool Validate()
		{
			return this.IsOpen;
		}
	}
}
