/*
 * Quest states as bit flags, so PlayerRecord.GetQuests can match several at once.
 */
using System;

namespace Caravan.QuestSystem
{
	[Flags]
	public enum QuestStateType
	{
		Inactive = 1,
		Active = 2,
		Succeeded = 4,
		Failed = 8
	}
}
