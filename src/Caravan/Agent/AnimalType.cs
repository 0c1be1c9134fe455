/*
 * The animal kinds an AnimalBehaviour can name: horse, dromedary or donkey.
 */
namespace Caravan.Agent
{
	public enum AnimalType
	{
		Horse,
		Dromedary,
		Donkey
	}
}
