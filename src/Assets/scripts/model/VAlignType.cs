/*
 * Declares no named members, so its default value 0 has no name.
 */
namespace model
{
	public enum VAlignType
	{
	}
}
