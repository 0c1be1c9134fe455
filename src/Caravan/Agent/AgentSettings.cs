using elbeRo;

using UnityEngine;

namespace Caravan.Agent
{
	/// <summary>
	/// The settings asset of an agent: its portrait.
	/// </summary>
	public class AgentSettings : ScriptableObject
	{
		public SerializedSprite PortraitImage;
	}
}
