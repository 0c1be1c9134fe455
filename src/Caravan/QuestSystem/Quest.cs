using System.Collections.Generic;

using elbeRo;

using UnityEngine;

namespace Caravan.QuestSystem
{
	/// <summary>
	/// A quest asset: its name and description (localization keys), image, objectives and reward.
	/// </summary>
	public class Quest : ScriptableObject
	{
		public string Name;
		public string Description;
		public QuestType Type;
		public bool ShowInQuestLog = true;
		public SerializedSprite Image;
		public List<SubQuestState> SubQuestStates = new List<SubQuestState>();
		public bool HasReward;
		public QuestReward Reward = new QuestReward();

		public SubQuestState GetSubQuestState(int uniqueHash)
		{
			return this.SubQuestStates.Find(s => s.UniqueHash == uniqueHash);
		}
	}
}
