using System;
using System.Collections.Generic;

namespace elbeRo
{
	/// <summary>
	/// Hands the game's events to the listeners of their type. A handler added twice is called
	/// twice.
	/// </summary>
	public class EventSystem : Singleton<EventSystem>
	{
		private readonly Dictionary<Type, List<Delegate>> listeners = new Dictionary<Type, List<Delegate>>();

		public void AddListener<T>(Action<T> handler)
		{
			List<Delegate> handlers;

			if (!this.listeners.TryGetValue(typeof(T), out handlers))
			{
				this.listeners[typeof(T)] = handlers = new List<Delegate>();
			}

			handlers.Add(handler);
		}

		public void RemoveListener<T>(Action<T> handler)
		{
			List<Delegate> handlers;

			if (this.listeners.TryGetValue(typeof(T), out handlers))
			{
				handlers.Remove(handler);
			}
		}

		public void Raise<T>(T e)
		{
			List<Delegate> handlers;

			if (this.listeners.TryGetValue(e.GetType(), out handlers))
			{
				foreach (var handler in handlers.ToArray())
				{
					handler.DynamicInvoke(e);
				}
			}
		}
	}
}
