/*
 * Four named label-side choices, with values 0 to 3 in declaration order.
 */
namespace scene
{
	public enum EObjectLabelSides
	{
		ONE,
		ALL,
		FRONT_BACK,
		FRONT_BACK_REVERSE,
	}
}
