using UnityEngine;

namespace Caravan
{
	/// <summary>
	/// A range of game hours.
	/// </summary>
	public class HourRange : ScriptableObject
	{
		public float Min;
		public float Max;

		/// <summary>
		/// A random number of hours in the range. The flag is passed on by the callers and changes
		/// nothing here.
		/// </summary>
		public float RandomRange(bool flag)
		{
			return Random.Range(this.Min, this.Max);
		}
	}
}
