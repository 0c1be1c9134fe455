namespace elbeRo.UI.UGUI
{
	/// <summary>
	/// Extend this component to create your own root for drag and drop elements.
	/// It is necessary to attach this component to your scenes GameObject.
	/// Tip: You can have more than one root element.
	/// </summary>
	public class UGUIDragDropRoot : WeakMonoBehaviourSingleton<UGUIDragDropRoot>
	{

	}
}
