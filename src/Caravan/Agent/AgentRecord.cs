namespace Caravan.Agent
{
	/// <summary>
	/// A person or animal of the game, made from its settings asset.
	/// </summary>
	public class AgentRecord : UnityEngine.Object
	{
		public AgentRecord(AgentSettings settings)
		{
			this.Settings = settings;
			this.name = settings.name;
		}

		public AgentSettings Settings { get; private set; }

		public AgentBehaviourType AgentBehaviourType
		{
			get { return this.Settings.BehaviourType; }
		}
	}
}
