/*
 * Declares one method, DoReset, with no parameters and no result.
 */
namespace elbeRo.UI.Transition
{
	public interface IReset
	{
		void DoReset();
	}
}
