/*
 * Declares an empty scene class with no members or behavior.
 */
using UnityEngine;
namespace scene
{
	public class AdsAdColony
	{
	}
}
