namespace Caravan
{
	/// <summary>
	/// Raised when a player's record has been loaded.
	/// </summary>
	public class PlayerInitializedEvent
	{
	}
}
