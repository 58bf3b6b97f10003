/*
 * Rewarded video ads through the Google Mobile Ads RewardBasedVideoAd instance, with results
 * reported to AdsManager. init hooks the SDK events and starts loading the first ad, and every
 * close starts loading the next one. ignoreClose links the reward and close events:
 * showFullScreenAd clears it and a reward sets it. The close handler reports a skip only while the
 * flag is still clear.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;
namespace scene
{
	public class AdsAdMobVideo : AdsFullScreenBase
	{
		/// <summary>
		/// Returned by getNetworkId in place of the base class's 0.
		/// </summary>
		private static readonly int NETWORK_ID = 1;
		private RewardBasedVideoAd rewardBasedVideo;
		/// <summary>
		/// True once a reward has arrived for the current showing, so the close that follows is not
		/// counted as a skip.
		/// </summary>
		private bool ignoreClose;
		private string adUnitId = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";
		public override void init()
		{
			// Instance is a shared object, so the handlers added here stay attached until destroy
			// removes them.
			this.rewardBasedVideo = RewardBasedVideoAd.Instance;
			this.rewardBasedVideo.OnAdLoaded += new EventHandler<EventArgs>(this.HandleOnAdLoaded);
			this.rewardBasedVideo.OnAdFailedToLoad += new EventHandler<AdFailedToLoadEventArgs>(this.HandleOnAdFailedToLoad);
			this.rewardBasedVideo.OnAdOpening += new EventHandler<EventArgs>(this.HandleOnAdOpening);
			this.rewardBasedVideo.OnAdStarted += new EventHandler<EventArgs>(this.HandleOnAdStarted);
			this.rewardBasedVideo.OnAdRewarded += new EventHandler<Reward>(this.HandleOnAdRewarded);
			this.rewardBasedVideo.OnAdClosed += new EventHandler<EventArgs>(this.HandleOnAdClosed);
			this.rewardBasedVideo.OnAdLeavingApplication += new EventHandler<EventArgs>(this.HandleOnAdLeavingApplication);
			this.reloadAd();
		}
		private void reloadAd()
		{
			AdRequest request = new AdRequest.Builder().AddTestDevice("SIMULATOR").AddTestDevice(AdsManager.ADMOB_TEST_DEVICE_ID).Build();
			this.rewardBasedVideo.LoadAd(request, this.adUnitId);
		}
		/// <summary>
		/// Removing with new delegate objects works, because delegates with the same target and
		/// method compare equal.
		/// </summary>
		public override void destroy()
		{
			if (this.rewardBasedVideo == null)
			{
				return;
			}
			this.rewardBasedVideo.OnAdLoaded -= new EventHandler<EventArgs>(this.HandleOnAdLoaded);
			this.rewardBasedVideo.OnAdFailedToLoad -= new EventHandler<AdFailedToLoadEventArgs>(this.HandleOnAdFailedToLoad);
			this.rewardBasedVideo.OnAdOpening -= new EventHandler<EventArgs>(this.HandleOnAdOpening);
			this.rewardBasedVideo.OnAdStarted -= new EventHandler<EventArgs>(this.HandleOnAdStarted);
			this.rewardBasedVideo.OnAdRewarded -= new EventHandler<Reward>(this.HandleOnAdRewarded);
			this.rewardBasedVideo.OnAdClosed -= new EventHandler<EventArgs>(this.HandleOnAdClosed);
			this.rewardBasedVideo.OnAdLeavingApplication -= new EventHandler<EventArgs>(this.HandleOnAdLeavingApplication);
		}
		/// <summary>
		/// False before init and while no ad is loaded.
		/// </summary>
		public override bool isFullScreenAdReady()
		{
			return this.rewardBasedVideo != null && this.rewardBasedVideo.IsLoaded();
		}
		public override void showFullScreenAd()
		{
			if (this.rewardBasedVideo == null)
			{
				return;
			}
			// Reset before each showing, so a reward from an earlier showing cannot suppress this
			// showing's skip report.
			this.ignoreClose = false;
			this.rewardBasedVideo.Show();
		}
		public override int getNetworkId()
		{
			return AdsAdMobVideo.NETWORK_ID;
		}
		public void HandleOnAdLoaded(object sender, EventArgs args)
		{
		}
		public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
		{
		}
		public void HandleOnAdOpening(object sender, EventArgs args)
		{
		}
		public void HandleOnAdStarted(object sender, EventArgs args)
		{
		}
		/// <summary>
		/// Reports a skip when no reward came before the close. It then starts loading the next ad
		/// whatever the outcome.
		/// </summary>
		public void HandleOnAdClosed(object sender, EventArgs args)
		{
			if (!this.ignoreClose)
			{
				AdsManager.onSkipped();
			}
			this.reloadAd();
		}
		/// <summary>
		/// The flag is set before AdsManager is notified, so the close that follows sees it.
		/// </summary>
		public void HandleOnAdRewarded(object sender, Reward args)
		{
			this.ignoreClose = true;
			AdsManager.onReward();
		}
		public void HandleOnAdLeavingApplication(object sender, EventArgs args)
		{
		}
	}
}
