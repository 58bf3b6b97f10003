/*
 * Wraps the Facebook SDK for app-event logging and a like request. init starts SDK initialisation
 * once, and InitCallback sets the shared inited flag, so the logging methods drop events until
 * that callback has succeeded. like posts to the app's likes edge when logged in. Otherwise it
 * logs in with publish permission, and AuthCallback then retries like or closes the prompt.
 * Results reach the game as actions through PerformAction.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;
using model;

namespace scene
{
	public class FacebookManager
	{
		private static FacebookManager fm = null;
		private static bool inited = false;
		
		private static List<string> perms = new List<string>(){"publish_actions"};
		
		public FacebookManager()
		{
		}
		
		public static void init()
		{
			// With the build flag off, inited stays false and every logging call returns early.
			if (!Constants.HAS_FACEBOOK_SDK_ANALYTICS)
			{
				return;
			}
			
			if (inited)
			{
				return;
			}
			if (fm == null)
			{
				fm = new FacebookManager();
			}
			if (!FB.IsInitialized)
			{
				FB.Init(fm.InitCallback, fm.OnHideUnity);
			}
		}
		
		public static bool isInited()
		{
			return inited;
		}

		private void InitCallback()
		{
			if (FB.IsInitialized)
			{
				FB.ActivateApp();
				inited = true;
			}
		}
		
		/// <summary>
		/// Freezes game time while the SDK covers the game and restores normal speed when it
		/// returns.
		/// </summary>
		private void OnHideUnity(bool isGameShown)
		{
			if (!isGameShown)
			{
				Time.timeScale = 0;
			}
			else
			{
				Time.timeScale = 1;
			}
		}
		
		public static void OnLevelSuccess(int levelId)
		{
			if (!inited)
			{
				return;
			}
			var parameters = new Dictionary<string, object>();
  			parameters["fb_level"] = levelId;
			FB.LogAppEvent("fb_mobile_level_achieved", null, parameters);
		}
		
		public static void OnTutorialComplete()
		{
			if (!inited)
			{
				return;
			}
			var parameters = new Dictionary<string, object>();
  			parameters["fb_content_id"] = "Tutorial";
  			parameters["fb_success"] = 1;
			FB.LogAppEvent("fb_mobile_tutorial_completion", null, parameters);
		}
		
		public static void OnLogPurchase(int iapId, decimal price, string currency)
		{
			if (!inited)
			{
				return;
			}
			var parameters = new Dictionary<string, object>();
  			parameters["IAPId"] = iapId;
  			// The decimal price is narrowed to float for LogPurchase.
  			FB.LogPurchase((float)price, currency, parameters);
		}
		
		private static void login()
		{
			FB.LogInWithPublishPermissions(perms, fm.AuthCallback);
		}

		private void AuthCallback(ILoginResult result)
		{
			if (FB.IsLoggedIn)
			{
				like();
			}
			else
			{
				PerformAction.performAction(GameAction.CLOSE_PROMPT, 0, GameSound.NONE);
			}
		}
		
		public static void like()
		{
			if (FB.IsLoggedIn)
			{
				FB.API("/"+FB.AppId+"/likes", HttpMethod.POST, fm.LikeCallback);
			}
			else
			{
				login();
			}
		}
		
		private void LikeCallback(IGraphResult result)
		{
			// An error text or a cancelled request both count as failure.
			if ( (result.Error != null && result.Error.Length > 0) || result.Cancelled) {
				AdsManager.Log ("FBERROR:" + result.Error);
				PerformAction.performAction(GameAction.FACEBOOK_ERROR_AND_CLOSE_PROMPT, 0, GameSound.NONE);
			} else {
				PerformAction.performAction(GameAction.FACEBOOK_LIKED, 0, GameSound.NONE);
			}
		}
		
		public static void share()
		{
		}
	}
}
