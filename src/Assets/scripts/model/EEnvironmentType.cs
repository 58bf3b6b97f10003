/*
 * Five environments, in the same order as the five level packs.
 */
namespace model
{
	public enum EEnvironmentType
	{
		TUTORIAL,
		FIRE,
		ICE,
		LIGHTNING,
		WATER,
	}
}
