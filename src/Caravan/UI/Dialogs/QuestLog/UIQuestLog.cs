/*
 * Shows the player's active and completed quests as a list, with a details pane for the selected
 * quest. Show stores the player record, asks for a scroll reset and subscribes to five quest
 * events. Hide unsubscribes them, and while the dialog is open each of those events rebuilds
 * everything through UpdateData. UpdateQuestList clears the pooled rows and re-creates them from a
 * template, keeps selectedQuest across rebuilds, and places the active, empty and completed
 * dividers among the rows. Clicking a row moves the highlight to it and shows that quest in the
 * details view.
 */
using Caravan.QuestSystem;
using elbeRo;
using elbeRo.Extensions;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Caravan.UI.Dialogs.QuestLog
{
	[AddComponentMenu("Caravan//UI/Dialogs/QuestLog/Quest Log")]
	public class UIQuestLog : AbstractDialog<UIQuestLog>
	{
		public PlayerRecord PlayerRecord { get; private set; }

		[Header("Quest List"), SerializeField, VerifyNotNull]
		private UITable questList;
		[SerializeField, VerifyNotNull]
		private GameObject questListItem;
		[SerializeField, VerifyNotNull]
		private UIScrollView scrollView;
		[SerializeField, VerifyNotNull]
		private UIQuestLogDetailsView questDetailsView;
		/// <summary>
		/// Survives rebuilds, and is compared by reference against the records and the row items to
		/// restore the highlight.
		/// </summary>
		private QuestRecord selectedQuest;
		/// <summary>
		/// Show sets this so the first layout after opening scrolls to the top. It is cleared once
		/// the table has repositioned, so later rebuilds driven by events keep the player's scroll
		/// position.
		/// </summary>
		private bool resetScroll;

		[Header("Dividers"), SerializeField, VerifyNotNull]
		private GameObject activeQuestsDivider;
		[SerializeField, VerifyNotNull]
		private GameObject completedQuestsDivider;
		[SerializeField, VerifyNotNull]
		private GameObject emptyQuestList;

		protected override void OnInitialized()
		{
			base.OnInitialized();
			// Hides the template row; UpdateQuestList activates each clone on its own.
			NGUITools.SetActive(this.questListItem, false);
		}

		public void Show(PlayerRecord playerRecord)
		{
			this.PlayerRecord = playerRecord;	
			resetScroll = true;
			ShowInternal(null, null);

			// Registered after the first build; each of these events triggers a full rebuild
			// through HandleQuestEvent.
			Singleton<EventSystem>.Instance.AddListener<QuestStarted>(this.HandleQuestEvent);
			Singleton<EventSystem>.Instance.AddListener<QuestFailed>(this.HandleQuestEvent);
			Singleton<EventSystem>.Instance.AddListener<QuestSucceeded>(this.HandleQuestEvent);
			Singleton<EventSystem>.Instance.AddListener<QuestTrackChanged>(this.HandleQuestEvent);
			Singleton<EventSystem>.Instance.AddListener<SubQuestChanged>(this.HandleQuestEvent);
		}

		public override void UpdateData()
		{
			UpdateQuestList();
			if(selectedQuest)
				questDetailsView.Show(selectedQuest);
		}

		public override bool Hide(System.Action onComplete = null)
		{
			bool hide = base.Hide(onComplete);
			// The listeners are removed whatever base.Hide returns.
			Singleton<EventSystem>.Instance.RemoveListener<QuestStarted>(this.HandleQuestEvent);
			Singleton<EventSystem>.Instance.RemoveListener<QuestFailed>(this.HandleQuestEvent);
			Singleton<EventSystem>.Instance.RemoveListener<QuestSucceeded>(this.HandleQuestEvent);
			Singleton<EventSystem>.Instance.RemoveListener<QuestTrackChanged>(this.HandleQuestEvent);
			Singleton<EventSystem>.Instance.RemoveListener<SubQuestChanged>(this.HandleQuestEvent);
			return hide;
		}

		private void UpdateQuestList()
		{
			this.questList.ClearItems<UIQuestLogListItem>(false);
			if(resetScroll)
				scrollView.ResetPosition();

			List<QuestRecord> records = PlayerRecord.GetQuests(QuestStateType.Active | QuestStateType.Succeeded);

			// This runs before sorting, so the default selection is the first record in the order
			// GetQuests returned. If that record is hidden from the log, no row gets highlighted.
			// With no records at all, the previous selection is kept.
			if ((!selectedQuest || !records.Contains(selectedQuest)) && records.Count > 0)
			{
				selectedQuest = records[0];
			}

			UIQuestLogListItem selectedItem = null;

			//Sort active quests first.
			records.Sort(delegate (QuestRecord a, QuestRecord b)
			{
				// Puts active quests ahead of succeeded ones; two records in the same group
				// compare as equal.
				if (a.IsActive && !b.IsActive)
					return -1;
				else if (b.IsActive && !a.IsActive)
					return 1;

				return 0;
			});


			// Pins the active divider at the top and puts the empty-list label right after it,
			// ahead of the rows appended below.
			this.activeQuestsDivider.transform.SetAsFirstSibling();
			this.emptyQuestList.transform.SetSiblingIndex(this.activeQuestsDivider.transform.GetSiblingIndex() + 1);

			bool emptyList = true;
			int completedQuestsSiblingIndex = -1;

			for (int i = 0, iMax = records.Count; i < iMax; i++)
			{
				QuestRecord record = records[i];
				Quest quest = record.GetQuest();
				if (quest.ShowInQuestLog)
				{
					GameObject questItem = GameObjectPool.Instantiate(questListItem, this.questList.transform);
					NGUITools.SetActive(questItem, true);
					UIQuestLogListItem questLogListItem = questItem.GetComponent<UIQuestLogListItem>();
					questLogListItem.UpdateData(record);
					questLogListItem.Click += this.HandleQuestLogItemClickEvent;

					if (selectedQuest == record)
					{
						selectedItem = questLogListItem;
					}

					// Only the first succeeded row sets the index. Because active rows were sorted
					// first, that row marks the boundary between the two groups.
					if (record.State == QuestStateType.Succeeded && completedQuestsSiblingIndex == -1)
					{
						//We assume the next sibling is the inactive quest sub label above it.
						completedQuestsSiblingIndex = questItem.transform.GetSiblingIndex() - 1;
					}

					// Only a visible active quest clears the flag, so the empty label stays on
					// when the list holds only completed quests.
					if (record.State == QuestStateType.Active)
					{
						emptyList = false;
					}
				}
			}

			this.emptyQuestList.SetActive(emptyList);

			if (completedQuestsSiblingIndex >= 0)
			{
				this.completedQuestsDivider.SetActive(true);
				this.completedQuestsDivider.transform.SetSiblingIndex(completedQuestsSiblingIndex);
			}
			else
			{
				this.completedQuestsDivider.SetActive(false);
			}

			// Runs after the table has laid out the new rows, which is when the scroll bounds are
			// correct.
			questList.onReposition = () =>
			{
				if(resetScroll)
				{
					scrollView.ResetPosition();
				}
				else
				{
					scrollView.UpdatePosition();
				}
				resetScroll = false;
			};
			questList.repositionNow = true;
			
			if (selectedItem)
			{
				selectedItem.Highlight(true);
			}
		}

		/// <summary>
		/// Searches the current rows one by one for the row bound to record, and returns null when
		/// no row shows it.
		/// </summary>
		UIQuestLogListItem GetSelectedQuest(QuestRecord record)
		{
			UIQuestLogListItem[] items = this.questList.GetComponentsInChildren<UIQuestLogListItem>();

			for (int i = 0, imax = items.Length; i < imax; i++)
			{
				UIQuestLogListItem item = items[i];
				if (item.QuestRecord == record)
				{
					return item;
				}
			}

			return null;
		}

		private void HandleQuestEvent(QuestEvent e)
		{
			UpdateData();
		}

		private void HandleQuestLogItemClickEvent(UIQuestLogListItem logItem)
		{
			// Removes the highlight from the row that holds the previous selection before the new
			// row is marked.
			UIQuestLogListItem currentSelectedQuest = this.GetSelectedQuest(this.selectedQuest);
			if (currentSelectedQuest)
			{
				currentSelectedQuest.Highlight(false);
			}
			this.selectedQuest = logItem.QuestRecord;
			logItem.Highlight(true);
			questDetailsView.Show(this.selectedQuest);
		}
	}
}
