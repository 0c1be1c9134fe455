namespace Caravan.QuestSystem
{
	/// <summary>
	/// The saved status of one objective, known by its state's hash.
	/// </summary>
	public class SubQuestStateRecord
	{
		public int stateHash;
		public SubQuestStateStatus status;
	}
}
