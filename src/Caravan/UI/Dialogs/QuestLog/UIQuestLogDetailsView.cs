/*
 * Fills the details pane for one quest: its name, description, portrait, the log lines of its
 * started sub-quest steps sorted by priority, and its rewards. Show stops running tweens,
 * activates the pane and calls UpdateData. UpdateData clears the pooled rows, rebuilds them, lays
 * out the inner table before the outer layout and resets the scroll. A null quest record is
 * accepted: it blanks the text and hides the rewards. The show-on-map button opens the map, or
 * centers it, on the current step's marker and then closes the quest log.
 */
using Caravan.Encounter;
using Caravan.Extensions;
using Caravan.ItemSystem;
using Caravan.QuestSystem;
using Caravan.Utilities;
using elbeRo;
using elbeRo.Extensions;
using UnityEngine;

namespace Caravan.UI.Dialogs.QuestLog
{
	public class UIQuestLogDetailsView : CachedMonoBehaviour
	{
		[VerifyNotNull, SerializeField]
		private UIPanel scrollPanel;
		[VerifyNotNull, SerializeField]
		private UIScrollView scrollView;
		public QuestRecord CurrentQuestRecord { get; private set; }

		[Header("Quest Details"), SerializeField, VerifyNotNull]
		private UILabel questDetailsLabel;
		[SerializeField, VerifyNotNull]
		private UISprite questGiverPortrait;
		[SerializeField, VerifyNotNull]
		private UILabel questNameLabel;

		[VerifyNotNull, SerializeField]
		private GameObject questDetailsItem;
		[VerifyNotNull, SerializeField]
		private UITable questDetailsTable;
		[VerifyNotNull, SerializeField]
		private GameObject questDetailsSection;

		[Header("Quest Reward"), SerializeField, VerifyNotNull]
		private UIQuestLogRewardText rewardExperienceLabel;
		[SerializeField, VerifyNotNull]
		private GameObject rewardContainer;
		[SerializeField, VerifyNotNull]
		private UIQuestLogRewardText rewardCreditsLabel;
		[VerifyNotNull, SerializeField]
		private GameObject rewardItemPrefab;
		[VerifyNotNull, SerializeField]
		private UIGrid rewardItemGrid;

		[VerifyNotNull, SerializeField]
		private UITable layoutTable;

		[SerializeField, VerifyNotNull]
		private GameObject showOnMapButton;

		private Vector3 startPosition;

		protected override void Awake()
		{
			base.Awake();
			NGUITools.SetActive(this.questDetailsItem, false);
			NGUITools.SetActive(this.rewardItemPrefab, false);
			UIEventListener.Get(this.showOnMapButton).onClick = this.HandleShowOnMapButtonClickEvent;
			this.startPosition = this.cachedTransform.localPosition;

			// Orders detail rows by ascending sub-quest Priority; for example, priorities 2 and 5
			// compare to a negative value, so 2 comes first. The quest is read from the first item
			// only, which works because every row in the table is built from the same record.
			questDetailsTable.onCustomSort = (t1,t2) =>
			{
				var item1 = t1.GetComponent<UIQuestLogDetailsItem>();
				var item2 = t2.GetComponent<UIQuestLogDetailsItem>();

				var record = item1.QuestRecord;

				var details1 = record.GetSubQuestState(item1.SubQuestStateRecord);
				var details2 = record.GetSubQuestState(item2.SubQuestStateRecord);
				return details1.Priority.CompareTo(details2.Priority);
			};
		}

		public void UpdateData(QuestRecord questRecord)
		{
			scrollView.ResetPosition();
			questDetailsTable.ClearItems<UIQuestLogDetailsItem>(false);
			questNameLabel.text = questRecord ? questRecord.GetLocalizedName() : null;
			questDetailsLabel.text = questRecord ? questRecord.GetLocalizedDescription() : null;

			// With a null record, the portrait, the details section and the map button keep
			// whatever state the previous quest left.
			if (questRecord)
			{
				SerializedSprite sprite = null;
				// The quest giver's portrait takes precedence and the quest's own image is the
				// fallback. If neither exists, the previous sprite stays.
				if (questRecord.QuestGiver && questRecord.QuestGiver.Settings.PortraitImage)
				{
					sprite = questRecord.QuestGiver.Settings.PortraitImage;
				}
				else
				{
					sprite = questRecord.GetQuest().Image;
				}

				if(sprite)
					questGiverPortrait.ApplySerializedSprite(sprite, false, true);

				// The button appears only when the record's current step has a map marker.
				SubQuestState showOnMapState = questRecord.GetQuest().GetSubQuestState(questRecord.CurrentStateUniqueHash);
				NGUITools.SetActive(showOnMapButton, showOnMapState && showOnMapState.Marker);

				int numStates = questRecord.NumSubQuestStates;
				bool showDetails = false;
				for (int i = 0; i < numStates; i++)
				{
					SubQuestStateRecord stateRecord = questRecord.GetSubQuestStateRecordAt(i);
					SubQuestState subQuestState = questRecord.GetSubQuestState(stateRecord);

					// Only steps that have log text and have started get a row; if none qualify,
					// the whole details section is hidden.
					if (subQuestState && subQuestState.HasQuestLog && stateRecord.status != SubQuestStateStatus.NotStarted)
					{
						GameObject questItem = GameObjectPool.Instantiate(this.questDetailsItem, this.questDetailsTable.transform);
						NGUITools.SetActive(questItem, true);
						UIQuestLogDetailsItem questLogDetailsItem = questItem.GetComponent<UIQuestLogDetailsItem>();
						questLogDetailsItem.UpdateData(questRecord, stateRecord);
						showDetails = true;
					}
				}

				NGUITools.SetActive(this.questDetailsSection, showDetails);
			}

			UpdateQuestReward(questRecord);
			// The inner table is laid out before the outer one so the outer layout measures the
			// rebuilt detail rows.
			questDetailsTable.Reposition();
			layoutTable.Reposition();
			// The scrollbar and position are reset after layout so the new content is shown from
			// the top.
			scrollView.verticalScrollBar.value = 0f;
			scrollView.ResetPosition();
			scrollPanel.Refresh();
		}

