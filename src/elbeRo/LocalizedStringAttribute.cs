using UnityEngine;

namespace elbeRo
{
	/// <summary>
	/// Marks a field that holds a localization key.
	/// </summary>
	public sealed class LocalizedStringAttribute : PropertyAttribute
	{
	}
}
