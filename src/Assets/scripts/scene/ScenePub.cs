/*
 * Toggles the ad panel: the object named "Pub" moves 100 units down to show or up to hide, and it
 * and every object tagged "Pub" go to the main or hidden layer. Showing also loads a per-game
 * image, restarts animations and hides the banner ad.
 */
using UnityEngine;

namespace scene{
	public class ScenePub {
		public static void showPub (int gameId){
			showHidePub (gameId, true);
			AdsManager.hideBanner ();
		}

		public static void hidePub (){
			showHidePub (0, false);
			AdsManager.showBannerIfSceneAllows ();
		}

		private static void showHidePub (int gameId, bool show){
			GameObject gameObject = GameObject.Find ("Pub");
			var layer = show ? GameFlow.MAIN_LAYER : GameFlow.HIDDEN_LAYER;
			if (show && gameObject != null) {
				// At y 90 or above the panel sits in its hidden spot, so repeated show calls never
				// shift it twice, e.g. 100 becomes 0, then stays.
				if(gameObject.transform.position.y >= 90) 
					gameObject.transform.position = gameObject.transform.position + new Vector3(0, -100, 0);
			}
			if (!show && gameObject != null) {
				if(gameObject.transform.position.y <= 90) 
					gameObject.transform.position = gameObject.transform.position + new Vector3(0, 100, 0);
			}
			if (gameObject != null)
				gameObject.layer = layer;
			var gos = GameObject.FindGameObjectsWithTag("Pub");
			foreach (var go in gos) {
				if ("PubImage".Equals(go.name)) {
					if (show) {
						// Resources.Load не любит / слэши в начале, поэтому убрал
						var mat = Resources.Load("Materials/PubImageGame" + gameId) as Material;
						var renderer = go.GetComponent<MeshRenderer>(); 
						renderer.material = mat;
						var animScript = go.GetComponent<ObjectAnimator>(); 
						animScript.ResetAnimation(true);
					}
				} else if ("PubMessage".Equals(go.name)) {
					if (show) {
						var anims = go.GetComponents<ObjectAnimator>();
						for (int i = 0; i < anims.Length; i++) {
							anims [i].ResetAnimation (true);
						}
						var script = go.GetComponent<Object3DText>();
						script.textKey = "PUB_DOWNLOAD";
						script.Start();
					} else {
						// this code is to destroy pub message child
						if(go.transform.childCount > 0)
							Object.Destroy(go.transform.GetChild(0).gameObject);
					}
				}
				// Runs for every tagged object, whatever its name.
				SceneUtils.setLayer(go, layer);
			}
		}
	}
}
