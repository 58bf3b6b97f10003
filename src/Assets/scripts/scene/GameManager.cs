using UnityEngine;
using model;

namespace scene
{
	public class GameManager : MonoBehaviour
	{
		private static GameManager gameManager = null;
		
		private AudioManager audioManager = new AudioManager();
		private InputManager inputManager = new InputManager();
		private IAPManager iapManager = new IAPManager();
		private CodeManager codeManager;
		private bool blocked = false;
		
		private int busySteps = 0;
		
		private GameAction waitAction;
		private int waitActionSteps = 0;
		
		private int framesCount = 0;
		private float framesTime = 0f;
		
		
		public GameManager()
		{
		}
		
		public static GameManager getGameManager()
		{
			return gameManager;
		}

		void Awake()
		{
			if ((gameManager != null) && (gameManager != this))
			{
				Destroy(this.gameObject);
				return;
			}
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			#if UNITY_ANDROID && (!UNITY_EDITOR)
			Application.targetFrameRate = 30;
			#endif
			gameManager = this;
			TextsManager.LoadTexts();
			inputManager.setGameManager(this);
			audioManager.Start();
			getGameManager().PlayNewMusic();
			DontDestroyOnLoad(this.gameObject);
			codeManager = new CodeManager();
			
			iapManager.NotifyPurchaseSuccess += new IAPManager.OnNotifyPurchaseSuccess(OnNotifyPurchaseSuccess);
			iapManager.NotifyPurchaseFail += new IAPManager.OnNotifyPurchaseFail(OnNotifyPurchaseFail);
			iapManager.Init();
			
			AdsManager.init();
		}
		
		void Start()
		{
			PerformAction.performAction (GameAction.START, 0, GameSound.NONE);
		}
		
		void OnGUI()
		{
			AdsManager.OnGUI();
		}
		
		void FixedUpdate()
		{
			GameFlow.Update(null, false);			
			AdsManager.FixedUpdate();
			
			if (busySteps > 0)
			{
				busySteps--;
			}
			if (waitActionSteps > 0)
			{
				waitActionSteps--;
				if ((waitActionSteps == 0) && (waitAction != GameAction.NONE))
				{
					PerformAction.performAction(waitAction, 0, GameSound.NONE);
					waitAction = GameAction.NONE;
				}
			}
			
			if (codeManager != null)
			{
				codeManager.checkStatus();
			}
		}
		
		void Update()
		{
			framesCount++;
			if (framesCount > 0)
			{
				framesTime += Time.unscaledDeltaTime;
			}
			
			inputManager.Update();
			audioManager.Update(this);
		}
		
		public void setWaitAction(GameAction action, int waitSteps)
		{
			waitAction = action;
			waitActionSteps = waitSteps;
		}
		
		void OnLevelWasLoaded(int level)
		{
		}
		
		void OnApplicationFocus(bool focus)
		{
		}
		
		void OnApplicationPause(bool pause)
		{
			GameFlow.OnAppPause(pause);
		}
		
		void OnApplicationQuit()
		{
			GameFlow.OnAppQuit();
		}

		void OnDestroy()
		{
			if (gameManager == this)
			{
				audioManager.Destroy();
				AdsManager.destroy();
			}
		}
		
		private void PlayNewMusic()
		{
			audioManager.PlayNewMusic (this);
		}
		
		public void PlayMusic()
		{
			audioManager.PlayMusic (this);
		}
		
		public void StopMusic()
		{
			audioManager.StopMusic (this);
		}
		
		public void PlaySound(GameSound sound)
		{
			this.PlaySound(sound, null);
		}
		
		public void PlaySound(GameSound sound, AudioSource s)
		{
			audioManager.PlaySound (this, sound, s);
		}
		
		public AudioData getAudioData(GameSound sound)
		{
			return audioManager.getAudioData(sound);
		}

		public void setCamera(Camera camera, string name)
		{
			if ("MainCamera".Equals(name))
			{
				inputManager.setMainCamera(camera);
			}
			else if ("ToolbarCamera".Equals(name) || "InventoryCamera".Equals(name))
			{
				inputManager.setToolbarCamera(camera);
			}
			else if ("Toolbar2Camera".Equals(name) || "Inventory2Camera".Equals(name))
			{
				inputManager.setToolbar2Camera(camera);
			}
			else if ("DynamicCamera".Equals(name))
			{
				inputManager.setDynamicCamera(camera);
			}
		}
		
		public void setBlocked(bool blocked)
		{
			this.blocked = blocked;
		}

		public bool isBlocked()
		{
			return blocked;
		}
		
		public InputManager getInputManager()
		{
			return inputManager;
		}
		
		public void setBusySteps(int busySteps)
		{
			if (busySteps > this.busySteps)
			{
				this.busySteps = busySteps;
			}
		}
		
		public bool isBusy()
		{
			return busySteps > 0;
		}
		
		public void addAudioSource(AudioSource audioSource)
		{
			audioManager.addAudioSource(audioSource);
		}
		
		public void addAudioSources(AudioSource[] audioSources)
		{
			audioManager.addAudioSources(audioSources);
		}
		
		public void fadeInAudioSources()
		{
			audioManager.fadeInAudioSources();
		}
		
		public void fadeInAudioSourcesEnded()
		{
			audioManager.fadeInAudioSourcesEnded();
		}

		public void fadeOutAudioSources(bool fadeMusic)
		{
			audioManager.fadeOutAudioSources(fadeMusic);
		}
		
