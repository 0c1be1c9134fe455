/*
 * Settings asset giving a random encounter its type, set when markers are spawned.
 */
using UnityEngine;

namespace Caravan.Encounter
{
	public class RandomEncounterSettings : ScriptableObject
	{
		public RandomEncounterType Type;
	}
}
