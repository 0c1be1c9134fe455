using UnityEngine;

namespace Caravan.GameTime
{
	/// <summary>
	/// Advances the game time with scaled time, at hoursPerSecond game hours a second.
	/// </summary>
	public class GameTimeManager : MonoBehaviourSingleton<GameTimeManager>
	{
		[SerializeField]
		private float hoursPerSecond = 1f;

		public CaravanTime Time { get; private set; }

		private void Update()
		{
			this.Time += CaravanTime.FromHours(UnityEngine.Time.deltaTime * this.hoursPerSecond);
		}
	}
}
