/*
 * Displays one quest row in the log list: its name, quest-type icon, map-tracking toggle and
 * remaining time. A highlighted state switches the icon to its active variant. Clicks on the row
 * are passed to the owning list through Click, and the toggle writes straight into the quest
 * record's TrackOnMap.
 */
using Caravan.GameTime;
using Caravan.QuestSystem;
using Caravan.Utilities;
using elbeRo;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Caravan.UI.Dialogs.QuestLog
{
	[AddComponentMenu("Caravan//UI/Dialogs/QuestLog/Quest Log List Item")]
	public class UIQuestLogListItem : CachedMonoBehaviour
	{
		/// <summary>
		/// The list adds a handler with += on every rebuild. It is cleared when the row goes back
		/// to the pool, so a reused row does not carry handlers from earlier builds.
		/// </summary>
		public System.Action<UIQuestLogListItem> Click;
		public QuestRecord QuestRecord { get; private set; }

		[Header("UI Elements"), VerifyNotNull, SerializeField]
		private UILabel label;
		[SerializeField, VerifyNotNull]
		private GameObject highlightBackground;
		[SerializeField, VerifyNotNull]
		private UIToggle mapTrackToggle;

		[VerifyNotNull, SerializeField]
		private UILabel timeRemainingLabel;
		[SerializeField, VerifyNotNull]
		private UISprite questTypeSprite;

		[Header("Sprites"), SerializeField]
		private SerializedSprite mainQuestDefaultSprite;
		[SerializeField]
		private SerializedSprite mainQuestActiveSprite;
		[SerializeField]
		private SerializedSprite sideQuestDefaultSprite;
		[SerializeField]
		private SerializedSprite sideQuestActiveSprite;



		protected override void Awake()
		{
			base.Awake();
			UIEventListener.Get(this.mapTrackToggle.gameObject).onClick = this.OnTrackOnMapClick;
		}

		public void UpdateData(QuestRecord questRecord)
		{
			this.QuestRecord = questRecord;
			// A rebuilt row always starts unhighlighted with the default icon; the list highlights
			// the selected row afterwards.
			NGUITools.SetActive(this.highlightBackground, false);
			this.label.text = questRecord.GetLocalizedName();
			this.mapTrackToggle.value = questRecord.TrackOnMap;
			// Tracking can be toggled only on active quests.
			NGUITools.SetActive(this.mapTrackToggle.gameObject, questRecord.State == QuestStateType.Active);

			if(questRecord.GetQuest().Type == QuestType.MainQuest)
			{
				questTypeSprite.ApplySerializedSprite(mainQuestDefaultSprite, true, false);
			}
			else
			{
				questTypeSprite.ApplySerializedSprite(sideQuestDefaultSprite, true, false);
			}

			// A positive EndTime marks a timed quest; the remaining time is shown only while that
			// quest is active.
			if (questRecord.EndTime > (CaravanTime)0f && questRecord.State == QuestStateType.Active)
			{
				this.timeRemainingLabel.text = TimeToShortString(questRecord.GetRemainingTime());
				NGUITools.SetActive(timeRemainingLabel.gameObject, true);
			}
			else
			{
				NGUITools.SetActive(timeRemainingLabel.gameObject, false);
			}
		}

		/// <summary>
		/// Rounds up in the largest unit that exceeds one: 1.2 days gives "2d", exactly 1 day falls
		/// through to "24h", 0.9 hours gives "54m", and anything under a minute gives an empty
		/// string.
		/// </summary>
		string TimeToShortString(CaravanTime time)
		{
			if (time.TotalDays > 1f)
			{
				return Mathf.Ceil(time.TotalDays) + "d";
			}
			if (time.TotalHours > 1f)
			{
				return Mathf.Ceil(time.TotalHours) + "h";
			}
			else if (time.TotalMinutes > 1f)
			{
				return Mathf.Ceil(time.TotalMinutes) + "m";
			}
			else return string.Empty;
		}

		public void Highlight(bool highlight)
		{
			NGUITools.SetActive(this.highlightBackground, highlight);
			if (this.QuestRecord.GetQuest().Type == QuestType.MainQuest)
			{
				if (highlight)
				{
					questTypeSprite.ApplySerializedSprite(mainQuestActiveSprite, true, false);
				}
				else
				{
					questTypeSprite.ApplySerializedSprite(mainQuestDefaultSprite, true, false);
				}
			}
			else
			{
				if (highlight)
				{
					questTypeSprite.ApplySerializedSprite(sideQuestActiveSprite, true, false);
				}
				else
				{
					questTypeSprite.ApplySerializedSprite(sideQuestDefaultSprite, true, false);
				}
			}
		}

		/// <summary>
		/// NGUI calls this when the row's collider is clicked; it passes the row to any subscriber.
		/// </summary>
		private void OnClick()
		{
			if (this.Click != null)
			{
				this.Click.Invoke(this);
			}
		}

		/// <summary>
		/// Copies the toggle state into the record after the click.
		/// </summary>
		public void OnTrackOnMapClick(GameObject go)
		{
			QuestRecord.TrackOnMap = mapTrackToggle.value;
		}

		/// <summary>
		/// Clearing Click here stops handlers from piling up when the list reuses this instance.
		/// </summary>
		private void OnReturnedToPool()
		{
			this.Click = null;
			this.QuestRecord = null;
		}
	}
}
