/*
 * Raised by QuestRecord when its state changes to Succeeded.
 */
using Caravan.QuestSystem;

namespace Caravan
{
	public class QuestSucceeded : QuestEvent
	{
		public QuestSucceeded(QuestRecord record) : base(record)
		{
		}
	}
}
