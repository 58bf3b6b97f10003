using model;
using scene;
using UnityEngine;
using Xunit;

namespace Bombastic.Tests
{
	// Gems spent inside the fire world through the scenes' own code: a gem-locked level, a locked toolbar item, a hint.
	public class GemsInLevelTests : System.IDisposable
	{
		// RESET2 and the fire world bought with its gem in the packs menu, as a player does; the fire levels 7-13
		// finished and the gems earned there are set through Configs (too long to play through the host); the fire levels' menu
		internal static void toFireLevels(int gems)
		{
			GameSession.mainMenu();
			GameSession.run("press ButtonReset2 RESET2");
			GameSession.run("press ButtonPlay");
			GameSession.run("press ObjectsFire");
			GameSession.run("press ButtonOK");
			// GFW in GS shows that the fire world was bought.
			Assert.Equal("GFW", PlayerPrefs.GetString("GS", ""));
			for (int levelId = 7; levelId <= 13; levelId++)
			{
				Configs.setLevelFinishedCode(levelId, 3, true);
			}
			// The tests count on the purchase above having spent every gem: after this, TC holds
			// exactly gems, as they assert.
			Configs.addTotalCoins(gems);
			// Now that the world is bought, the same tap opens its levels menu instead of the buy
			// prompt.
			GameSession.run("press ObjectsFire");
			Assert.Equal("LevelsMenu", GameSession.scene());
		}

		private static GameAction action(string name)
		{
			// The GameAction that a tap on the named object would perform.
			return GameObject.Find(name).GetComponent<SceneObject>().action;
		}

		private static string promptTitle()
		{
			// The text key of the open prompt's title.
			return GameObject.Find("Prompt1").GetComponent<Object3DText>().textKey;
		}

		// the hint's hand that showHints makes (GameObject.Find would make a placeholder of a name not in the scene)
		private static GameObject hintHand()
		{
			foreach (ObjectAnimatorMoveAndScale animator in Object.FindObjectsOfType(typeof(ObjectAnimatorMoveAndScale)))
			{
				if (animator.gameObject.name == "HintObject")
				{
					return animator.gameObject;
				}
			}
			return null;
		}

		public void Dispose()
		{
			// Every test leaves the game in the main menu for the next one.
			GameSession.mainMenu();
		}

		[Fact]
		public void AGemLockedLevelIsUnlockedWithFiveGemsAndNotWithFewer()
		{
			toFireLevels(4);
			// Level 14 costs 5 gems. With 4, the buy-gems prompt opens and neither TC nor GS
			// changes.
			Assert.Equal(GameAction.SHOW_LEVEL_LOCKED_PROMPT, action("Level14Button"));
			GameSession.run("press Level14Button");
			Assert.Equal("INSUFFICIENT_GEMS_PROMPT_1", promptTitle());
			Assert.Equal(4, PlayerPrefs.GetInt("TC", 0));
			Assert.Equal("GFW", PlayerPrefs.GetString("GS", ""));
			// Closes the prompt, so the level can be tapped again.
			GameSession.run("back");

			// With 5 gems the unlock prompt opens. Buying spends all 5 and adds GLV14 to GS, after
			// which the button loads the level.
			Configs.addTotalCoins(1);
			GameSession.run("press Level14Button");
			Assert.Equal(GameAction.UNLOCK_LEVEL, action("ButtonOK"));
			GameSession.run("press ButtonOK");
			Assert.Equal(0, PlayerPrefs.GetInt("TC", 0));
			Assert.Equal("GFW,GLV14", PlayerPrefs.GetString("GS", ""));
			Assert.Equal(GameAction.LEVEL_LOAD, action("Level14Button"));
			GameSession.run("press Level14Button");
			Assert.Equal(14, GameFlow.level.getLevelId());
		}

		[Fact]
		public void ALockedToolbarItemIsBoughtWithThePacksPriceAndCanThenBeSelected()
		{
			// The item costs 2 gems. 1 gem gives the buy-gems prompt, and 1 + 1 buys it and leaves
			// 0.
			toFireLevels(1);
			GameSession.run("press Level12Button");
			// Toolbar item 1 of level 12 starts out locked. It is kept here so the same object can
			// be checked after the purchase.
			LevelObject item = GameFlow.level.getToolbar().getItems()[1];
			Assert.False(item.isActive());
			GameSession.run("press LevelObjectBoxToolbar(Clone)T1");
			Assert.Equal("INSUFFICIENT_GEMS_PROMPT_1", promptTitle());
			Assert.Equal(1, PlayerPrefs.GetInt("TC", 0));
			GameSession.run("back");

			Configs.addTotalCoins(1);
			GameSession.run("press LevelObjectBoxToolbar(Clone)T1");
			Assert.Equal(GameAction.GET_TOOLBAR_ITEM, action("ButtonOK"));
			GameSession.run("press ButtonOK");
			Assert.Equal(0, PlayerPrefs.GetInt("TC", 0));
			Assert.Equal("GFW,GTI12", PlayerPrefs.GetString("GS", ""));
			Assert.True(item.isActive());
			GameSession.run("press LevelObjectBoxToolbar(Clone)T1");
			Assert.True(item.isSelected());
		}

		[Fact]
		public void AHintIsBoughtWithThePacksPriceAndShowsTheHandMovingTheToolbarItemToItsSpot()
		{
			// The hint costs 2 gems. 3 leave 1, too few for the second hint below.
			toFireLevels(3);
			GameSession.run("press Level8Button");
			Assert.Null(hintHand());
			GameSession.run("press HintsInfo GET_TIP");
			Assert.Equal(GameAction.GET_HINTS_LEVEL, action("ButtonOK"));
			GameSession.run("press ButtonOK");
			Assert.Equal(1, PlayerPrefs.GetInt("TC", 0));
			// The bought hint is kept per level and solution, as LH<levelId>_<solutionId>.
			Assert.Equal(1, PlayerPrefs.GetInt("LH8_" + GameFlow.level.getCurrentSolutionId(), 0));
			Assert.Equal("1/1", GameSession.text("HintsTitle"));
			GameObject hand = hintHand();
			// Taken before any frame runs, so the later check shows that the hand has moved.
			Vector3 start = hand.transform.position;
			// the hand's move takes 2 s and starts again
			GameSession.run("wait 0.5");
			Assert.Equal(GameFlow.TOOLBAR_LAYER, hand.layer);
			Assert.NotEqual(start, hand.transform.position);

			// the next level's hint with the one gem left: the buy-gems prompt, nothing taken
			GameSession.run("press ButtonBack");
			GameSession.run("press Level9Button");
			GameSession.run("press HintsInfo GET_TIP");
			Assert.Equal("INSUFFICIENT_GEMS_PROMPT_1", promptTitle());
			Assert.Equal(1, PlayerPrefs.GetInt("TC", 0));
			Assert.Equal(0, PlayerPrefs.GetInt("LH9_" + GameFlow.level.getCurrentSolutionId(), 0));
		}
	}
}
