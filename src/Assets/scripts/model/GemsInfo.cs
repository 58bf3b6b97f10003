/*
 * Stores four gem amounts and returns the one matching this build's IAP and full-screen ad
 * switches in Constants. GooglePlay enables both and so gets gemsWithIAPsAndAds, while MacAppStore
 * has purchases but no full-screen ads and gets gemsWithIAPsNoAds.
 */
namespace model
{
	public class GemsInfo
	{
		private int gemsWithIAPsAndAds;
	    private int gemsWithIAPsNoAds;
        private int gemsWithAdsNoIAPs;
	    private int gemsNoIAPsNoAds;

        public GemsInfo(int gemsWithIAPsAndAds, int gemsWithIAPsNoAds, int gemsWithAdsNoIAPs, int gemsNoIAPsNoAds)
		{
			this.gemsWithIAPsAndAds = gemsWithIAPsAndAds;
            this.gemsWithIAPsNoAds = gemsWithIAPsNoAds;
            this.gemsWithAdsNoIAPs = gemsWithAdsNoIAPs;
            this.gemsNoIAPsNoAds = gemsNoIAPsNoAds;
        }
		
		public int getGems()
		{
			if (Constants.HAS_IAPS)
			{
				if (Constants.HAS_FULL_SCREEN_ADS)
				{
					return this.gemsWithIAPsAndAds;
				}
				else
				{
					return this.gemsWithIAPsNoAds;
				}
			}
			else
			{
				if (Constants.HAS_FULL_SCREEN_ADS)
				{
					return this.gemsWithAdsNoIAPs;
				}
				else
				{
					return this.gemsNoIAPsNoAds;
				}
			}
		}
	}
}
