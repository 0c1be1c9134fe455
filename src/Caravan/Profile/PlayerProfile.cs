using System;

namespace Caravan.Profile
{
	/// <summary>
	/// A saved game: the player's record, the time played and when it was saved.
	/// </summary>
	public class PlayerProfile
	{
		public PlayerProfile(PlayerRecord record, TimeSpan playtime)
		{
			this.Record = record;
			this.Playtime = playtime;
		}

		public PlayerRecord Record { get; private set; }

		public TimeSpan Playtime { get; private set; }

		public DateTime SaveTime { get; internal set; }
	}
}
