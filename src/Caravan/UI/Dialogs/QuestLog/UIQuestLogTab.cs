/*
 * A tab that switches between its active and inactive visuals and reports clicks through the Click
 * event.
 */
using System;
using UnityEngine;
using elbeRo;
using Caravan.Utilities;
using Caravan.Encounter;

namespace Caravan.UI.Dialogs.QuestLog
{
	[AddComponentMenu("Caravan/UI/Dialogs/QuestLog/Quest Log Tab")]
	public class UIQuestLogTab : CachedMonoBehaviour
	{
		public event Action<UIQuestLogTab> Click;

		[SerializeField, VerifyNotNull]
		private GameObject activeContainer;
		[VerifyNotNull, SerializeField]
		private GameObject inactiveContainer;

		/// <summary>
		/// NGUI calls this on click; it does nothing when no handler is subscribed.
		/// </summary>
		private void OnClick()
		{
			if(this.Click != null)
			{
				this.Click.Invoke(this);
			}
		}

		/// <summary>
		/// Exactly one of the two containers is visible at a time.
		/// </summary>
		public void SetActive(bool active)
		{
			NGUITools.SetActive(this.activeContainer, active);
			NGUITools.SetActive(this.inactiveContainer, !active);
		}
	}
}
