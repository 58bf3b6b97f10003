/*
 * Sends custom Unity Analytics events with a shared pattern: each method returns early when the
 * platform disables analytics, builds a dedupe code, and sends nothing if Configs already marks
 * that code as sent. Otherwise it sends an event whose name has ANALYTICS_VERSION appended, then
 * marks the code. Codes that include an id dedupe per id, while fixed codes report once in total.
 * Level success and purchases are instead forwarded to FacebookManager, and purchases skip dedupe.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;
using scene;

namespace scene{
public class AnalyticsEvents{

	//increase when Analytics event data changes
	private static readonly string ANALYTICS_VERSION = "4";

	public static void OnStart(string store, int version, int memory, int screenWidth, int screenHeight){
		if(!PlatformSpecifics.useAnalytics()){
			return;
		}

		string code = "Start";
		if(Configs.isAnalyticsEventSent(code)){
			return;
		}
		string eventName = "Start"+ANALYTICS_VERSION;

		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("Store", store);
		eventData.Add("Version", version);
		eventData.Add("Memory", memory);
		eventData.Add("ScreenWidth", screenWidth);
		eventData.Add("ScreenHeight", screenHeight);
		UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);

		// The flag is set only after the send, so an exception thrown while sending leaves the
		// event eligible again.
		Configs.setAnalyticsEventSent(code, true);
	}

	public static void OnException(GameAction gameAction, string message){
		if(!PlatformSpecifics.useAnalytics()){
			return;
		}

		// The code is fixed, so only the first exception is reported, whatever the action or
		// message.
		string code = "Exception";
		if(Configs.isAnalyticsEventSent(code)){
			return;
		}
		string eventName = "Exception"+ANALYTICS_VERSION;

		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("GameAction", gameAction.ToString());
		eventData.Add("Message", message);
		UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);

		Configs.setAnalyticsEventSent(code, true);
	}

	public static void OnDeviceStats(int frameRate, int memory, int screenWidth, int screenHeight){
		if(!PlatformSpecifics.useAnalytics()){
			return;
		}

		string code = "DeviceStats";
		if(Configs.isAnalyticsEventSent(code)){
			return;
		}
		string eventName = "DeviceStats"+ANALYTICS_VERSION;

		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("FrameRate", frameRate);
		eventData.Add("Memory", memory);
		eventData.Add("ScreenWidth", screenWidth);
		eventData.Add("ScreenHeight", screenHeight);
		UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);

		Configs.setAnalyticsEventSent(code, true);
	}

	/// <summary>
	/// The caller's code is both the dedupe key and the payload, and it shares the key space with
	/// the other methods' codes.
	/// </summary>
	public static void OnAnalyticsEvent(string code){
		if(!PlatformSpecifics.useAnalytics()){
			return;
		}

		if(Configs.isAnalyticsEventSent(code)){
			return;
		}

		string eventName = "AnalyticsEvent"+ANALYTICS_VERSION;

		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("Code", code);
		UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);

		Configs.setAnalyticsEventSent(code, true);
	}

	public static void OnLevelHint(model.Level level){
		if(!PlatformSpecifics.useAnalytics()){
			return;
		}

		// Per-level key: with level id 7 the code is "Hint7", so each level reports its first hint
		// once.
		string code = "Hint"+level.getLevelId();
		if(Configs.isAnalyticsEventSent(code)){
			return;
		}

		string eventName = "LevelHint"+ANALYTICS_VERSION;

		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("LevelId", level.getLevelId());
		UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);

		Configs.setAnalyticsEventSent(code, true);
	}

	public static void OnLevelLoad(int levelId){
		if(!PlatformSpecifics.useAnalytics()){
			return;
		}

		// Example: OnLevelLoad(7) sends "LevelLoad4" with LevelId 7 and marks "Level7"; a second
		// call with 7 returns early, while a call with 8 still sends.
		string code = "Level"+levelId;
		if(Configs.isAnalyticsEventSent(code)){
			return;
		}

		string eventName = "LevelLoad"+ANALYTICS_VERSION;

		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("LevelId", levelId);
		UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);

		Configs.setAnalyticsEventSent(code, true);
	}

	/// <summary>
	/// No custom event or dedupe here; each success goes to FacebookManager, and the last tutorial
	/// level also reports tutorial completion.
	/// </summary>
	public static void OnLevelSuccess(int levelId){
		if(!PlatformSpecifics.useAnalytics()){
			return;
		}
		FacebookManager.OnLevelSuccess(levelId);
		if(levelId==Levels.LAST_TUTORIAL_LEVEL){
			FacebookManager.OnTutorialComplete();
		}
	}

	public static void OnPubOpen(int gameId){
		if(!PlatformSpecifics.useAnalytics()){
			return;
		}

		string code = "PubOpen"+gameId;
		if(Configs.isAnalyticsEventSent(code)){
			return;
		}

		string eventName = "PubOpen"+ANALYTICS_VERSION;

		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("GameId", gameId);
		UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);

		Configs.setAnalyticsEventSent(code, true);
	}

	public static void OnVideoAdOpen(int networkId){
		if(!PlatformSpecifics.useAnalytics()){
			return;
		}

		// Keyed per network, so each provider's first opening is reported once.
		string code = "VideoAdOpen"+networkId;
		if(Configs.isAnalyticsEventSent(code)){
			return;
		}

		string eventName = "VideoAdOpen"+ANALYTICS_VERSION;

		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("NetworkId", networkId);
		UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);

		Configs.setAnalyticsEventSent(code, true);
	}

	public static void OnVideoAdIgnored(){
		if(!PlatformSpecifics.useAnalytics()){
			return;
		}

		string code = "VideoAdIgnored";
		if(Configs.isAnalyticsEventSent(code)){
			return;
		}

		string eventName = "VideoAdIgnored"+ANALYTICS_VERSION;

		Dictionary<string, object> eventData = new Dictionary<string, object>();
		// The event carries an empty data dictionary; the event name alone records it.
		UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);

		Configs.setAnalyticsEventSent(code, true);
	}

	public static void OnIAPOpen(int iapId){
		if(!PlatformSpecifics.useAnalytics()){
			return;
		}

		string code = "IAPOpen"+iapId;
		if(Configs.isAnalyticsEventSent(code)){
			return;
		}

		string eventName = "IAPOpen"+ANALYTICS_VERSION;

		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("IAPId", iapId);
		UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);

		Configs.setAnalyticsEventSent(code, true);
	}

	public static void OnIAPFailed(int reasonId){
		if(!PlatformSpecifics.useAnalytics()){
			return;
		}

		string code = "IAPFailed"+reasonId;
		if(Configs.isAnalyticsEventSent(code)){
			return;
		}

		string eventName = "IAPFailed"+ANALYTICS_VERSION;

		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("ReasonId", reasonId);
		UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);

		Configs.setAnalyticsEventSent(code, true);
	}

	/// <summary>
	/// Not deduped: every transaction goes to both Unity Analytics and FacebookManager.
	/// </summary>
	public static void OnIAPTransaction(int iapId, decimal price, string currency){
		if(!PlatformSpecifics.useAnalytics()){
			return;
		}

		UnityEngine.Analytics.Analytics.Transaction(iapId.ToString(), price, currency, null, null);
		FacebookManager.OnLogPurchase(iapId, price, currency);
	}

	public static void OnRateOpen(){
		if(!PlatformSpecifics.useAnalytics()){
			return;
		}

		// The code has no game id, so only one rate opening is reported, although the payload
		// carries THIS_GAME_ID.
		string code = "RateOpen";
		if(Configs.isAnalyticsEventSent(code)){
			return;
		}

		string eventName = "RateOpen"+ANALYTICS_VERSION;

		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("GameId", model.Constants.THIS_GAME_ID);
		UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);

		Configs.setAnalyticsEventSent(code, true);
	}

	public static void OnFacebookOpen(int levelId){
		if(!PlatformSpecifics.useAnalytics()){
			return;
		}

		string code = "FacebookOpen"+levelId;
		if(Configs.isAnalyticsEventSent(code)){
			return;
		}

		string eventName = "FacebookOpen"+ANALYTICS_VERSION;

		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("LevelId", levelId);
		UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);

		Configs.setAnalyticsEventSent(code, true);
	}


}

}
