/*
 * Configures and animates the "more games" panel of the main menu. Awake hides the more-games
 * button when no game IDs are available. Otherwise it gives the button the icon material of the
 * next cycled game and, with fewer than three IDs, hides unavailable icons and re-centres the
 * rest. showMoreGames and hideMoreGames slide the main-menu root and the more-games root between
 * positions, guarded by a visibility flag so repeated calls do nothing. Scene references are found
 * lazily by load() on the first transition.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using model;

namespace scene
{
	public class SceneMoreGamesManager : MonoBehaviour 
	{
		/// <summary>
		/// Guards load() so the GameObject.Find lookups run only once.
		/// </summary>
		private bool loaded = false;
		private Transform mainMenuObjects = null;
		private Transform moreGamesObjects = null;
		private SceneAboutManager aboutManager = null;
		/// <summary>
		/// Captured in load() and used by hideMoreGames as the panel's return position.
		/// </summary>
		private Vector3 moreGamesStartPos = Vector3.zero;
		private bool moreGamesVisible = false;
		
		public void Awake()
		{
			List<int> possibleGameIDs = PlatformSpecifics.getPossibileGameIDs();
			
			if(possibleGameIDs.Count == 0)
			{
				SceneUtils.setLayer(GameObject.Find("ButtonMoreGames"), GameFlow.HIDDEN_LAYER);
			}
			else
			{
				// The ID is appended to the resource path, so ID 5 loads "Materials/PubIconGame5".
				int gameId = PlatformSpecifics.getNextCycleGameId();
				GameObject.Find("ButtonMoreGamesObject").GetComponent<MeshRenderer>().material = Resources.Load("Materials/PubIconGame" + gameId) as Material;
				// With three or more IDs every icon keeps its scene layout.
				if(possibleGameIDs.Count < 3)
				{
					hideGameButtonIfUnavailable(possibleGameIDs, Constants.GAME_ID_TicTacToe3D);
					hideGameButtonIfUnavailable(possibleGameIDs, Constants.GAME_ID_BombasticMemory);
					hideGameButtonIfUnavailable(possibleGameIDs, Constants.GAME_ID_CrazyMazeLite);
					if(possibleGameIDs.Count == 1)
					{
						// A single remaining icon is centred at x 0, and two icons are spread to x
						// -2 and +2.
						GameObject.Find("PubIconGame" + possibleGameIDs[0]).transform.localPosition = new Vector3(0, 0, 1.4f);
					}
					else if(possibleGameIDs.Count == 2)
					{
						GameObject.Find("PubIconGame" + possibleGameIDs[0]).transform.localPosition = new Vector3(-2, 0, 1.4f);
						GameObject.Find("PubIconGame" + possibleGameIDs[1]).transform.localPosition = new Vector3(+2, 0, 1.4f);
					}
				}
			}
		}
		/// <summary>
		/// The icon is found by "PubIconGame" plus its ID and moved to the hidden layer when its ID
		/// is not in the list.
		/// </summary>
		private static void hideGameButtonIfUnavailable(List<int> possibleGameIDs, int gameId)
		{
			if(!possibleGameIDs.Contains(gameId))
			{
				SceneUtils.setLayer(GameObject.Find("PubIconGame" + gameId), GameFlow.HIDDEN_LAYER);
			}
		}
		
		public void Start()
		{

		}

		public void Update()
		{
		}
		
		/// <summary>
		/// Called by both show and hide before any transform is used, so the fields are filled on
		/// the first transition rather than in Awake.
		/// </summary>
		private void load()
		{
			if (!loaded)
			{
				aboutManager = GameObject.Find("ButtonInfo").GetComponent<SceneAboutManager>();		
				mainMenuObjects = GameObject.Find("MainMenuRoot").transform;
				moreGamesObjects = GameObject.Find("MoreGamesRoot").transform;
				moreGamesStartPos = moreGamesObjects.position;
				
				loaded = true;
			}
		}
		
		public void showHideMoreGames()
		{
			if(moreGamesVisible)
			{
				hideMoreGames(true);
			}
			else
			{
				showMoreGames();
			}
		}
		
		public void showMoreGames()
		{
			if(moreGamesVisible)
			{
				return;
			}

			load();

			moreGamesVisible = true;
			GameManager.getGameManager().PlaySound(GameSound.BUTTON_TRANSITION);
			// The main menu is pushed away by (-2, 17, 0) from wherever it is now, while the panel
			// moves to the world origin.
			Vector3 origMainMenuPos = mainMenuObjects.position;
			Vector3 newMainMenuPos = origMainMenuPos + new Vector3(-2, 17, 0);
			
			SceneUtils.moveObject(mainMenuObjects, origMainMenuPos, newMainMenuPos, false, mainMenuObjects.gameObject.layer);
			// Both moves reuse the main menu's layer.
			SceneUtils.moveObject(moreGamesObjects, moreGamesObjects.position, Vector3.zero, false, mainMenuObjects.gameObject.layer);
			
			aboutManager.hideAbout(false);
		}
		
		public void hideMoreGames(bool showMain)
		{
			if(!moreGamesVisible)
			{
				return;
			}
			
			load();
			
			moreGamesVisible = false;
			GameManager.getGameManager().PlaySound(GameSound.BUTTON_TRANSITION);
			// With showMain false only the panel leaves, and the main menu stays where
			// showMoreGames put it.
			if(showMain)
			{
				// The main menu is sent back to the world origin, not to a stored position.
				SceneUtils.moveObject(mainMenuObjects, mainMenuObjects.position, Vector3.zero, false, mainMenuObjects.gameObject.layer);
			}
			SceneUtils.moveObject(moreGamesObjects, moreGamesObjects.position, moreGamesStartPos, false, mainMenuObjects.gameObject.layer);
		}
	}
}
