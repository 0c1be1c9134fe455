namespace Caravan.Encounter
{
	/// <summary>
	/// A random encounter that has started.
	/// </summary>
	public class EncounterInstance
	{
		public EncounterInstance(RandomEncounterSettings settings)
		{
			this.Settings = settings;
		}

		public RandomEncounterSettings Settings { get; private set; }
	}
}
