/*
 * Raised by QuestRecord when its TrackOnMap value actually changes.
 */
using Caravan.QuestSystem;

namespace Caravan
{
	public class QuestTrackChanged : QuestEvent
	{
		public QuestTrackChanged(QuestRecord record) : base(record)
		{
		}
	}
}
