/*
 * Agent behaviour asset that names which kind of animal the agent is.
 */
namespace Caravan.Agent
{
	public class AnimalBehaviour : AgentBehaviour
	{
		public AnimalType Type;
	}
}
