using UnityEngine;

namespace elbeRo
{
	/// <summary>
	/// Marks a serialized field that the scene must set.
	/// </summary>
	public sealed class VerifyNotNullAttribute : PropertyAttribute
	{
	}
}
