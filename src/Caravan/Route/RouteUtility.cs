namespace Caravan.Route
{
	public static class RouteUtility
	{
		/// <summary>
		/// The local player's record of the route, made the first time it is asked for.
		/// </summary>
		public static RouteRecord CreateOrLoadRecord(RouteSettings settings)
		{
			var records = LocalPlayer.Instance.Record.RouteRecords;
			RouteRecord record;

			if (!records.TryGetValue(settings, out record))
			{
				records[settings] = record = new RouteRecord(settings);
			}

			return record;
		}
	}
}
