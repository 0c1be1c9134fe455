/*
 * Renders one sub-quest step as a localized label. Succeeded steps get [s]…[-] markup and the
 * completed color, other steps the normal color. The stored records are read later by the details
 * view's sort.
 */
using Caravan.QuestSystem;
using elbeRo;
using UnityEngine;

namespace Caravan.UI.Dialogs.QuestLog
{
	[AddComponentMenu("Caravan//UI/Dialogs/QuestLog/Quest Log Details Item")]
	public class UIQuestLogDetailsItem : CachedMonoBehaviour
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
			// The step definition is looked up through the quest record and supplies the QuestLog
			// key.
			SubQuestState subQuestState = questRecord.GetSubQuestState(subQuestStateRecord);
	
			if (subQuestStateRecord.status == SubQuestStateStatus.Succeeded)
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
		/// Drops the record references so a pooled instance keeps none from its previous use.
		/// </summary>
		private void OnReturnedToPool()
		{
			this.QuestRecord = null;
			this.SubQuestStateRecord = null;
		}
	}
}
