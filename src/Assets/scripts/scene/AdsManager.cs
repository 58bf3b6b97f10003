/*
 * Central static switchboard for ads: it lazily builds banner sources (a network banner plus an
 * in-house fallback) and a shuffled list of full-screen video providers, then routes show, hide,
 * GUI and click calls to them. init is called from most public entry points, so callers need no
 * set-up order. Full-screen ads are throttled by a step counter advanced in FixedUpdate, with a
 * first window of 60 seconds and 120 seconds after an ad is shown or ignored. Video provider
 * callbacks come back through onReward, onSkipped and onFailed, which turn them into game actions.
 */
using System.Collections.Generic;
using UnityEngine;

namespace scene{

public static class AdsManager{

	public static readonly string ADMOB_TEST_DEVICE_ID = "YOUR_ADMOB_TEST_DEVICE_ID";

	private static int RECENT_LIMIT_SECONDS_FIRST = 60;
	private static int RECENT_LIMIT_SECONDS_FOLLOWING = 120;

	/// <summary>
	/// Cooldown length in fixed steps, derived from seconds times steps per second; resetRecent
	/// later replaces it with the 120-second figure for the rest of the run.
	/// </summary>
	private static int RECENT_LIMIT_STEPS = RECENT_LIMIT_SECONDS_FIRST*GameFlow.STEPS_PER_SECOND;
	/// <summary>
	/// Fixed steps counted since start or the last reset; FixedUpdate stops it at
	/// RECENT_LIMIT_STEPS.
	/// </summary>
	private static int STEPS = 0;

	public static bool SCENE_ALLOWS_BANNER = false;

	private static List<AdsFullScreenBase> fullScreenAds = new List<AdsFullScreenBase>();

	/// <summary>
	/// Counts level-end readiness checks in this run only; isFullScreenAdReady uses its parity to
	/// skip every second level end.
	/// </summary>
	private static int levelEndCount = 0;

	private static IBannerAds bannerAd = null;
	private static bool initedBanners = false;
	private static IBannerAds adsInHouse = null;
	private static bool initedVideos = false;


	public static void init(){
		// Each half sets its flag once done, even when the constants disable every network, so a
		// half is never retried after that.
		if(initedBanners && initedVideos){
			return;
		}

		// While the banner is removed the banner half is skipped and its flag stays false, so init
		// keeps coming back to this check.
		if(!initedBanners && !Configs.isBannerRemoved()){
			if(model.Constants.HAS_BANNER_ADS && AdsManager.bannerAd==null){
				AdsManager.bannerAd = new AdsAdMob();
				AdsManager.bannerAd.init();
			}

			if(model.Constants.HAS_BANNER_INHOUSE_ADS && AdsManager.adsInHouse==null){
				AdsManager.adsInHouse = new AdsInHouse();
				// An in-house source whose init reports false is dropped, so every later null
				// check treats it as absent.
				if(!AdsManager.adsInHouse.init()){
					AdsManager.adsInHouse=null;
				}
			}

			AdsManager.initedBanners = true;
		}

		// Videos wait until the stored level-end count reaches FIRST_VIDEO_ADS_LOAD_LEVEL; until
		// then each init call checks again.
		if(!initedVideos && Configs.getLevelsEndCount()>=Levels.FIRST_VIDEO_ADS_LOAD_LEVEL){
			if(model.Constants.HAS_FULL_SCREEN_ADS && AdsManager.fullScreenAds.Count==0){
				if(model.Constants.HAS_FULL_SCREEN_ADS_ADMOBVIDEO){
					AdsManager.fullScreenAds.Add(new AdsAdMobVideo());
					AdsManager.fullScreenAds[AdsManager.fullScreenAds.Count-1].init();
				}

				if(model.Constants.HAS_FULL_SCREEN_ADS_VUNGLE){
					AdsManager.fullScreenAds.Add(new AdsVungle());
					AdsManager.fullScreenAds[AdsManager.fullScreenAds.Count-1].init();
				}

				// Shuffling gives each provider a random turn at being asked first.
				if(AdsManager.fullScreenAds.Count>1){
					Utils.shuffleList<AdsFullScreenBase>(AdsManager.fullScreenAds);
				}
			}

			AdsManager.initedVideos = true;
		}
	}

	public static void destroy(){
		for(int i=0; i<AdsManager.fullScreenAds.Count; i++){
			AdsManager.fullScreenAds[i].destroy();
		}

		if(AdsManager.bannerAd!=null){
			AdsManager.bannerAd.destroy();
		}

		if(AdsManager.adsInHouse!=null){
			AdsManager.adsInHouse.destroy();
		}
	}

	public static void OnGUI(){
		if(AdsManager.bannerAd!=null){
			AdsManager.bannerAd.OnGUI();
		}

		if(AdsManager.adsInHouse!=null){
			AdsManager.adsInHouse.OnGUI();
		}
	}

	public static void showBanner(){
		if(Configs.isBannerRemoved()){
			return;
		}
		init();//when app opens for purchase screen
		// The network banner wins when it has an ad; the in-house banner is used only otherwise,
		// and the other one is hidden so at most one shows.
		if(AdsManager.bannerAd!=null && AdsManager.bannerAd.isAdAvailable()){
			AdsManager.bannerAd.show();
			if(AdsManager.adsInHouse!=null){
				AdsManager.adsInHouse.hide();
			}
		}else{
			if(AdsManager.adsInHouse!=null && AdsManager.adsInHouse.isAdAvailable()){
				AdsManager.adsInHouse.show();
				if(AdsManager.bannerAd!=null){
					AdsManager.bannerAd.hide();
				}
			}
		}
	}