		private void UpdateQuestReward(QuestRecord questRecord)
		{
			rewardItemGrid.ClearItems<UIInventoryItem>(false);

			// Rewards show only when the quest declares one. For example, 0 experience and 150
			// credits shows the container and the credits label but hides the experience label.
			QuestReward reward = questRecord && questRecord.GetQuest().HasReward ? questRecord.GetQuestReward() : null;
			NGUITools.SetActive(rewardContainer, reward != null);
			NGUITools.SetActive(rewardExperienceLabel.cachedGameObject, reward != null && reward.Experience > 0);
			NGUITools.SetActive(rewardCreditsLabel.cachedGameObject, reward != null && reward.Credits > 0);

			if (reward != null)
			{
				// Checks the activation set just above, so text is written only to labels that are
				// visible.
				if (rewardExperienceLabel.cachedGameObject.activeSelf)
				{
					rewardExperienceLabel.SetText(reward.Experience.ToString());
				}

				if (rewardCreditsLabel.cachedGameObject.activeSelf)
				{
					rewardCreditsLabel.SetText(reward.Credits.ToCredits(null));
				}

				for (int i = 0, iMax = reward.Items.Items.Count; i < iMax; i++)
				{
					InventoryItem inventoryItem = reward.Items.Items[i];
					// Each reward entry becomes a display-only ItemRecord that carries its marker
					// record and, when OverrideAttributes is set, its attribute overrides.
					ItemRecord rewardItem = new ItemRecord(inventoryItem.Item, null, null, EncounterUtility.CreateOrLoadRecord(inventoryItem.Marker) as MarkerRecord, inventoryItem.OverrideAttributes ? inventoryItem.Attributes : null);

					GameObject item = GameObjectPool.Instantiate(rewardItemPrefab, rewardItemGrid.transform);
					item.SetActive(true);
					UIInventoryItem uiItem = item.GetComponent<UIInventoryItem>();
					uiItem.UpdateData(rewardItem, null, false);
					uiItem.interactable = false;
				}

				rewardItemGrid.Reposition();
			}
		}

		public void Show(QuestRecord questRecord)
		{
			this.CurrentQuestRecord = questRecord;
			// Stops any tween still moving the panel or the pane so it cannot override the state
			// that is about to be shown.
			Go.killAllTweensWithTarget(this.scrollPanel);
			Go.killAllTweensWithTarget(this.cachedTransform);

			NGUITools.SetActive(this.cachedGameObject, true);
			this.UpdateData(questRecord);
		}

		private void HandleShowOnMapButtonClickEvent(GameObject button)
		{
			// The step is read from the record at click time; nothing happens when it has no
			// marker.
			SubQuestState subQuestState = CurrentQuestRecord.GetQuest().GetSubQuestState(CurrentQuestRecord.CurrentStateUniqueHash);
			if(subQuestState && subQuestState.Marker)
			{
				MarkerRecord markerRecord = EncounterUtility.CreateOrLoadRecord(subQuestState.Marker) as MarkerRecord;
				// A hidden map is opened on the marker record; a map that is already open just
				// centers on the marker.
				if(MonoBehaviourSingleton<UIMap>.Instance.IsHiding)
				{
					MonoBehaviourSingleton<UIMap>.Instance.Show(markerRecord);
				}
				else
				{
					MonoBehaviourSingleton<UIMap>.Instance.CenterOnMarker(subQuestState.Marker, true);
				}

				// The quest log closes only when a marker was found.
				MonoBehaviourSingleton<UIQuestLog>.Instance.Hide();
			}
		}
	}
}
