namespace Caravan
{
	/// <summary>
	/// Raised when the loaded player is let go.
	/// </summary>
	public class PlayerShutdownEvent
	{
	}
}
