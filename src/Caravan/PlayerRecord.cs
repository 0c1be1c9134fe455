using Caravan.Agent;

namespace Caravan
{
	/// <summary>
	/// The saved state of a player.
	/// </summary>
	public class PlayerRecord
	{
		public string Name { get; set; }

		public AgentSettings AvatarAgent { get; set; }
	}
}
