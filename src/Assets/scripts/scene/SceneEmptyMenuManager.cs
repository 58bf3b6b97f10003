/*
 * Logs the analytics start event, then counts fixed ticks and, after animationSteps of them,
 * switches to the main menu once.
 */
using UnityEngine;
using model;

namespace scene {
	public class SceneEmptyMenuManager : MonoBehaviour{
		
		//animations steps
		public int animationSteps;
		
		private int step=0;
		private bool stop=false;
		
		//INIT
		private void Awake() {
		}

		// Use this for initialization
		private void Start () {
			AnalyticsEvents.OnStart(Runtime.STORE_NAME, Constants.VERSION_BUILD, DeviceInfo.getDeviceMemory(), DeviceInfo.getScreenWidth(), DeviceInfo.getScreenHeight());
		}

		private void FixedUpdate () {
			if(this.stop) { return;}

			this.step++;

			if(this.step >= this.animationSteps) {
				// Stop guards against repeat switches; with animationSteps 0 or less the first
				// tick already triggers.
				this.stop = true;
				GameFlow.asyncOperation = "MainMenu";
				PerformAction.performAction(GameAction.MENU_MAIN, 0, GameSound.NONE);
			}
		}		
	}
}
