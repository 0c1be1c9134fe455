using UnityEngine;

namespace elbeRo.UI.Transition
{
	/// <summary>
	/// Base of the transitions that a transition container collects from its children.
	/// </summary>
	public abstract class AbstractTransition : MonoBehaviour
	{
	}
}
