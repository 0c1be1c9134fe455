/*
 * Encounter record kept for a map marker, adding nothing to EncounterRecord.
 */
namespace Caravan.Encounter
{
	public class MarkerRecord : EncounterRecord
	{
		public MarkerRecord(MarkerSettings settings) : base(settings)
		{
		}
	}
}
