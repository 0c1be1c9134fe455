/*
 * The gender values an agent's settings asset holds, male or female.
 */
namespace Caravan.Agent
{
	public enum Gender
	{
		Male,
		Female
	}
}
