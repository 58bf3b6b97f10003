/*
 * Drives the gem shop scene: Awake loads inventory and shop state, fills gem price labels and
 * points the play button at the pending level, and Start swaps each bought item's tag for its OK
 * version. Update runs a one-time post-load step on the first frame. updateAllItems can be called
 * again after a purchase with onLoad false so the swap also plays a spark effect.
 */
using UnityEngine;
using model;

namespace scene {
	public class SceneGemsShopManager : MonoBehaviour{
		
		private bool loaded=false;
		
		private Transform focusAnimation;
		
		//INIT
		private void Awake() {
			Configs.loadItems(GameFlow.inventory, GameFlow.gemShop);

			string focusPath = "ParticleEffects/Spark";
			// The spark prefab is kept as a template and cloned by updateItem for each purchase
			// made in the scene.
			focusAnimation = (Resources.Load(focusPath) as GameObject).transform;

			SceneUtils.updateCoins(true,null,0);
			
			//hints gems
			prepareGemTag("GemTagPackWater",Inventory.GET_WATER_WORLD_GEMS.getGems());
			prepareGemTag("GemTagShield",Inventory.GET_SHIELD_ALL_GEMS);

			//pack to play
			int levelId = GameFlow.levelId;
			GameObject btnPlay = GameObject.Find("ButtonPlay");
			// With no level (id 0 or less) the play button is disabled instead of given a target.
			if (levelId>0){
				SceneObject objPlay = btnPlay.GetComponent<SceneObject>();
				objPlay.refId = levelId;
			}
			else{
				SceneUtils.enableGameObject(btnPlay, false, true, false);
			}
			
			// The pack is reset only after its level id has been copied to the button.
			GameFlow.resetPack();
		}
		
		
		private void prepareGemTag(string name, int gems){
			ObjectNewLabel label = GameObject.Find(name).GetComponent<ObjectNewLabel>();
			if (label!=null){
				label.setText("      "+gems);
			}
		}

		// Use this for initialization
		private void Start () {
			updateAllItems(true);
		}
		
		// Update is called once per frame
		private void Update () {
			if(!this.loaded) {
				GameFlow.SceneLoaded();
					
				GameObject.Find("ObjectsWater").transform.rotation = Quaternion.Euler(-20,0,0);
					GameObject.Find("GemTagHint").transform.rotation = Quaternion.Euler(-90,0,0);

				this.loaded = true;
			}
		}
		
		//public
		public void updateAllItems(bool onLoad){
			updateWorld(Inventory.GET_WATER_WORLD_NAME, "Water", onLoad);
			updateHintsPack(onLoad);
			updateShieldAll(onLoad);
		}
		
		public void updateWorld(string gemShopName, string objectName, bool onLoad){
			// Items count as bought when their name is in GameFlow.gemShop.
			if (GameFlow.gemShop.Contains(gemShopName)){
				this.updateItem("GemTagPack"+objectName, onLoad);
			}
		}

		public void updateHintsPack(bool onLoad){
		}
		
		public void updateShieldAll(bool onLoad){
			if (GameFlow.gemShop.Contains(Inventory.GET_SHIELD_ALL_NAME)){
				this.updateItem("GemTagShield", onLoad);
			}
		}
		
		private void updateItem(string name, bool onLoad){
			GameObject go = GameObject.Find(name);
			SceneUtils.setLayer(go,GameFlow.HIDDEN_LAYER);
			
			GameObject goOk = GameObject.Find(name+"OK");
			SceneUtils.setLayer(goOk,GameFlow.DYNAMIC_LAYER);
			
			//add recharge animation
			if(!onLoad) {
				Transform effect = (Transform)Instantiate(this.focusAnimation, goOk.transform.position, Quaternion.identity);
				effect.gameObject.layer = GameFlow.DYNAMIC_LAYER;
				effect.parent = goOk.transform;
				effect.gameObject.SetActive(true);
				
			}
		}
	}
}
