using System.Collections.Generic;

using Caravan.Encounter;
using Caravan.Route;

using UnityEngine;

namespace Caravan.WorldMap
{
	/// <summary>
	/// The world map's settings: the markers on it.
	/// </summary>
	public class WorldMapSettings : ScriptableObject
	{
		public List<MarkerSettings> Markers = new List<MarkerSettings>();

		/// <returns>False when either marker of the route is not on the map.</returns>
		public bool FindMarkers(RouteSettings route, out MarkerSettings from, out MarkerSettings to)
		{
			from = this.Markers.Contains(route.From) ? route.From : null;
			to = this.Markers.Contains(route.To) ? route.To : null;
			return from && to;
		}
	}
}
