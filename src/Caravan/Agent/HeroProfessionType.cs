/*
 * The six professions a HeroRecord can carry alongside its agent settings.
 */
namespace Caravan.Agent
{
	public enum HeroProfessionType
	{
		CaravanMaster,
		Thief,
		Sage,
		Mercenary,
		Merchant,
		Scout
	}
}
