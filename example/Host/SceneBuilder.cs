// The host's scene builder: Unity would load each scene file; the scene files are not written, so this
// makes only what the game's code cannot run without. Everything else is a blank placeholder (stubs/UnityEngine).
using System;
using UnityEngine;
using scene;

namespace Host
{
	public static class SceneBuilder
	{
		public const string START_SCENE = "Intro";

		// the prefabs are missing art too, but the game asks these for their abstract ObjectBlocking script
		public static void PreparePrefabs()
		{
			prepareInventoryPrefabs();
			((GameObject) Resources.Load("Prefabs/Hand")).AddComponent<ObjectHand>();
			((GameObject) Resources.Load("Prefabs/Arrow2")).AddComponent<ObjectArrow>();
			// the gem tag's label shows the price the code sets, not a text key
			((GameObject) Resources.Load("Prefabs/GemTag")).AddComponent<ObjectNewLabel>().textKey = "EMPTY";
			((GameObject) Resources.Load("Prefabs/GemTag")).AddComponent<ObjectAnimatorRotate>();
			// an item's box shows its available and its selected halo (Colors.*_HALO_INDEX)
			foreach (string box in new string[] { "Prefabs/LevelObjectBoxToolbar", "Prefabs/LevelObjectBoxInventory" })
			{
				((GameObject) Resources.Load(box)).AddComponent<ObjectHalo>();
				((GameObject) Resources.Load(box)).AddComponent<ObjectHalo>();
			}
			prepareMenuPrefabs();
		}

		// a bought world's or item's gem tag goes away showing its effect, a child tagged "Effect" (SceneUtils.animateAndHideObject)
		private static void prepareMenuPrefabs()
		{
			GameObject effect = new GameObject("Effect");
			effect.tag = "Effect";
			effect.transform.parent = ((GameObject) Resources.Load("Prefabs/GemTag")).transform;
		}

		// InventoryMenu: the inventory's tutorial tips are animated by their abstract ObjectAnimator script
		private static void prepareInventoryPrefabs()
		{
			((GameObject) Resources.Load("Prefabs/TipInfo")).AddComponent<ObjectAnimatorScale>();
		}

		// the hands and arrows that point at a button are made by the game's code (SceneUtils.addNewHandArrow)
		public static bool SceneHolds(string name)
		{
			return !name.EndsWith("HintHand") && !name.EndsWith("HintArrow");
		}

		public static void Build(string sceneName)
		{
			if (START_SCENE.Equals(sceneName))
			{
				GameObject gameManager = new GameObject("GameManager");
				// AudioManager plays the music on the first AudioSource and the sounds on the next six
				for (int i = 0; i < 7; i++)
				{
					gameManager.AddComponent<AudioSource>();
				}
				gameManager.AddComponent<GameManager>();
				new GameObject("MainObject").AddComponent<SceneIntroMenuManager>();
				addScreenFader();
				return;
			}
			if ("MainMenu".Equals(sceneName))
			{
				addMainObject(typeof(SceneMainMenuManager), GameAction.EXIT_PROMPT);
				// the menu puts the Facebook button's gem tag on the button's parent, and starts the play button's animation;
				// the Facebook like changes the button's action (the scene's own, for a player who has not liked yet)
				Transform root = new GameObject("MainMenuRoot").transform;
				addSceneObject("ButtonSocialMedia", GameAction.SHOW_FACEBOOK_LIKE_PROMPT).transform.parent = root;
				// the play button claims a due daily gift first: the menu (or the claim) switches it to MENU_PACKS
				GameObject buttonPlay = addSceneObject("ButtonPlay", GameAction.CLAIM_DAILY_GIFT_PROMPT);
				buttonPlay.transform.parent = root;
				buttonPlay.AddComponent<ObjectAnimatorScale>().enabled = false;
			}
			else if ("PacksMenu".Equals(sceneName))
			{
				// ScenePacksManager is internal to the game
				addMainObject(typeof(GameManager).Assembly.GetType("scene.ScenePacksManager"), GameAction.MENU_MAIN);
				addPackButtons();
			}
			else if ("LevelsMenu".Equals(sceneName))
			{
				addMainObject(typeof(SceneLevelsManager), GameAction.MENU_PACKS);
			}
			else if ("InventoryMenu".Equals(sceneName))
			{
				addMainObject(typeof(SceneInventoryManager), GameAction.MENU_LEVELS);
			}
			else if ("GemsMenu".Equals(sceneName))
			{
				addMainObject(typeof(SceneGemsShopManager), GameAction.MENU_MAIN);
				addGemsShopTags();
			}
			else if ("Level".Equals(sceneName))
			{
				addMainObject(typeof(SceneLevelManager), GameAction.MENU_LEVELS);
				addLevelParts();
			}
			addSceneObject("ButtonBack", GameAction.BACK);
			addScreenFader();
			addPrompt();
		}

