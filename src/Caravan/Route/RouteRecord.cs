namespace Caravan.Route
{
	/// <summary>
	/// The player's state of a route.
	/// </summary>
	public class RouteRecord : UnityEngine.Object
	{
		public RouteRecord(RouteSettings settings)
		{
			this.Settings = settings;
			this.name = settings.name;
		}

		public RouteSettings Settings { get; private set; }

		public bool IsOpen { get; set; } = true;

		/// <returns>Whether the route is open to the player.</returns>
		public bool Validate()
		{
			return this.IsOpen;
		}
	}
}
