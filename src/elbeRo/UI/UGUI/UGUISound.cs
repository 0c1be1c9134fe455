/*
 * Plays an audio object through AudioManager when a chosen pointer event fires on the same
 * GameObject, hooking one handler onto its UGUIEventListener in Awake.
 */
using elbeRo;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace elbeRo.UI.UGUI
{
	public class UGUISound: CachedMonoBehaviour
	{
		#region --- Public Parameter ---
		[SerializeField]
		private UGUIEventType eventType;

		[SerializeField]
		[FormerlySerializedAs("onClickSound")]
		private AudioObject sound;

		[HideInInspector]
		[SerializeField]
		[Tooltip("Alternate sound for PointerUp. If empty, sound is used for both states")]
		private AudioObject alternateSound;
		#endregion

		#region --- Initialization ---
		protected override void Awake()
		{
			base.Awake();

			// UGUIEventListener.Get adds the listener if missing; only the event matching
			// eventType is hooked, and press and gaze events use the two-argument overload.
			switch (eventType)
			{
			case UGUIEventType.OnPointerClick:
				{
					UGUIEventListener.Get(cachedGameObject).onPointerClick += Play;
				}
				break;

			case UGUIEventType.OnPointerPress:
				{
					UGUIEventListener.Get(cachedGameObject).onPointerPress += Play;
				}
				break;

			case UGUIEventType.OnGazedAt:
				{
					UGUIEventListener.Get(cachedGameObject).onGazedAt += Play;
				}
				break;

			case UGUIEventType.OnPointerDown:
				{
					UGUIEventListener.Get(cachedGameObject).onPointerDown += Play;
				}
				break;
			case UGUIEventType.OnPointerUp:
				{
					UGUIEventListener.Get(cachedGameObject).onPointerUp += Play;
				}
				break;
			}
		}
		#endregion

		#region --- Public methods ---
		public void Play(GameObject go)
		{
			// Checking enabled lets a disabled component stay subscribed without playing.
			if (sound && this.enabled)
			{
				AudioManager.Play(sound);
			}
		}

		/// <summary>
		/// For OnGazedAt the bool is the pointer-inside state, so the alternate sound plays when
		/// the pointer leaves.
		/// </summary>
		public void Play(GameObject go, bool pressed)
		{
			if (this.enabled)
			{
				// In a press, pressed is the pointer state: true on down and false on up. The
				// alternate sound plays on up when it is set; otherwise the main sound plays.
				if (!pressed && alternateSound)
				{
					AudioManager.Play(alternateSound);
				}
				else if (sound)
				{
					AudioManager.Play(sound);
				}
			}
		}
		#endregion
	}
}
