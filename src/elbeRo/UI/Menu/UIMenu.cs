namespace elbeRo.UI.Menu
{
	/// <summary>
	/// A menu of the MenuManager, known by its GameObject's name; it is open while its object is
	/// active.
	/// </summary>
	public class UIMenu : CachedMonoBehaviour
	{
	}
}
