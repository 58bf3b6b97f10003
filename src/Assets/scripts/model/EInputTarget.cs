/*
 * Declares the enum EInputTarget with no named members, so its default value is zero.
 */
namespace model
{
	public enum EInputTarget
	{
	}
}
