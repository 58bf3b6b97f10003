/*
 * Fades game audio in over 48 fixed ticks from scene start, then, after StartFadeOut, fades it out
 * by counting the same step counter back to zero. Start first hands the GameManager object's
 * AudioSources to the game manager.
 */
using UnityEngine;
using model;

namespace scene {
	public class SceneAudioFader : MonoBehaviour {
		
		//controls
		private int steps;
		private GameManager gameManager;
		private bool fadingOut = false;
		private bool fadeMusic;

		#region CONSTANTS

		private readonly int MAX_STEPS = 48;

		#endregion

		//INIT
		void Awake() {}
		
		// Use this for initialization
		private void Start () {
			gameManager = GameManager.getGameManager();

			//init audio
			GameObject go = GameObject.Find("GameManager");
			if (go!=null) {
				AudioSource[] sources = go.GetComponents<AudioSource>();
				gameManager.addAudioSources(sources);
			}
			
		}
		
		// Update is called once per frame
		private void Update () {}

		private void FixedUpdate () {
			if(this.fadingOut) {
				// Fade-out lasts as many ticks as fade-in reached: from 20 it runs 20 ticks; from
				// 0 no end callback fires.
				if(this.steps > 0) {
					gameManager.fadeOutAudioSources(this.fadeMusic);
					this.steps--;
					if(this.steps == 0) {
						gameManager.fadeOutAudioSourcesEnded(this.fadeMusic);
					}
				}

			} else {
				if(this.steps < MAX_STEPS) {
					this.steps++;
					gameManager.fadeInAudioSources();
					if(this.steps == MAX_STEPS) {
						gameManager.fadeInAudioSourcesEnded();
					}
				}
			}

		}

		public void StartFadeOut(bool fadeMusic) {
			this.fadingOut = true;
			this.fadeMusic = fadeMusic;

		}
	}
}
