namespace Caravan.Agent
{
	/// <summary>
	/// An agent with a profession.
	/// </summary>
	public class HeroRecord : AgentRecord
	{
		public HeroRecord(AgentSettings settings, HeroProfessionType professionType) : base(settings)
		{
			this.ProfessionType = professionType;
		}

		public HeroProfessionType ProfessionType { get; private set; }
	}
}
