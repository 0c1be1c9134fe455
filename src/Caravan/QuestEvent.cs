using Caravan.QuestSystem;

namespace Caravan
{
	/// <summary>
	/// Base of the events a quest record raises.
	/// </summary>
	public abstract class QuestEvent
	{
		protected QuestEvent(QuestRecord record)
		{
			this.Record = record;
		}

		public QuestRecord Record { get; private set; }
	}
}
