namespace elbeRo.UI.Menu
{
	/// <summary>
	/// What opening a menu does to the menus that are open.
	/// </summary>
	public enum MenuDeactivationType
	{
		None,
		Deactivate
	}
}
