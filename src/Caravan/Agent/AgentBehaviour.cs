using UnityEngine;

namespace Caravan.Agent
{
	/// <summary>
	/// Base of the behaviour assets that an agent's settings hold.
	/// </summary>
	public abstract class AgentBehaviour : ScriptableObject
	{
	}
}
