/*
 * Holds the game identity, version numbers and feature switches, and sets the switches for the
 * build's store target in its static constructor. Field initializers run first and give every flag
 * its default, then the matching store branch overrides some of them. HAS_FULL_SCREEN_ADS is
 * derived last from the two full-screen ad flags, so code that reads it sees the store's result.
 */
namespace model
{
    public class Constants
    {
		public static readonly int GAME_ID_Bombastic = 1;
		public static readonly int GAME_ID_TicTacToe3D = 2;
		public static readonly int GAME_ID_BombasticMemory = 3;
		public static readonly int GAME_ID_CrazyMazeLite = 4;
		public static readonly int GAME_ID_CrazyMazeFull = 5;
		
		/// <summary>
		/// Picks which of the listed game ids this build reports as its own, here 1.
		/// </summary>
		public static readonly int THIS_GAME_ID = Constants.GAME_ID_Bombastic;
		
		public static readonly int VERSION_MAJOR = 1;
		public static readonly int VERSION_MINOR = 1;
		public static readonly int VERSION_BUILD = 18;
		
		// ENGINE
		public static readonly bool DEBUG = Runtime.DEBUG;
		/// <summary>
		/// Read once when this class initializes; every store-specific value below follows from it.
		/// </summary>
		public static readonly EStores STORE = Runtime.STORE;

		// FEATURES
		public static readonly bool HAS_IAPS = false;
		public static readonly bool HAS_FULL_SCREEN_ADS_VUNGLE = false;
		public static readonly bool HAS_FULL_SCREEN_ADS_ADMOBVIDEO = false;
		public static readonly bool HAS_FACEBOOK_LIKE_SHARE_BROWSER = false;
		public static readonly bool HAS_FACEBOOK_LIKE_SHARE_SDK = false;
	    public static readonly bool HAS_FACEBOOK_SDK_ANALYTICS = false;
		/// <summary>
		/// Stays true for every store except TizenStore.
		/// </summary>
		public static readonly bool BLOCKED_CONTENT = true;
		
		public static readonly bool HAS_BANNER_ADS = false;
		public static readonly bool HAS_BANNER_INHOUSE_ADS = false;
	    public static readonly bool HAS_FULL_SCREEN_ADS = false;

        /// <summary>
        /// Readonly fields can still be assigned because this is the static constructor. Only the
        /// Test store forces DEBUG on, and no branch sets HAS_FACEBOOK_LIKE_SHARE_SDK.
        /// </summary>
        static Constants()
        {
			if (STORE == EStores.Test)
			{
				DEBUG = true;
				HAS_IAPS = true;
				HAS_FULL_SCREEN_ADS_VUNGLE = true;
				HAS_FULL_SCREEN_ADS_ADMOBVIDEO = true;
				HAS_BANNER_ADS = true;
				HAS_BANNER_INHOUSE_ADS = true;
				HAS_FACEBOOK_LIKE_SHARE_BROWSER = true;
				HAS_FACEBOOK_SDK_ANALYTICS = true;
			}
			else if(STORE == EStores.AppleAppStore)
			{
				HAS_IAPS = true;
				HAS_FULL_SCREEN_ADS_VUNGLE = true;
				HAS_FULL_SCREEN_ADS_ADMOBVIDEO = true;
				HAS_BANNER_ADS = true;
				HAS_BANNER_INHOUSE_ADS = true;
				HAS_FACEBOOK_LIKE_SHARE_BROWSER = true;
								HAS_FACEBOOK_SDK_ANALYTICS = true;
			}
			else if(STORE == EStores.MacAppStore)
			{
				HAS_IAPS = true;
				HAS_BANNER_INHOUSE_ADS = true;
				HAS_FACEBOOK_LIKE_SHARE_BROWSER = true;
			}
			else if(STORE == EStores.GooglePlay)
			{
				HAS_IAPS = true;
				HAS_FULL_SCREEN_ADS_VUNGLE = true;
				HAS_FULL_SCREEN_ADS_ADMOBVIDEO = true;
				HAS_BANNER_ADS = true;
				HAS_BANNER_INHOUSE_ADS = true;
				HAS_FACEBOOK_LIKE_SHARE_BROWSER = true;
								HAS_FACEBOOK_SDK_ANALYTICS = true;
			}
			else if(STORE == EStores.GalaxyApps)
			{
				HAS_IAPS = true;
				HAS_BANNER_INHOUSE_ADS = true;
				HAS_FACEBOOK_LIKE_SHARE_BROWSER = true;
								HAS_FACEBOOK_SDK_ANALYTICS = true;
			}
			else if(STORE == EStores.AmazonApps)
			{
				HAS_IAPS = true;
				HAS_FULL_SCREEN_ADS_VUNGLE = true;
				HAS_BANNER_INHOUSE_ADS = true;
				HAS_FACEBOOK_LIKE_SHARE_BROWSER = true;
								HAS_FACEBOOK_SDK_ANALYTICS = true;
			}
			else if(STORE == EStores.Aptoide)
			{
				HAS_IAPS = true;
				HAS_FULL_SCREEN_ADS_VUNGLE = true;
				HAS_FULL_SCREEN_ADS_ADMOBVIDEO = true;
				HAS_BANNER_ADS = true;
				HAS_BANNER_INHOUSE_ADS = true;
				HAS_FACEBOOK_LIKE_SHARE_BROWSER = true;
								HAS_FACEBOOK_SDK_ANALYTICS = true;
			}
			else if(STORE == EStores.LGWorld)
			{
                // Matches the default; this store gets ads without in-app purchases.
                HAS_IAPS = false;
				HAS_FULL_SCREEN_ADS_VUNGLE = true;
				HAS_FULL_SCREEN_ADS_ADMOBVIDEO = true;
				HAS_BANNER_ADS = true;
				HAS_BANNER_INHOUSE_ADS = true;
				HAS_FACEBOOK_LIKE_SHARE_BROWSER = true;
								HAS_FACEBOOK_SDK_ANALYTICS = true;
			}
			else if(STORE == EStores.CloudMoolah)
			{
			}
			else if(STORE == EStores.WindowsStore)
			{
				HAS_IAPS = true;
				HAS_FULL_SCREEN_ADS_VUNGLE = true;
				HAS_BANNER_INHOUSE_ADS = true;
				HAS_FACEBOOK_LIKE_SHARE_BROWSER = true;
			}
			else if(STORE == EStores.TizenStore)
			{
				HAS_IAPS = true;
				HAS_FACEBOOK_LIKE_SHARE_BROWSER = true;
                BLOCKED_CONTENT = false;
			}
			else if(STORE == EStores.Kongregate)
			{
			}

		    // Must stay after the branches. GooglePlay sets both ad flags and gives true,
		    // AmazonApps sets only Vungle and still gives true, and MacAppStore sets neither and
		    // gives false.
		    HAS_FULL_SCREEN_ADS = HAS_FULL_SCREEN_ADS_VUNGLE || HAS_FULL_SCREEN_ADS_ADMOBVIDEO;
		}
    }
}
