using UnityEngine;
using model;

namespace scene {
	//************************MOVE OBJECT: start
	public class PositionAndRotation{
		public Vector3 pos;
		public Vector3 rot;
	}
	//************************MOVE OBJECT: end
	
	
	public class SceneAboutManager : MonoBehaviour{
		
		private bool loaded=false;
		//main objects
		private Transform mainMenuObjects;
		//about objects
		private Transform aboutMenuObjects;
		private Vector3 aboutStartPos = Vector3.zero;

		//more games manager
		private SceneMoreGamesManager moreGamesManager;
		
		private bool aboutVisible=false;
		
		// Use this for initialization
		public void Start(){
		}
		
		// Update is called once per frame
		public void Update(){
		}

		
		/// <summary>
		/// Runs the scene lookups only once, on the first show or hide. The about root's position
		/// is saved here, before it is ever moved, so it stays the hide target.
		/// </summary>
		private void load(){
			if (!loaded){
				//get more games manager
				moreGamesManager = GameObject.Find("ButtonMoreGames").GetComponent<SceneMoreGamesManager>();
				
				//get menus objects
				mainMenuObjects = GameObject.Find("MainMenuRoot").transform;
				aboutMenuObjects = GameObject.Find("AboutMenuRoot").transform;
				
				//save original position
				aboutStartPos = aboutMenuObjects.position;
				
				loaded=true;
			}
		}
		
		public void showHideAbout(){
			if (aboutVisible){
				// Toggling always brings the main menu back.
				hideAbout(true);
			}
			else{
				showAbout();
			}
		}
		
		public void showAbout(){
			if (aboutVisible){
				return;
			}
			
			load();
			
			// Set before the moves start, so a second call returns early instead of starting the
			// moves again.
			aboutVisible=true;
			
			GameManager.getGameManager().PlaySound(model.GameSound.BUTTON_TRANSITION);	
			
			//move menus away
			Vector3 prevPos = mainMenuObjects.position;
			// The main menu is parked here while about is shown and returns to the origin on hide.
			Vector3 newPos = new Vector3(-2f, 17f, 0f);
			SceneUtils.moveObject(mainMenuObjects,prevPos, newPos,false, mainMenuObjects.gameObject.layer);
			//about
			SceneUtils.moveObject(aboutMenuObjects,aboutMenuObjects.position, Vector3.zero,false, mainMenuObjects.gameObject.layer);
			
			//hide more games
			moreGamesManager.hideMoreGames(false);
		}
		
		public void hideAbout(bool showMain){
			if (!aboutVisible){
				return;
			}
			
			load();

			aboutVisible = false;

			GameManager.getGameManager().PlaySound(model.GameSound.BUTTON_TRANSITION);	

			// With showMain false, the main menu stays at its parked position.
			if (showMain){
				//move menus back
				SceneUtils.moveObject(mainMenuObjects,mainMenuObjects.position, Vector3.zero,false, mainMenuObjects.gameObject.layer);
			}
			//about
			SceneUtils.moveObject(aboutMenuObjects,aboutMenuObjects.position, aboutStartPos, false, mainMenuObjects.gameObject.layer);
		}
		
	}
}
