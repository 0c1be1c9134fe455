/*
 * Holds a float count of game hours, made by FromHours or by an explicit cast from float. Sums,
 * differences and comparisons all work on the hours. TotalDays divides by 24 and TotalMinutes
 * multiplies by 60, so 50 hours is about 2.08 days or 3000 minutes.
 */
namespace Caravan.GameTime
{
	/// <summary>
	/// A point in game time or a duration, in game hours.
	/// </summary>
	public struct CaravanTime
	{
		/// <summary>
		/// The default struct value is zero hours.
		/// </summary>
		private readonly float hours;

		private CaravanTime(float hours)
		{
			this.hours = hours;
		}

		public float TotalDays
		{
			get { return this.hours / 24f; }
		}

		public float TotalHours
		{
			get { return this.hours; }
		}

		public float TotalMinutes
		{
			get { return this.hours * 60f; }
		}

		public static CaravanTime FromHours(float hours)
		{
			return new CaravanTime(hours);
		}

		public static explicit operator CaravanTime(float hours)
		{
			return new CaravanTime(hours);
		}

		public static CaravanTime operator +(CaravanTime a, CaravanTime b) { return new CaravanTime(a.hours + b.hours); }
		public static CaravanTime operator -(CaravanTime a, CaravanTime b) { return new CaravanTime(a.hours - b.hours); }
		public static bool operator >(CaravanTime a, CaravanTime b) { return a.hours > b.hours; }
		public static bool operator <(CaravanTime a, CaravanTime b) { return a.hours < b.hours; }
		public static bool operator >=(CaravanTime a, CaravanTime b) { return a.hours >= b.hours; }
		public static bool operator <=(CaravanTime a, CaravanTime b) { return a.hours <= b.hours; }
	}
}
