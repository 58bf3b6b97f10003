/*
 * Holds the game's static session state and drives each fixed step. SceneStart marks the app as
 * started and loads owned items into the shared inventory and gemShop, which GemShop reloads after
 * purchases. Update advances the current level and processes queued action events, with a second
 * pass in fast mode. SceneLoaded sizes the text of every new-label object, and labels in one group
 * get a common size.
 */
using UnityEngine;
using model;
using System.Collections.Generic;
using Facebook.Unity;
using Random = UnityEngine.Random;

namespace scene
{
	public class GameFlow
	{		
		public static readonly int TOOLBAR2_LAYER = 11;
		public static readonly int TOOLBAR_LAYER = 9;
		public static readonly int LEVEL_LAYER = 8;
		public static readonly int DYNAMIC_LAYER = 8;
		public static readonly int HIDDEN_LAYER = 10;
		public static readonly int MAIN_LAYER = 0;

		public static readonly string UNTAGGED = "Untagged";
		public static readonly string EXTRA_TOOLBAR_ITEM_TAG = "ExtraToolbarItem";
		
		public static readonly Vector3 INVENTORY_SCALE = new Vector3(1.5f, 1.5f, 1.5f);
		public static readonly Vector3 TOOLBAR_SCALE = new Vector3(0.9f, 0.9f, 0.9f);
		public static readonly float LEVEL_CELL_SIZE = 4f;
		public static readonly float LEVEL_BALL_SIZE = 0.8f;
		public static readonly float LEVEL_ENEMY_SIZE = 0.8f;

		/// <summary>
		/// Scales level objects to the 4-unit cell; the small variant is 70% of it, 2.8.
		/// </summary>
		public static readonly Vector3 LEVEL_SCALE = new Vector3(LEVEL_CELL_SIZE*1f, LEVEL_CELL_SIZE*1f, LEVEL_CELL_SIZE*1f);
		public static readonly Vector3 LEVEL_SCALE_SMALL = new Vector3(LEVEL_CELL_SIZE*0.7f, LEVEL_CELL_SIZE*0.7f, LEVEL_CELL_SIZE*0.7f);
		
		public static readonly float PRESSED_Y_DELTA = 0f;
		public static readonly float PRESSED_SCALE_RATIO = 0.85f;
		
		public static readonly int STEPS_PER_SECOND = 50;
		
		public static Inventory inventory;
		public static List<string> gemShop;

		private class TextSizes
		{
			public float title;
			public float desc;
		}
		
		public static Transform inventoryItem = null;

		public static int packId = 0;
		public static int levelId = 0;
		public static Level level = null;
		public static int inLevel = -1;
		public static bool levelAlreadyPausedOnPrompt = false;
		public static EPromptButtons prompt = EPromptButtons.NONE;

		public static string asyncOperation = null;

		public static bool fast = false;
		public static bool wasFast = false;

		private static bool started = false;
		private static bool paused = false;
		
		/// <summary>
		/// Runs before any member is used, so level state starts cleared and both collections exist
		/// before SceneStart fills them.
		/// </summary>
		static GameFlow()
		{
			resetPack();
			inventory = new Inventory();
			gemShop = new List<string>();
		}
		
		public static void SceneStart()
		{
			started = true;

			AppStarting();
			
			Configs.loadItems(inventory, gemShop);
		}
		
		public static void OnAppPause(bool pause)
		{
			// Pause events before SceneStart or after OnAppQuit are ignored.
			if (started)
			{
				paused = pause;
				if (pause)
				{
					AppPausing();
				}
				else
				{
					AppResuming();
				}
			}
		}
		
		public static void OnAppQuit ()
		{
			paused = false;
			started = false;

			AppEnding();
		}

		public static void Update(InputData input, bool inTransition)
		{
			if ((GameManager.getGameManager().isBlocked() == false) && (level != null))
			{
				level.update(input, inTransition);
				PerformAction.processEvents();
				// Blocked and level are checked again because the first update and its events may
				// block the game or clear the level.
				if (fast && (GameManager.getGameManager().isBlocked() == false) && (level != null))
				{
					level.update(input, inTransition);
					PerformAction.processEvents();
				}
			}
			else
			{
				// Events are still processed while the game is blocked or has no level, so queued
				// actions keep running.
				PerformAction.processEvents();
			}
		}
		
		public static void SceneLoaded()
		{
			ObjectNewLabel[] objectLabels = Object.FindObjectsOfType(typeof(ObjectNewLabel)) as ObjectNewLabel[];
			if (objectLabels != null)
			{
				// Each group keeps the smallest title and desc sizes seen, so two grouped labels
				// with best title sizes 30 and 24 both get 24. Ungrouped labels take their own
				// best sizes at once.
				Dictionary<string, TextSizes> groupMinimums = new Dictionary<string, TextSizes>();
				foreach (ObjectNewLabel objectLabel in objectLabels)
				{
					float bestTitleSize = objectLabel.getBestTitleSize();
					float bestDescSize = objectLabel.getBestDescSize();
					string group = objectLabel.group;
					if ((group != null) && (!string.Empty.Equals(group)))
					{
						if (groupMinimums.ContainsKey(group))
						{
							TextSizes textSizes = groupMinimums[group];
							if (textSizes.title > bestTitleSize)
							{
								textSizes.title = bestTitleSize;
							}
							if (textSizes.desc > bestDescSize)
							{
								textSizes.desc = bestDescSize;
							}
							groupMinimums[group] = textSizes;
						}
						else
						{
							TextSizes textSizes = new TextSizes();
							textSizes.title = bestTitleSize;
							textSizes.desc = bestDescSize;
							groupMinimums[group] = textSizes;
						}
					}
					else
					{
						objectLabel.setCharSize(bestTitleSize, bestDescSize);
					}
				}
				if (groupMinimums.Count > 0)
				{
					foreach (ObjectNewLabel objectLabel in objectLabels)
					{
						string group = objectLabel.group;
						if ((group != null) && (!string.Empty.Equals(group)))
						{
							// Every non-empty group was added in the first loop, so this lookup
							// finds it.
							TextSizes textSizes = groupMinimums[group];
							objectLabel.setCharSize(textSizes.title, textSizes.desc);
						}
					}
				}
			}
		}
		
		public static void ComputeNewLabel(ObjectNewLabel objectLabel)
		{
			float bestTitleSize = objectLabel.getBestTitleSize();
			float bestDescSize = objectLabel.getBestDescSize();
			objectLabel.setCharSize(bestTitleSize, bestDescSize);
		}
		
		/// <summary>
		/// Clears the current level first, then the pack.
		/// </summary>
		internal static void resetPack()
		{
			resetLevel();
			packId = 0;
		}
		
		internal static void resetLevel()
		{
			levelId = 0;
			level = null;
		}
		
		private static void AppStarting()
		{
		}
		
		public static void AppPausing()
		{
			PerformAction.performAction (GameAction.APP_PAUSE, 0, GameSound.NONE);
		}
		
		private static void AppResuming()
		{
		}
		
		private static void AppEnding()
		{
		}
		
		public static void saveTime()
		{
			// Stores only the local date, as yyyy-MM-dd.
			Configs.setLastLaunch(System.DateTime.Now.ToString("yyyy-MM-dd"));
		}
	}
}
