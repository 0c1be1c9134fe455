/*
 * Shows an attention marker on the quest log button when a quest starts and hides it when the
 * button is clicked. The quest listener is removed on destroy unless the application is shutting
 * down.
 */
using UnityEngine;

using elbeRo;
using Caravan.Statistics;

namespace Caravan.UI
{
	public class UIQuestLogButton : CachedMonoBehaviour
	{
		[SerializeField]
		[VerifyNotNull]
		GameObject questChangedEffect;

		protected override void Awake()
		{
			base.Awake();

			EventSystem.Instance.AddListener<QuestStarted>(HandleQuestStartedEvent);
			// The handler is added with += so other click handlers on the same object keep
			// working.
			UIEventListener.Get(gameObject).onClick += HandleClick;
		}

		void OnDestroy()
		{
			if (!IsApplicationShuttingDown)
			{
				EventSystem.Instance.RemoveListener<QuestStarted>(HandleQuestStartedEvent);
			}
		}

		void HandleClick(GameObject go)
		{
			HideEffect();
		}

		void HandleQuestStartedEvent(QuestStarted e)
		{
			ShowEffect();
		}

		void ShowEffect()
		{
			questChangedEffect.SetActive(true);
		}

		void HideEffect()
		{
			questChangedEffect.SetActive(false);
		}
	}
}
