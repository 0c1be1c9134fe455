using UnityEngine;

namespace elbeRo
{
	public static class AudioManager
	{
		private static AudioSource source;

		/// <summary>
		/// Plays the sound's clip on the manager's own audio source.
		/// </summary>
		public static void Play(AudioObject audioObject)
		{
			if (!source)
			{
				source = new GameObject("AudioManager").AddComponent<AudioSource>();
			}

			source.PlayOneShot(audioObject.clip);
		}
	}
}
