/*
 * Base for full-screen ad networks. The defaults do nothing, report no ad ready, and return
 * network ID 0.
 */
namespace scene
{
	public class AdsFullScreenBase
	{
		public virtual void init()
		{
		}
		public virtual void destroy()
		{
		}
		public virtual bool isFullScreenAdReady()
		{
			return false;
		}
		public virtual void showFullScreenAd()
		{
		}
		public virtual int getNetworkId()
		{
			return 0;
		}
	}
}
