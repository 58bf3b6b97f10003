/*
 * Connects the Vungle SDK as one full-screen provider: init subscribes to the finish event and
 * starts the SDK with a store-specific app and placement id. Readiness checks and playback use
 * that placement, and the finish handler turns the result into a reward or a skip.
 */
using UnityEngine;

namespace scene{
public class AdsVungle: AdsFullScreenBase{

	private static readonly int NETWORK_ID = 1;

	private string appId = string.Empty;
	private string placeId = string.Empty;

	public override void init(){
		Vungle.onAdFinishedEvent += onAdFinishedEvent;

		if(model.Constants.STORE==model.EStores.AmazonApps){
			appId = "YOUR_VUNGLE_AMAZON_APP_ID";
			placeId = "YOUR_VUNGLE_AMAZON_PLACEMENT_ID";
		}else{
			appId = "YOUR_VUNGLE_APP_ID";
			placeId = "YOUR_VUNGLE_PLACEMENT_ID";
		}
		Vungle.init(appId, new string[]{placeId});
	}

	public override void destroy(){
		// Removes the handler added in init so a destroyed instance gets no more callbacks.
		Vungle.onAdFinishedEvent -= onAdFinishedEvent;

	}

	public override bool isFullScreenAdReady(){
		return Vungle.isAdvertAvailable(placeId);
	}

	public override void showFullScreenAd(){
		Vungle.playAd(placeId);
	}

	public override int getNetworkId(){
		return NETWORK_ID;
	}

	private void onAdFinishedEvent(string placementId, AdFinishedEventArgs args)
	{
		// A completed view grants the hint reward; any other finish closes the prompt.
		if (args.IsCompletedView){
			AdsManager.onReward();
		}else{
			AdsManager.onSkipped();
		}
	}
}

}
