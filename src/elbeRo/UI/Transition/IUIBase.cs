/*
 * Declares an interface with no members, so implementers need supply nothing.
 */
namespace elbeRo.UI.Transition
{
	public interface IUIBase
	{
	}
}
