using UnityEngine;

namespace Caravan.Encounter
{
	/// <summary>
	/// A place on the world map.
	/// </summary>
	public class MarkerSettings : ScriptableObject
	{
		public Vector2 MapPosition;
	}
}
