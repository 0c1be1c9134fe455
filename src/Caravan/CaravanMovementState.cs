/*
 * Caravan movement states; the example sets QuickTravel before clicking a marker.
 */
namespace Caravan
{
	public enum CaravanMovementState
	{
		Idle,
		Travelling,
		QuickTravel
	}
}
