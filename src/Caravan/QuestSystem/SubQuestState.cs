using Caravan.Encounter;

using UnityEngine;

namespace Caravan.QuestSystem
{
	/// <summary>
	/// An objective of a quest: its quest log text (a localization key), its priority in the
	/// list and the marker it leads to, if any.
	/// </summary>
	public class SubQuestState : ScriptableObject
	{
		public int UniqueHash;
		public string QuestLog;
		public int Priority;
		public MarkerSettings Marker;

		public bool HasQuestLog
		{
			get { return !string.IsNullOrEmpty(this.QuestLog); }
		}
	}
}
