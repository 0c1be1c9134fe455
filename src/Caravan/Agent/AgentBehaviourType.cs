/*
 * Agent kinds, Human or Animal, that AgentRecord reads from its settings.
 */
namespace Caravan.Agent
{
	public enum AgentBehaviourType
	{
		Human,
		Animal
	}
}
