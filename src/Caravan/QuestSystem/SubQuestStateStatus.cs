/*
 * Progress of one objective; records start at NotStarted, the zero value.
 */
namespace Caravan.QuestSystem
{
	public enum SubQuestStateStatus
	{
		NotStarted,
		Active,
		Succeeded,
		Failed
	}
}
