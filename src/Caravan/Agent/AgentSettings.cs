using System.Collections.Generic;
using System.Linq;

using elbeRo;

using UnityEngine;

namespace Caravan.Agent
{
	/// <summary>
	/// The settings asset of an agent: its portrait, kind, gender and behaviours.
	/// </summary>
	public class AgentSettings : ScriptableObject
	{
		public SerializedSprite PortraitImage;
		public AgentBehaviourType BehaviourType;
		public Gender Gender;
		public List<AgentBehaviour> Behaviours = new List<AgentBehaviour>();

		/// <returns>The first behaviour of type T, or null.</returns>
		public T GetBehaviour<T>() where T : AgentBehaviour
		{
			return this.Behaviours.OfType<T>().FirstOrDefault();
		}
	}
}
