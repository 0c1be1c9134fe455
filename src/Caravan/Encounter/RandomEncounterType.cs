/*
 * The seven kinds of random encounter a RandomEncounterSettings asset can hold.
 */
namespace Caravan.Encounter
{
	public enum RandomEncounterType
	{
		Accident,
		Fight,
		SpecialPlace,
		TravellingPersons,
		Treasure,
		NaturalPhenomenon,
		MagicalEvent
	}
}
