/*
 * Declares a read-only Transitions property that returns an array of AbstractTransition.
 */
namespace elbeRo.UI.Transition
{
	public interface ITransitionContainer
	{
		AbstractTransition[] Transitions { get; }
	}
}
