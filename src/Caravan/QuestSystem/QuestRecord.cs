/*
 * Pairs a quest asset with the player's progress in it: overall state, map tracking, giver, end
 * time and one status record per objective. The setters compare before they assign, so an event is
 * raised only on a real change. Objective records find their asset state again through the stored
 * hash.
 */
using System.Collections.Generic;

using Caravan.Agent;
using Caravan.GameTime;
using elbeRo;

namespace Caravan.QuestSystem
{
	/// <summary>
	/// The player's progress in a quest. Changing its state, tracking or an objective's status
	/// through it raises the matching quest event.
	/// </summary>
	public class QuestRecord : UnityEngine.Object
	{
		private readonly Quest quest;
		private readonly List<SubQuestStateRecord> subQuestStates = new List<SubQuestStateRecord>();
		/// <summary>
		/// Starts Inactive, so a new record raises QuestStarted only when it is first set to
		/// Active.
		/// </summary>
		private QuestStateType state = QuestStateType.Inactive;
		private bool trackOnMap;

		public QuestRecord(Quest quest)
		{
			this.quest = quest;
			this.name = quest.name;

			foreach (var subQuestState in quest.SubQuestStates)
			{
				// Records follow the asset's order, so index i here matches SubQuestStates[i];
				// each status starts at NotStarted.
				this.subQuestStates.Add(new SubQuestStateRecord { stateHash = subQuestState.UniqueHash });
			}
		}

		public AgentRecord QuestGiver { get; set; }

		public CaravanTime EndTime { get; set; }

		public int CurrentStateUniqueHash { get; set; }

		public bool IsActive
		{
			get { return this.state == QuestStateType.Active; }
		}

		public QuestStateType State
		{
			get { return this.state; }
			set
			{
				if (this.state == value)
				{
					return;
				}

				this.state = value;

				// A change back to Inactive is stored but raises no event, as no case matches it.
				switch (value)
				{
					case QuestStateType.Active:
						EventSystem.Instance.Raise(new QuestStarted(this));
						break;
					case QuestStateType.Succeeded:
						EventSystem.Instance.Raise(new QuestSucceeded(this));
						break;
					case QuestStateType.Failed:
						EventSystem.Instance.Raise(new QuestFailed(this));
						break;
				}
			}
		}

		public bool TrackOnMap
		{
			get { return this.trackOnMap; }
			set
			{
				if (this.trackOnMap != value)
				{
					this.trackOnMap = value;
					EventSystem.Instance.Raise(new QuestTrackChanged(this));
				}
			}
		}

		public int NumSubQuestStates
		{
			get { return this.subQuestStates.Count; }
		}

		public Quest GetQuest()
		{
			return this.quest;
		}

		public string GetLocalizedName()
		{
			return Localizer.Get(this.quest.Name);
		}

		public string GetLocalizedDescription()
		{
			return Localizer.Get(this.quest.Description);
		}

		public CaravanTime GetRemainingTime()
		{
			return this.EndTime - GameTimeManager.Instance.Time;
		}

		public SubQuestStateRecord GetSubQuestStateRecordAt(int index)
		{
			// Throws ArgumentOutOfRangeException outside 0 to NumSubQuestStates - 1.
			return this.subQuestStates[index];
		}

		public SubQuestState GetSubQuestState(SubQuestStateRecord record)
		{
			// Null when the asset holds no state with the record's hash.
			return this.quest.GetSubQuestState(record.stateHash);
		}

		public void SetSubQuestStatus(int index, SubQuestStateStatus status)
		{
			// Setting the current status again raises no SubQuestChanged.
			if (this.subQuestStates[index].status != status)
			{
				this.subQuestStates[index].status = status;
				EventSystem.Instance.Raise(new SubQuestChanged(this));
			}
		}

		public QuestReward GetQuestReward()
		{
			return this.quest.Reward;
		}
	}
}
