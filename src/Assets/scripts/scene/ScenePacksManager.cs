/*
 * Builds the world-pack selection screen. Awake loads inventory, settles the current pack (default
 * 1), optionally adds a more-games stand with extra scroll room, and for each pack fills its star
 * count and caches the original stand materials. It then points the camera zoom at the active
 * pack. Start registers each pack's audio source and plays its sound. The first Update marks packs
 * with a gem price as locked and enables the hint hands. enableWorld undoes the locked look once
 * the gem shop lists the world.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using model;

namespace scene
{
	class ScenePacksManager : MonoBehaviour
	{
		/// <summary>
		/// Hint codes passed to addNewHandArrow for the tutorial and fire packs; the others are not
		/// used here.
		/// </summary>
		public static readonly string HINT_CODE_TUTORIAL = "PMT";
		public static readonly string HINT_CODE_FIRE = "PMF";
		public static readonly string HINT_CODE_ICE = "PMI";
		public static readonly string HINT_CODE_LIGHTNING = "PML";
		public static readonly string HINT_CODE_WATER = "PMW";
		
		private bool loaded = false;
		
		/// <summary>
		/// Dark materials that preparePack puts on the stands and objects of locked packs.
		/// </summary>
		private Material standMat;
		private Material objMat;
		
		/// <summary>
		/// Keyed by "ObjectsX" and "ObjectX" names, filled in Awake before preparePack overwrites
		/// the materials, and read back by enableWorld. It holds entries only for packs 2 to 5.
		/// </summary>
		private IDictionary<string, Material> objsMaterials;
		
		/// <summary>
		/// Flipped for each gem tag, so neighbouring tags animate in opposite directions.
		/// </summary>
		private bool reversePackAnimation = false;

		/// <summary>
		/// Set by checkPack to the object of the pack that matches GameFlow.packId.
		/// </summary>
		private Transform activeButton = null;

		private void Awake()
		{	
			AdsManager.sceneAllowsBanner();
			AnalyticsEvents.OnAnalyticsEvent("PacksMenu");
			
			Configs.setMenuHintShowed(SceneMainMenuManager.HINT_CODE_PLAY);
			Configs.loadItems(GameFlow.inventory, GameFlow.gemShop);

			standMat = Resources.Load("Materials/Dark") as Material;
			objMat = Resources.Load("Materials/BackgroundDark") as Material;
			
			objsMaterials = new Dictionary<string, Material>();
			
			// packId 0 means no pack was chosen; it falls back to the stored current pack, then to
			// 1.
			if(GameFlow.packId == 0)
			{
				int packId = Configs.getCurrentPackId();
				if(packId == 0)
				{
					packId = 1;
				}
				GameFlow.packId = packId;
			}

			// The more-games stand appears only after at least one level end has been counted and
			// a game with a URL is returned.
			if(Configs.getLevelsEndCount() > 0)
			{
				int gameId = PlatformSpecifics.getNextCycleGameIdWithURL();
				if(gameId > 0)
				{
					Transform parent = GameObject.Find("ObjectsMoreGames").transform;
					SceneUtils.setLayer(parent.gameObject, GameFlow.DYNAMIC_LAYER);
					
					DynamicScene scenePack = GameObject.Find("DynamicCamera").GetComponent<DynamicScene>();
					// Extends scrolling by 3.6 units to make room for the extra stand.
					scenePack.scrollMinX -= 3.6f;

					GameObject.Find("ButtonMoreGamesObject").GetComponent<MeshRenderer>().material = Resources.Load("Materials/PubIconGame" + gameId) as Material;
					GameObject.Find("ObjectsMoreGames").GetComponent<SceneObject>().refId = gameId;

					ObjectNewLabel label = GameObject.Find("ObjectsMoreGamesStand").GetComponent<ObjectNewLabel>();
					// For game 3 the text key becomes "GAME_3_NAME".
					label.textKey = "GAME_" + gameId + "_NAME";
				}
			}
			checkPack(1, "Tutorial");
			checkPack(2, "Fire");
			checkPack(3, "Ice");
			checkPack(4, "Lightning");
			checkPack(5, "Water");
			
			GameFlow.resetPack();
			
			SceneUtils.updateCoins(true, null, 0);
			
			GameObject pack = GameObject.Find("ObjectsWater");
			
			GameObject sceneCamera = GameObject.Find("DynamicCamera");
			DynamicScene scene = sceneCamera.GetComponent<DynamicScene>();
			
			// activeButton is set by the checkPack calls above, so those must run first.
			Transform objView = activeButton;
			if(objView != null)
			{
				CameraTransitionZoom zoom = sceneCamera.GetComponent<CameraTransitionZoom>();
				if(zoom != null)
				{
					float x = objView.transform.position.x;
					sceneCamera.transform.position = new Vector3(x, sceneCamera.transform.position.y, sceneCamera.transform.position.z);
	
					// The camera x is scaled by the Water pack's x and then by scrollMaxX. A pack
					// at x 6, Water at 12 and scrollMaxX 10 give 5, clamped to no less than -0.3.
					float xTemp = x / pack.transform.position.x;
					x = xTemp * scene.scrollMaxX;
					
					if(x < -0.3f)
					{
						x = -0.3f;
					}
					
					zoom.endPosition = new Vector3(x, zoom.endPosition.y, zoom.endPosition.z);
					scene.scrollPosX = x;
				}
			}
		}

		private void checkPack(int packId, string packName)
		{
			int levelsCount = Levels.getLevelsCount(packId);
			int starCount = Levels.getStarCount(packId);
			
			GameObject starCountObject = GameObject.Find(packName + "StarCount");
			// Shows stars earned out of three per level, such as "17/30" for 10 levels.
			starCountObject.GetComponent<TextMesh>().text = "" + starCount + "/" + (levelsCount * 3);
			
			// Packs after the first hide their StarsBack, and its children tagged "Effect" are
			// moved up one unit.
			if(packId > 1)
			{
				SceneUtils.animateAndHideObject(GameObject.Find(packName + "StarsBack"), true, GameFlow.HIDDEN_LAYER, true);
				Transform packStars = GameObject.Find(packName + "StarsBack").transform;
				for(int j = 0; j < packStars.childCount; j++)
				{
					Transform packStar = packStars.GetChild(j);
					if("Effect".Equals(packStar.tag))
					{
						packStar.Translate(0, 1, 0);
					}
				}
			}
			
			if (packId > 1)
			{
				string objectPackName = "Objects" + packName;
				GameObject standObject = GameObject.Find(objectPackName + "Stand");
				
				// Dictionary.Add throws on a duplicate key, so each pack may be checked only once
				// per scene.
				objsMaterials.Add(objectPackName, standObject.GetComponent<MeshRenderer>().material);

				objectPackName = "Object" + packName;
				GameObject objObject = GameObject.Find(objectPackName);
				objsMaterials.Add(objectPackName, objObject.GetComponent<MeshRenderer>().material);
			}

			string objectPackName2 = null;
			int totalCoins = Configs.getTotalCoins();
			if(packId == 1)
			{
				objectPackName2 = "ObjectsTutorial";
				SceneUtils.addNewHandArrow(HINT_CODE_TUTORIAL, "ObjectsTutorial", EDirection.RIGHT, EDirection.UP, 2.0f, EPointerType.HAND);
			}
			else if(packId == 2)
			{
				objectPackName2 = "ObjectsFire";
// The fire hint appears only when the coins cover the fire world price and level 6 is finished.
if(totalCoins >= GemShop.gemsNeeded(Inventory.GET_FIRE_WORLD_NAME) && Configs.isLevelFinished(6))
{
				SceneUtils.addNewHandArrow(HINT_CODE_FIRE, "ObjectsFire", EDirection.LEFT, EDirection.UP, 2.0f, EPointerType.HAND);
}
			}
			else if(packId == 3)
			{
				objectPackName2 = "ObjectsIce";

				
			}
			else if(packId == 4)
			{
				objectPackName2 = "ObjectsLightning";

				
			}
			else if(packId == 5)
			{
				objectPackName2 = "ObjectsWater";

				
			}
			if(GameFlow.packId == packId)
			{
				activeButton = GameObject.Find(objectPackName2).transform;
			}
		}

		void Start()
		{	
			checkAudioClips(1, "Tutorial", GameSound.LEVEL_TUTORIAL);
			checkAudioClips(2, "Fire", GameSound.LEVEL_FIRE);
			checkAudioClips(3, "Ice", GameSound.LEVEL_ICE);
			checkAudioClips(4, "Lightning", GameSound.LEVEL_LIGHTNING);
			checkAudioClips(5, "Water", GameSound.LEVEL_WATER);
		}

		private void checkAudioClips(int packId, string packName, GameSound sound)
		{
			GameManager gameManager = GameManager.getGameManager();

			string objectname = "Objects" + packName;
			AudioSource audioSource = GameObject.Find(objectname).GetComponent<AudioSource>();
			gameManager.addAudioSource(audioSource);
			gameManager.PlaySound(sound, audioSource);
		}

		void Update()
		{
			// Runs once, on the first Update after Awake and Start.
			if(!loaded)
			{
				preparePack("Tutorial", null, GameAction.EMPTY);
				preparePack("Fire", Inventory.GET_FIRE_WORLD_NAME, GameAction.GET_FIRE_WORLD_PROMPT);
				preparePack("Ice", Inventory.GET_ICE_WORLD_NAME, GameAction.GET_ICE_WORLD_PROMPT);
				preparePack("Lightning", Inventory.GET_LIGHTNING_WORLD_NAME, GameAction.GET_LIGHTNING_WORLD_PROMPT);
				preparePack("Water", Inventory.GET_WATER_WORLD_NAME, GameAction.GET_WATER_WORLD_PROMPT);
				
				GameObject.Find("ObjectsMoreGames").transform.Rotate(-10, 0, 0);
			
				loaded = true;
				
				GameObject hintHand = GameObject.Find("ObjectsTutorialHintHand");
				if(hintHand != null)
				{
					hintHand.GetComponent<ObjectBlocking>().setEnabled(true);
				}
				hintHand = GameObject.Find("ObjectsFireHintHand");
				if(hintHand != null)
				{
					hintHand.GetComponent<ObjectBlocking>().setEnabled(true);
				}
				hintHand = GameObject.Find("ObjectsIceHintHand");
				if(hintHand != null)
				{
					hintHand.GetComponent<ObjectBlocking>().setEnabled(true);
				}
				hintHand = GameObject.Find("ObjectsLightningHintHand");
				if(hintHand != null)
				{
					hintHand.GetComponent<ObjectBlocking>().setEnabled(true);
				}
				hintHand = GameObject.Find("ObjectsWaterHintHand");
				if(hintHand != null)
				{
					hintHand.GetComponent<ObjectBlocking>().setEnabled(true);
				}
			}
		}
		

		/// <summary>
		/// Rotates the pack and, when its gem price is positive, gives it a price tag, hidden
		/// effects, a purchase-prompt action and dark materials. Otherwise it shows the pack's
		/// StarsBack.
		/// </summary>
		private void preparePack(string packName, string gemShopName, GameAction gameAction)
		{
			string objName = "Objects" + packName;
			Transform parent = GameObject.Find(objName).transform;
			parent.Rotate(-10, 0, 0);
			
			bool bought = false;
			int gemsNeeded = GemShop.gemsNeeded(gemShopName);

			// bought is always false here, so a pack counts as locked whenever gemsNeeded is
			// positive.
			if(bought || gemsNeeded > 0)
			{
				Vector3 gameObjectPos = parent.position;
				if(!bought)
				{
					Transform gemTag = SceneUtils.addGemTag(new Vector3(gameObjectPos.x, gameObjectPos.y + 1.5f, gameObjectPos.z - 0.5f), parent, GameFlow.UNTAGGED, GameFlow.DYNAMIC_LAYER, gemsNeeded);
// enableWorld finds the tag again by this name.
gemTag.name = "GemTag" + gemShopName;
gemTag.localScale *= 1.5f;
					SceneUtils.setLayer(gemTag.gameObject, GameFlow.DYNAMIC_LAYER);
					
					reversePackAnimation = !reversePackAnimation;
					if(reversePackAnimation)
					{
						gemTag.GetComponent<ObjectAnimator>().animationDelta *= -1;
					}
				}
			
				for(int i = 0; i < parent.childCount; i++)
				{
					Transform child = parent.GetChild(i);
					// Children are matched by name here, while checkPack matches stars by tag.
					if("Effect".Equals(child.name))
					{
						SceneUtils.setLayer(child.gameObject, GameFlow.HIDDEN_LAYER);
					}
				}
				// Tapping a locked pack triggers the purchase prompt instead of opening its
				// levels.
				parent.GetComponent<SceneObject>().action = gameAction;
				SceneUtils.prepareTransitions(parent.gameObject, true);
				
				objName = objName + "Stand";
				GameObject standObject = GameObject.Find(objName);
				standObject.GetComponent<MeshRenderer>().material = standMat;
	
				objName = "Object" + packName;
				GameObject objObject = GameObject.Find(objName);
				objObject.GetComponent<MeshRenderer>().material = objMat;
			}
			else
			{
				SceneUtils.setLayer(GameObject.Find(packName + "StarsBack"), GameFlow.DYNAMIC_LAYER);
			}
		}
		
		/// <summary>
		/// Does nothing unless the gem shop already contains the world. Otherwise it removes the
		/// gem tag, shows the effects and stars, sets the action to open levels and restores the
		/// materials cached in checkPack.
		/// </summary>
		public void enableWorld(string gemsShopName, string packName)
		{
			if(GameFlow.gemShop.Contains(gemsShopName))
			{
				GameManager.getGameManager().PlaySound(GameSound.PACK_UNLOCKED);
				
				SceneUtils.animateAndHideObject(GameObject.Find("GemTag" + gemsShopName), false, GameFlow.DYNAMIC_LAYER, true);
				
				Transform objChild = GameObject.Find("Objects" + packName).transform;
				for(int i = 0; i < objChild.childCount; i++)
				{
					Transform child = objChild.GetChild(i);
					if("Effect".Equals(child.name))
					{
						SceneUtils.setLayer(child.gameObject, GameFlow.DYNAMIC_LAYER);
					}
				}
				
				SceneUtils.animateAndHideObject(GameObject.Find(packName + "StarsBack"), false, GameFlow.DYNAMIC_LAYER, false);
				Transform packStars = GameObject.Find(packName + "StarsBack").transform;
				SceneUtils.setLayer(packStars.gameObject, GameFlow.DYNAMIC_LAYER);

				SceneObject sceneObject = objChild.GetComponent<SceneObject>();
				sceneObject.action = GameAction.MENU_LEVELS;
				SceneUtils.prepareTransitions(objChild.gameObject, false);
				
				GameObject objGO = GameObject.Find("Objects" + packName + "Stand");
				// Throws if the pack was never cached, as happens for Tutorial.
				objGO.GetComponent<MeshRenderer>().material = objsMaterials["Objects" + packName];
				objGO = GameObject.Find("Object" + packName);
				objGO.GetComponent<MeshRenderer>().material = objsMaterials["Object" + packName];
			}
		}
	}
}