		// the level's star counters take the lit material and start their animator (ObjectAnimator is abstract) when a star is picked
		private static void addLevelParts()
		{
			foreach (string name in new string[] { "Stars1", "Stars2", "Stars3" })
			{
				GameObject stars = new GameObject(name);
				stars.AddComponent<MeshRenderer>();
				stars.AddComponent<ObjectAnimatorScale>().enabled = false;
			}
		}

		// the prompt's parts, tagged "Prompt": ScenePrompt shows and hides them by layer, sets its texts (each drawn
		// with a material) and the buttons' actions, restarts the buttons' animators and their halos
		private static void addPrompt()
		{
			Material material = (Material) Resources.Load("Materials/Prompt", typeof(Material));
			foreach (string name in new string[] { "Prompt1", "Prompt2", "PromptCoinsTitle", "PromptHintsTitle", "PromptCoin", "PromptHint", "ButtonOK", "ButtonNOK" })
			{
				GameObject part = new GameObject(name);
				part.tag = "Prompt";
				part.layer = GameFlow.HIDDEN_LAYER;
				if (name.StartsWith("Button"))
				{
					part.AddComponent<SceneObject>();
					part.AddComponent<ObjectAnimatorScale>();
					part.AddComponent<MeshRenderer>();
					part.AddComponent<ObjectHalo>();
				}
				else if (name.EndsWith("Title") || name.StartsWith("Prompt") && name.Length == 7)
				{
					part.AddComponent<Object3DText>().materials.Add(material);
				}
			}
			addGemPacks();
		}

		// the gem packs the prompt offers, prompt parts too: each with its purchase action, and the animators
		// ScenePrompt.updateGemsPack restarts on the pack and on its turning first child
		private static void addGemPacks()
		{
			string[] names = { "PackSmall", "PackMedium", "PackBig" };
			GameAction[] actions = { GameAction.PURCHASE_SMALL_PACK, GameAction.PURCHASE_MEDIUM_PACK, GameAction.PURCHASE_BIG_PACK };
			for (int i = 0; i < names.Length; i++)
			{
				GameObject pack = addSceneObject(names[i], actions[i]);
				pack.tag = "Prompt";
				pack.layer = GameFlow.HIDDEN_LAYER;
				pack.AddComponent<ObjectAnimatorScale>();
				new GameObject("PackRot").AddComponent<ObjectAnimatorRotate>().transform.parent = pack.transform;
			}
		}

		// each world's button opens its pack's levels: the scene sets the pack on it (ScenePacksManager changes only
		// the action, of an unbought world's button, and enableWorld sets it back)
		private static void addPackButtons()
		{
			string[] packs = { "Tutorial", "Fire", "Ice", "Lightning", "Water" };
			for (int i = 0; i < packs.Length; i++)
			{
				SceneObject button = GameObject.Find("Objects" + packs[i]).GetComponent<SceneObject>();
				button.action = GameAction.MENU_LEVELS;
				button.refId = i + 1;
			}
		}

		// the shop's gem tags show the price the code sets, not a text key
		private static void addGemsShopTags()
		{
			GameObject.Find("GemTagPackWater").AddComponent<ObjectNewLabel>().textKey = "EMPTY";
			GameObject.Find("GemTagShield").AddComponent<ObjectNewLabel>().textKey = "EMPTY";
		}

		private static void addMainObject(Type manager, GameAction backAction)
		{
			GameObject mainObject = addSceneObject("MainObject", backAction);
			mainObject.AddComponent(manager);
		}

		private static GameObject addSceneObject(string name, GameAction action)
		{
			GameObject gameObject = new GameObject(name);
			gameObject.AddComponent<SceneObject>().action = action;
			return gameObject;
		}

		// the fade draws on the fader's GUITexture and its speed is set in the scene; the intro waits for the fade to end;
		// a scene change fades the sounds out with the fader's SceneAudioFader
		private static void addScreenFader()
		{
			GameObject screenFader = new GameObject("ScreenFader");
			screenFader.AddComponent<GUITexture>();
			screenFader.AddComponent<CameraFade>().animationDeltaFade = 50;
			screenFader.AddComponent<SceneAudioFader>();
		}
	}
}
