using UnityEngine;

namespace elbeRo.Attributes
{
	/// <summary>
	/// Shows a number field with a spinner stepping by the given amount.
	/// </summary>
	public sealed class SpinnerAttribute : PropertyAttribute
	{
		public readonly int step;

		public SpinnerAttribute(int step)
		{
			this.step = step;
		}
	}
}
