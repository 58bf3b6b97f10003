using System.Collections.Generic;
using model;
using scene;
using UnityEngine;
using Xunit;

namespace Bombastic.Tests
{
	// The inventory as a player runs it: RESET2 marks levels 1-5 finished, which earns the bronze key (level 4's pickup).
	public class InventoryTests
	{
		// the other scene tests start from the main menu with fresh progress, as the game starts
		private static void backToTheMainMenuWithFreshProgress()
		{
			// The two backs lead from the levels menu to the main menu, as the assert checks.
			GameSession.run("press ButtonReset RESET");
			GameSession.run("back");
			GameSession.run("back");
			Assert.Equal("MainMenu", GameSession.scene());
		}

		[Fact]
		public void AnItemChosenInTheInventoryMenuIsSavedWhenLeavingItForTheLevelsMenu()
		{
			GameSession.mainMenu();
			GameSession.run("press ButtonReset2 RESET2");
			GameSession.run("press ObjectsTutorial MENU_LEVELS 1");
			GameSession.run("press ButtonInventory MENU_INVENTORY_LEVELS 1");
			Assert.Equal("InventoryMenu", GameSession.scene());
			// the tip's lines stand one below the other, on both its sides
			Transform tip = GameObject.Find("Tip1").transform;
			// Children 0 and 1 are the two sides' titles, and 2 and 3 the lines under them. Each
			// line's z lies below its title's z by more than the title's depth.
			for (int side = 0; side < 2; side++)
			{
				Transform title = tip.GetChild(side);
				Assert.True(tip.GetChild(2 + side).position.z < title.position.z - title.GetComponent<MeshRenderer>().bounds.size.z);
			}
			GameSession.run("press PlaceLevelObjectKB");
			// Slot(2) is index 1 of the new objects, the middle of the three. IS below records it
			// as ",KB,".
			GameSession.run("press Slot(2)");
			Assert.Equal("KB", LevelObjectsInfos.getItemId(GameObject.Find("MainObject").GetComponent<SceneInventoryManager>().getInventory().getNewObjects()[1], false));
			// the item's move keeps the game busy a second: the back key waits for it
			GameSession.run("wait 1");
			GameSession.run("back");
			Assert.Equal("LevelsMenu", GameSession.scene());
			// each of the 3 slots keeps its place, and the levels menu loads it there
			Assert.Equal(",KB,", PlayerPrefs.GetString("IS", null));
			Assert.Equal("KB", LevelObjectsInfos.getItemId(GameFlow.inventory.getNewObjects()[1], false));
			Assert.Equal(1, PlayerPrefs.GetInt("IU", 0));
			// Restores fresh progress, so the tests that follow are not affected by RESET2.
			backToTheMainMenuWithFreshProgress();
		}

		// the Level scene builds its level as here, from GameFlow.inventory that the levels menu loads from the saved items;
		// a finished level has lost its collected stars and with them its hints, so the moves are the unplayed level's
		private static Level playLevel5()
		{
			// A fresh level from the saved inventory on each call. It is played with every item
			// placed as soon as its spot takes it.
			Level level = LevelFactory.getLevel(GameFlow.inventory, GameFlow.gemShop, 5, true);
			LevelPlay.run(level, LevelPlay.solutionMoves(level, LevelFactory.getLevel(null, new List<string>(), 5, false).getHints()));
			// the level played here is not the scene's: its events (ball moves, level end) are not for the menu
			EventsManager.clearEvents();
			return level;
		}

		[Fact]
		public void Level5EndsInSuccessOnlyWithTheBronzeKeySelectedInTheInventory()
		{
			GameSession.mainMenu();
			GameSession.run("press ButtonReset2 RESET2");
			GameSession.run("press ObjectsTutorial MENU_LEVELS 1");
			// Without the key selected, the same moves do not end the level in success.
			Assert.False(playLevel5().isEndedSuccess());

			GameSession.run("press ButtonInventory MENU_INVENTORY_LEVELS 1");
			GameSession.run("press PlaceLevelObjectKB");
			GameSession.run("press Slot(1)");
			// As in the test above, the item's move has to end before the back key acts.
			GameSession.run("wait 1");
			GameSession.run("back");
			Assert.Equal("LevelsMenu", GameSession.scene());
			Assert.True(playLevel5().isEndedSuccess());
			backToTheMainMenuWithFreshProgress();
		}
	}
}
