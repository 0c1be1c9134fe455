namespace Caravan
{
	/// <summary>
	/// The saved state of the player's caravan.
	/// </summary>
	public class CaravanRecord
	{
		public float SightRadius { get; set; }

		public CaravanMovementState MovementState { get; set; }

		public bool IsAlive { get; set; } = true;

		/// <returns>How far the caravan sees, in map units.</returns>
		public float GetSightRadius()
		{
			return this.SightRadius;
		}
	}
}