	public static void hideBanner(){
		init();//when app opens for purchase screen
		if(AdsManager.bannerAd!=null){
			AdsManager.bannerAd.hide();
		}

		if(AdsManager.adsInHouse!=null){
			AdsManager.adsInHouse.hide();
		}
	}

	public static void showBannerIfSceneAllows(){
		if(!SCENE_ALLOWS_BANNER){
			return;
		}
		AdsManager.showBanner();
	}

	public static void hideBannerIfSceneDoesntAllow(){
		if(SCENE_ALLOWS_BANNER){
			return;
		}
		AdsManager.hideBanner();
	}

	public static void OnClicked(float x, float y){
		if(AdsManager.bannerAd!=null){
			AdsManager.bannerAd.OnClicked((int)x, (int)y);
		}

		if(AdsManager.adsInHouse!=null){
			AdsManager.adsInHouse.OnClicked((int)x, (int)y);
		}
	}

	public static bool isFullScreenAdReady(bool isLevelEnd){
		init();//when app opens for purchase screen

		// The counter rises before any other check, so with no other blocking, level ends 1, 3 and
		// 5 may show an ad while 2 and 4 return false.
		if(isLevelEnd){
			levelEndCount++;
			if(levelEndCount%2==0){
				return false;
			}
		}

		if(AdsManager.lastShownRecent()){
			return false;
		}

		for(int i=0; i<AdsManager.fullScreenAds.Count; i++){
			AdsFullScreenBase ad = AdsManager.fullScreenAds[i];
			if(ad.isFullScreenAdReady()){
				// Swap example: with [A, B, C] and only B ready, the list becomes [B, A, C].
				if(i>0){//put first in list so less expensive to request ready next time
					AdsManager.fullScreenAds[i] = AdsManager.fullScreenAds[0];
					AdsManager.fullScreenAds[0] = ad;
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the shown provider's network id, or 0 when no provider is ready.
	/// </summary>
	public static int showFullScreenAd(){
		init();//when app opens for purchase screen

		for(int i=0; i<AdsManager.fullScreenAds.Count; i++){
			AdsFullScreenBase ad = AdsManager.fullScreenAds[i];
			if(ad.isFullScreenAdReady()){
				// Swap example: with [A, B, C] and A ready, the list becomes [C, B, A].
				if(i<AdsManager.fullScreenAds.Count-1){//so load doesnt happen directly after next to reduce memory load
					AdsManager.fullScreenAds[i] = AdsManager.fullScreenAds[AdsManager.fullScreenAds.Count-1];
					AdsManager.fullScreenAds[AdsManager.fullScreenAds.Count-1] = ad;
				}

				// The cooldown restarts with the longer limit before the ad plays.
				hasShown();
				ad.showFullScreenAd();
				return ad.getNetworkId();
			}
		}
		return 0;
	}

	public static void FixedUpdate(){
		// Capping keeps the counter from growing without bound; once it reaches the limit,
		// lastShownRecent stays false until the next reset.
		if(STEPS<RECENT_LIMIT_STEPS){
			STEPS++;
		}
	}

	public static void onReward(){
		AdsManager.Log("AdsManager:onReward");
		PerformAction.performAction(GameAction.LEVEL_END_SHOW_HINTS_REWARD, 0, model.GameSound.NONE);
	}

	public static void onSkipped(){
		PerformAction.performAction(GameAction.CLOSE_PROMPT, 0, model.GameSound.NONE);
	}


	public static void onFailed(){
		PerformAction.performAction(GameAction.CLOSE_PROMPT, 0, model.GameSound.NONE);
	}

	public static void Log(string text){
	}

	public static bool lastShownRecent(){
		return (STEPS<RECENT_LIMIT_STEPS);
	}

	public static void hasShown(){
		resetRecent();
	}

	public static void wasIgnored(){
		resetRecent();
	}

	public static void resetRecent(){
		RECENT_LIMIT_STEPS = AdsManager.RECENT_LIMIT_SECONDS_FOLLOWING*GameFlow.STEPS_PER_SECOND;
		STEPS=0;
	}

	public static void sceneAllowsBanner(){
		SCENE_ALLOWS_BANNER = true;
		AdsManager.showBanner();
	}

	public static void sceneDontAllowsBanner(){
		SCENE_ALLOWS_BANNER = false;
		AdsManager.hideBanner();
	}

	/// <summary>
	/// The removal is stored through Configs, and the "RemoveBannerTitle" object, if found, is
	/// moved to the hidden layer.
	/// </summary>
	public static void removeBanner(){
		AdsManager.hideBanner();
		Configs.setBannerRemoved(true);
		GameObject removeBannerButton = GameObject.Find("RemoveBannerTitle");
		if(removeBannerButton!=null){
			SceneUtils.setLayer(removeBannerButton, GameFlow.HIDDEN_LAYER);
		}
	}

	public static bool hasBanner(){
		// init runs first so the answer reflects the sources that were actually created.
		init();
		return ((AdsManager.bannerAd!=null || AdsManager.adsInHouse!=null) && !Configs.isBannerRemoved());
	}

}

}
