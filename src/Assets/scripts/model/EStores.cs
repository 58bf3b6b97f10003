/*
 * Target stores; Test is zero, and store links or exit need GooglePlay.
 */
namespace model
{
	public enum EStores
	{
		Test,
		AppleAppStore,
		MacAppStore,
		GooglePlay,
		GalaxyApps,
		AmazonApps,
		Aptoide,
		LGWorld,
		CloudMoolah,
		WindowsStore,
		TizenStore,
		Kongregate,
	}
}
