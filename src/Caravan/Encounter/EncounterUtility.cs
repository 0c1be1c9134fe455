namespace Caravan.Encounter
{
	public static class EncounterUtility
	{
		/// <summary>
		/// The local player's record of the marker, made the first time it is asked for; null for
		/// no marker.
		/// </summary>
		public static EncounterRecord CreateOrLoadRecord(MarkerSettings settings)
		{
			if (!settings)
			{
				return null;
			}

			var records = LocalPlayer.Instance.Record.EncounterRecords;
			EncounterRecord record;

			if (!records.TryGetValue(settings, out record))
			{
				records[settings] = record = new MarkerRecord(settings);
			}

			return record;
		}
	}
}
