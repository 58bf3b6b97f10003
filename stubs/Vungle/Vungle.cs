// Stand-in for the Vungle video ads SDK (class Vungle, global namespace): no ad ever loads or plays.
using System;

public class AdFinishedEventArgs : EventArgs
{
	public bool IsCompletedView;
}

public static class Vungle
{
	public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent;

	public static void init(string appId, string[] placements)
	{
	}

	public static bool isAdvertAvailable(string placementId)
	{
		return false;
	}

	public static void playAd(string placementId)
	{
	}
}
