/*
 * Whether a quest is a main quest or a side quest.
 */
namespace Caravan.QuestSystem
{
	public enum QuestType
	{
		MainQuest,
		SideQuest
	}
}
