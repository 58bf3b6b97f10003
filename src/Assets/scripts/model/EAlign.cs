/*
 * Three horizontal alignments: LEFT is zero and the default, then CENTER and RIGHT.
 */
namespace model
{
	public enum EAlign
	{
		LEFT,
		CENTER,
		RIGHT,
	}
}
