/*
 * Button sets a prompt can show; NONE is the zero default.
 */
namespace scene
{
	public enum EPromptButtons
	{
		NONE,
		OK,
		NOK,
		OK_NOK,
		INFO,
	}
}
