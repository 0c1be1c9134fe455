/*
 * Raised by QuestRecord when its state changes to Failed.
 */
using Caravan.QuestSystem;

namespace Caravan
{
	public class QuestFailed : QuestEvent
	{
		public QuestFailed(QuestRecord record) : base(record)
		{
		}
	}
}
