/*
 * Raised by QuestRecord when an objective's status actually changes.
 */
using Caravan.QuestSystem;

namespace Caravan
{
	public class SubQuestChanged : QuestEvent
	{
		public SubQuestChanged(QuestRecord record) : base(record)
		{
		}
	}
}
