namespace elbeRo.UI.Menu
{
	/// <summary>
	/// A menu of which there is one.
	/// </summary>
	public abstract class UIMenuSingleton<T> : UIMenu where T : UIMenuSingleton<T>
	{
	}
}
