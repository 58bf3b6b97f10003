/*
 * A subclass with no overrides: it is never ready, reports network ID 0, and every call does
 * nothing.
 */
using UnityEngine;
namespace scene
{
	public class AdsChartboost : AdsFullScreenBase
	{
	}
}
