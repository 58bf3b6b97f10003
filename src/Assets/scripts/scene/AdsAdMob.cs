/*
 * Shows a bottom banner through the Google Mobile Ads BannerView. init builds the view, hooks its
 * events, hides it and forces a first load. show and hide each attempt a throttled reload before
 * changing visibility. The load callbacks keep adAvailable current, and both isAdAvailable and the
 * reload throttle read it.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;
namespace scene
{
	public class AdsAdMob : IBannerAds
	{
		private BannerView bannerView;
		private bool adAvailable;
		private DateTime lastReload;
		private string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
		private int secondsToReload = 30;
		public bool init()
		{
			// Only a null unit ID makes init report failure; any string is accepted.
			if (this.adUnitId == null)
			{
				return false;
			}
			this.bannerView = new BannerView(this.adUnitId, AdSize.Banner, AdPosition.Bottom);
			this.bannerView.OnAdLoaded += new EventHandler<EventArgs>(this.HandleOnAdLoaded);
			this.bannerView.OnAdFailedToLoad += new EventHandler<AdFailedToLoadEventArgs>(this.HandleOnAdFailedToLoad);
			this.bannerView.OnAdOpening += new EventHandler<EventArgs>(this.HandleOnAdOpening);
			this.bannerView.OnAdClosed += new EventHandler<EventArgs>(this.HandleOnAdClosed);
			this.bannerView.OnAdLeavingApplication += new EventHandler<EventArgs>(this.HandleOnAdLeavingApplication);
			// The banner stays hidden until show is called, even after the first ad loads.
			this.bannerView.Hide();
			this.reloadAd(true);
			return true;
		}
		/// <summary>
		/// With load true, a request is always made. Otherwise no request is made while an ad is
		/// available, or within secondsToReload of the last request. For example, after a failed
		/// load at time t, the first show or hide after t plus 30 seconds retries.
		/// </summary>
		private void reloadAd(bool load)
		{
			if (!load)
			{
				if (this.adAvailable)
				{
					return;
				}
				if (this.lastReload.AddSeconds(this.secondsToReload).CompareTo(DateTime.Now) > 0)
				{
					return;
				}
			}
			// The timestamp is taken before the request, so the throttle counts from the attempt
			// and not from the result.
			this.lastReload = DateTime.Now;
			AdsManager.Log("AdsAdMob: bannerView #1");
			AdRequest request = new AdRequest.Builder().AddTestDevice("SIMULATOR").AddTestDevice(AdsManager.ADMOB_TEST_DEVICE_ID).Build();
			this.bannerView.LoadAd(request);
			AdsManager.Log("AdsAdMob: bannerView #2");
		}
		/// <summary>
		/// Set by the SDK callback. HandleOnAdFailedToLoad clears it, so a later show or hide may
		/// retry.
		/// </summary>
		public void HandleOnAdLoaded(object sender, EventArgs args)
		{
			this.adAvailable = true;
			AdsManager.Log("AdsAdMob: HandleOnAdLoaded:" + args);
		}
		public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
		{
			this.adAvailable = false;
			AdsManager.Log("AdsAdMob: HandleOnAdFailedToLoad: " + args.Message);
		}
		public void HandleOnAdOpening(object sender, EventArgs args)
		{
			AdsManager.Log("AdsAdMob: HandleOnAdOpening:" + args);
		}
		public void HandleOnAdClosed(object sender, EventArgs args)
		{
			AdsManager.Log("AdsAdMob: HandleOnAdClosed:" + args);
		}
		public void HandleOnAdLeavingApplication(object sender, EventArgs args)
		{
			AdsManager.Log("AdsAdMob: HandleOnAdLeavingApplication:" + args);
		}
		public bool isAdAvailable()
		{
			return this.adAvailable;
		}
		/// <summary>
		/// Does nothing here; the banner is drawn by the SDK view rather than through OnGUI.
		/// </summary>
		public void OnGUI()
		{
		}
		public void show()
		{
			if (this.bannerView != null)
			{
				this.reloadAd(false);
				this.bannerView.Show();
				AdsManager.Log("AdsAdMob: show");
			}
		}
		public void OnClicked(int x, int y)
		{
		}
		public void hide()
		{
			if (this.bannerView != null)
			{
				this.reloadAd(false);
				this.bannerView.Hide();
				AdsManager.Log("AdsAdMob: Hide");
			}
		}
		public void destroy()
		{
		}
	}
}
