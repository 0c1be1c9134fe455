using System;
using System.Collections.Generic;

namespace Caravan.Profile
{
	/// <summary>
	/// The saved profiles, in the order they were saved.
	/// </summary>
	public static class ProfileManager
	{
		private static readonly List<PlayerProfile> profiles = new List<PlayerProfile>();

		public static IList<PlayerProfile> Profiles
		{
			get { return profiles.AsReadOnly(); }
		}

		public static void SaveProfile(PlayerProfile profile)
		{
			profiles.Remove(profile);
			profile.SaveTime = DateTime.Now;
			profiles.Add(profile);
		}

		public static void DeleteProfile(PlayerProfile profile)
		{
			profiles.Remove(profile);
		}

		/// <returns>The profile saved last, or null when none is saved.</returns>
		public static PlayerProfile GetLatestProfile()
		{
			return profiles.Count > 0 ? profiles[profiles.Count - 1] : null;
		}

		/// <summary>
		/// Makes the profile's record the local player's.
		/// </summary>
		/// <returns>Whether the profile could be loaded.</returns>
		public static bool LoadProfile(PlayerProfile profile)
		{
			if (profile == null || profile.Record == null)
			{
				return false;
			}

			LocalPlayer.Instance.Initialize(profile.Record);
			return true;
		}
	}
}
