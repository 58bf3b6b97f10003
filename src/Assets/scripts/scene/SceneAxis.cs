/*
 * The three spatial axes X, Y and Z, valued 0 to 2.
 */
namespace scene
{
	public enum SceneAxis
	{
		X,
		Y,
		Z,
	}
}
