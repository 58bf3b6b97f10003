/*
 * Shows the intro for animationSteps fixed ticks, then starts the ScreenFader's fade and, once its
 * own counter reaches CameraFade.MAX_STEP, loads the main menu. Awake disallows banner ads for
 * this scene; Start logs the analytics start event.
 */
using UnityEngine;
using model;

namespace scene {
	public class SceneIntroMenuManager : MonoBehaviour{
				
		//animations steps
		public int animationSteps;
		
		private int step=0;
		//ending
		private bool ending=false;
		private int endingStep=0;
		private int endingDelta = 0;

		private bool stop=false;
		
		//INIT
		void Awake() {
			//prepare banners
			AdsManager.sceneDontAllowsBanner();
		}

		// Use this for initialization
		private void Start () {
			GameManager gameManager = GameManager.getGameManager();
			
			AnalyticsEvents.OnStart(Runtime.STORE_NAME, Constants.VERSION_BUILD, DeviceInfo.getDeviceMemory(), DeviceInfo.getScreenWidth(), DeviceInfo.getScreenHeight());
		}

		private void FixedUpdate () {
			if(this.stop) { return;}
			
			this.step++;
			
			if (this.ending) {
				if (endingStep < CameraFade.MAX_STEP) {
					// Advances by the fader's own delta per tick; e.g. with delta 5 and max 100,
					// twenty ticks pass and one more tick switches menus.
					this.endingStep += this.endingDelta;
				}
				else{
					this.stop = true;

					//main menu
					GameFlow.asyncOperation ="MainMenu";
					PerformAction.performAction(GameAction.MENU_MAIN, 0, GameSound.NONE);
				}
			}else if (step>=animationSteps){
				this.ending=true;
				GameObject fader = GameObject.Find("ScreenFader");
				CameraFade cf = fader.GetComponent<CameraFade>();
				this.endingDelta = cf.animationDeltaFade;

				fader.GetComponent<CameraFade>().StartEnding();
			}
		}
	}
}
