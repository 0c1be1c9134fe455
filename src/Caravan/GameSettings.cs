using Caravan.WorldMap;

namespace Caravan
{
	/// <summary>
	/// The game's settings assets, set by the scene.
	/// </summary>
	public static class GameSettings
	{
		public static WorldMapSettings WorldMap { get; set; }

		public static HourRange RandomEncounterLifetime { get; set; }
	}
}
