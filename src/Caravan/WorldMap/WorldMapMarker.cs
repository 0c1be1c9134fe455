namespace Caravan.WorldMap
{
	/// <summary>
	/// A marker shown on the world map.
	/// </summary>
	public class WorldMapMarker : CachedMonoBehaviour
	{
	}
}
