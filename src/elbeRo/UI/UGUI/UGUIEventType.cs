namespace elbeRo.UI.UGUI
{
	/// <summary>
	/// The UGUIEventListener event that a component listens to.
	/// </summary>
	public enum UGUIEventType
	{
		OnPointerClick,
		OnPointerPress,
		OnGazedAt,
		OnPointerDown,
		OnPointerUp
	}
}
