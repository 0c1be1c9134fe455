using Caravan.Encounter;

using UnityEngine;

namespace Caravan.Route
{
	/// <summary>
	/// A route of the world map between two markers.
	/// </summary>
	public class RouteSettings : ScriptableObject
	{
		public MarkerSettings From;
		public MarkerSettings To;
	}
}
