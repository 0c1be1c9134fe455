/*
 * Raised by QuestRecord when its state changes to Active.
 */
using Caravan.QuestSystem;

namespace Caravan
{
	public class QuestStarted : QuestEvent
	{
		public QuestStarted(QuestRecord record) : base(record)
		{
		}
	}
}
