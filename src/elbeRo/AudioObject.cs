using UnityEngine;

namespace elbeRo
{
	/// <summary>
	/// A sound asset: the clip that AudioManager plays for it.
	/// </summary>
	public class AudioObject : ScriptableObject
	{
		public AudioClip clip;
	}
}
