/*
 * Five tip kinds, with default values 0 to 4 in declaration order.
 */
namespace model
{
	public enum ETipType
	{
		LEVEL,
		MENU,
		INFO,
		AVAILABLE,
		UNAVAILABLE,
	}
}
