/*
 * A thin wrapper that lets the details view set the text of a reward label, such as experience or
 * credits.
 */
using Caravan.ItemSystem;
using elbeRo;
using UnityEngine;

namespace Caravan.UI.Dialogs.QuestLog
{
	[AddComponentMenu("Caravan//UI/Dialogs/QuestLog/Quest Log Reward Text")]
	public class UIQuestLogRewardText : CachedMonoBehaviour
	{
		[SerializeField, VerifyNotNull]
		private UILabel label;
		
		public void SetText(string text)
		{
			this.label.text = text;
		}
	}
}
