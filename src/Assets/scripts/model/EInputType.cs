/*
 * Two input states: NONE, the zero default, and RELEASED.
 */
namespace model
{
	public enum EInputType
	{
		NONE,
		RELEASED,
	}
}
