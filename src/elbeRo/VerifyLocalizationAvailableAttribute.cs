using UnityEngine;

namespace elbeRo
{
	/// <summary>
	/// Marks a field whose value must be a key of the localization table.
	/// </summary>
	public sealed class VerifyLocalizationAvailableAttribute : PropertyAttribute
	{
	}
}