		public void fadeOutAudioSourcesEnded(bool stopMusic)
		{
			audioManager.fadeOutAudioSourcesEnded(stopMusic);
		}
		
		public void stopAudioSources(bool stopMusic)
		{
			audioManager.stopAudioSources(stopMusic);
		}

		public void OnNotifyPurchaseSuccess(string productID, bool triggeredByUser)
		{
			if (IAPManager.PRODUCT_ID_SMALL.Equals(productID))
			{
				if (triggeredByUser)
				{
					ScenePrompt.prepareAndShowPromptGood("IAP_SUCCESS_SMALL_1", "IAP_SUCCESS_SMALL_2",
						GameAction.CLOSE_PROMPT_AND_UPDATE_GEMS, IAPManager.GEMS_SMALL, 0);
					GameObject prompt = GameObject.Find("ButtonOK");
					SceneUtils.prepareTransitions(prompt, true);
					IAPManager iab = GameManager.getGameManager().getIAPManager();
					AnalyticsEvents.OnIAPTransaction(1, iab.getSmallPackPriceValue(), iab.getSmallPackCurrency());
				}
				Configs.addTotalCoins(IAPManager.GEMS_SMALL);
				AdsManager.removeBanner();
			}
			else if (IAPManager.PRODUCT_ID_MEDIUM.Equals(productID))
			{
				if (triggeredByUser)
				{
					ScenePrompt.prepareAndShowPromptGood("IAP_SUCCESS_MEDIUM_1", "IAP_SUCCESS_MEDIUM_2",
						GameAction.CLOSE_PROMPT_AND_UPDATE_GEMS, IAPManager.GEMS_MEDIUM, 0);
					GameObject prompt = GameObject.Find("ButtonOK");
					SceneUtils.prepareTransitions(prompt, true);
					IAPManager iab = GameManager.getGameManager().getIAPManager();
					AnalyticsEvents.OnIAPTransaction(2, iab.getMediumPackPriceValue(), iab.getMediumPackCurrency());
				}
				Configs.addTotalCoins(IAPManager.GEMS_MEDIUM);
				AdsManager.removeBanner();
			}
			else if (IAPManager.PRODUCT_ID_BIG.Equals(productID))
			{
				if (triggeredByUser)
				{
					ScenePrompt.prepareAndShowPromptGood("IAP_SUCCESS_BIG_1", "IAP_SUCCESS_BIG_2",
						GameAction.CLOSE_PROMPT_AND_UPDATE_GEMS, IAPManager.GEMS_BIG, 0);
					GameObject prompt = GameObject.Find("ButtonOK");
					SceneUtils.prepareTransitions(prompt, true);
					IAPManager iab = GameManager.getGameManager().getIAPManager();
					AnalyticsEvents.OnIAPTransaction(3, iab.getBigPackPriceValue(), iab.getBigPackCurrency());
				}
				Configs.addTotalCoins(IAPManager.GEMS_BIG);
				AdsManager.removeBanner();
			}
		}

		public void OnNotifyPurchaseFail(string reason, bool triggeredByUser)
		{
			if (!triggeredByUser)
			{
				return;
			}
			int reasonId = 0;
			if ("PurchasingUnavailable".Equals(reason))
			{
				reasonId = 1;
			} else if ("ExistingPurchasePending".Equals(reason))
			{
				reasonId = 2;
			} else if ("ProductUnavailable".Equals(reason))
			{
				reasonId = 3;
			} else if ("SignatureInvalid".Equals(reason))
			{
				reasonId = 4;
			} else if ("UserCancelled".Equals(reason))
			{
				reasonId = 5;
			} else if ("PaymentDeclined".Equals(reason))
			{
				reasonId = 6;
			} else if ("Unknown".Equals(reason))
			{
				reasonId = 7;
			}
			AnalyticsEvents.OnIAPFailed(reasonId);
			if (reasonId > 0)
			{
				ScenePrompt.prepareAndShowPromptBad("IAPS_ERROR_1", "IAPS_ERROR_" + reason + "_2", GameAction.NONE, 0, 0);
			}
			else
			{
				ScenePrompt.prepareAndShowPromptBad("An error has occurred:", reason, GameAction.NONE, 0, 0, false);
			}
		}
		
		public IAPManager getIAPManager()
		{
			return iapManager;
		}
		
		public void resetFramesStats()
		{
			framesCount = -5;
			framesTime = 0;
		}
		
		public int getFramesPerSecond()
		{
			int fps = 0;
			if ((framesCount > 0) && (framesTime > 0))
			{
				fps = (int) (framesCount / framesTime);
				if (fps <= 5)
				{
					fps = 5;
				}
				else if (fps <= 10)
				{
					fps = 10;
				}
				else if (fps <= 15)
				{
					fps = 15;
				}
				else if (fps <= 20)
				{
					fps = 20;
				}
				else if (fps <= 25)
				{
					fps = 25;
				}
				else if (fps <= 30)
				{
					fps = 30;
				}
				else if (fps <= 35)
				{
					fps = 35;
				}
				else if (fps <= 40)
				{
					fps = 40;
				}
				else if (fps <= 45)
				{
					fps = 45;
				}
				else if (fps <= 50)
				{
					fps = 50;
				}
				else if (fps <= 55)
				{
					fps = 55;
				}
				else
				{
					fps = 60;
				}
			}
			return fps;
		}

		public CodeManager getCodeManager()
		{
			return codeManager;
		}
	}
}
