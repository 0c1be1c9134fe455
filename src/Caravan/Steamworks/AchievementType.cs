/*
 * Achievement kinds, valued from zero upward in declaration order.
 */
namespace Caravan.Steamworks
{
	public enum AchievementType
	{
		HorseLord,
		CamelBreeder,
		NoahsCaravan,
		Diversity,
		Specialist,
		ThreeWiseMen,
		SpiceGirls,
		FilledToTheBrim
	}
}
