// Stand-in for UnityEngine.Assertions (Unity is not rebuilt here): the game imports the namespace and calls nothing in it.
namespace UnityEngine.Assertions
{
	/// <summary>
	/// Empty, unlike Unity's Assert.
	/// </summary>
	public static class Assert
	{
	}
}
