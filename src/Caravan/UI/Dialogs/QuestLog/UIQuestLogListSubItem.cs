/*
 * Renders one sub-quest step as a localized label, using the same logic as the details item.
 * Succeeded steps get [s]…[-] markup and the completed color, other steps the normal color.
 */
using Caravan.QuestSystem;
using elbeRo;
using UnityEngine;

namespace Caravan.UI.Dialogs.QuestLog
{
	[AddComponentMenu("Caravan//UI/Dialogs/QuestLog/Quest Log List Sub-Item")]
	public class UIQuestLogListSubItem : CachedMonoBehaviour
	{
		public QuestRecord QuestRecord { get; private set; }
		public SubQuestStateRecord SubQuestStateRecord { get; private set; }

		[VerifyNotNull, SerializeField]
		private UILabel label;
		[SerializeField]
		private Color normalTextColor;
		[SerializeField]
		private Color completedTextColor;

		public void UpdateData(QuestRecord questRecord, SubQuestStateRecord subQuestStateRecord)
		{
			this.QuestRecord = questRecord;
			this.SubQuestStateRecord = subQuestStateRecord;
			// The QuestLog key comes from the step definition found through the quest record.
			SubQuestState subQuestState = questRecord.GetSubQuestState(subQuestStateRecord);

			if(subQuestStateRecord.status == SubQuestStateStatus.Succeeded)
			{
				this.label.text = "[s]" + Localizer.Get(subQuestState.QuestLog) + "[-]";
				this.label.color = completedTextColor;
			}
			else
			{
				this.label.text = Localizer.Get(subQuestState.QuestLog);
				this.label.color = normalTextColor;
			}
		}

		/// <summary>
		/// Clears the records so the pooled instance holds no reference from its previous use.
		/// </summary>
		private void OnReturnedToPool()
		{
			this.QuestRecord = null;
			this.SubQuestStateRecord = null;
		}
	}
}
