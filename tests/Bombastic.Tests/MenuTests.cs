/*
 * Drives the menus by pressing named buttons through GameSession and reads the results back from
 * PlayerPrefs and the scene objects. Most tests begin with RESET2, which sets TC to 1 and marks
 * levels 1 to 5 finished, so that gem counts and star counts start from known values. The action
 * helper reads the GameAction that a button will perform, which shows what a press would do next
 * without pressing it.
 */
using System;
using UnityEngine;
using Xunit;
using scene;

namespace Bombastic.Tests
{
	// The menus through the host: worlds bought with gems, the daily gift, the sound setting, the resets.
	public class MenuTests
	{
		private static string action(string name)
		{
			// The action is compared as its name, for example "GET_FIRE_WORLD".
			return GameObject.Find(name).GetComponent<SceneObject>().action.ToString();
		}

		[Fact]
		public void AWorldIsBoughtWithEnoughGemsAndNotWithout()
		{
			GameSession.mainMenu();
			GameSession.run("press ButtonReset2 RESET2");
			Assert.Equal(1, PlayerPrefs.GetInt("TC", 0));
			GameSession.run("press ButtonPlay");
			Assert.Equal("PacksMenu", GameSession.scene());

			// the ice world costs 10: the insufficient gems prompt, nothing taken
			GameSession.run("press ObjectsIce");
			Assert.Equal("INSUFFICIENT_GEMS_PROMPT_1", GameObject.Find("Prompt1").GetComponent<Object3DText>().textKey);
			// The TC count is still 1 and GS still empty: nothing was bought or taken.
			Assert.Equal(1, PlayerPrefs.GetInt("TC", 0));
			Assert.Equal("", PlayerPrefs.GetString("GS", ""));
			GameSession.run("back");

			// the fire world costs 1: bought, opened in place
			GameSession.run("press ObjectsFire");
			Assert.Equal("GET_FIRE_WORLD", action("ButtonOK"));
			GameSession.run("press ButtonOK");
			// TC drops from 1 to 0 and GS records the bought world as "GFW".
			Assert.Equal(0, PlayerPrefs.GetInt("TC", 0));
			Assert.Equal("GFW", PlayerPrefs.GetString("GS", ""));
			Assert.Equal("MENU_LEVELS", action("ObjectsFire"));
			// Once bought, the world's gem tag is moved to the hidden layer and the world button
			// opens its levels, while the ice world still asks for gems.
			Assert.Equal(GameFlow.HIDDEN_LAYER, GameObject.Find("GemTagGFW").layer);
			Assert.Equal("GET_ICE_WORLD_PROMPT", action("ObjectsIce"));
			GameSession.run("press ObjectsFire");
			Assert.Equal("LevelsMenu", GameSession.scene());
			Assert.Equal(2, GameFlow.packId);
		}

		[Fact]
		public void TheDailyGiftIsClaimedOnceADay()
		{
			GameSession.mainMenu();
			GameSession.run("press ButtonReset2 RESET2");
			// a level finished on an earlier day, as the level end and GameFlow.saveTime leave it
			PlayerPrefs.SetInt("LE", 1);
			PlayerPrefs.SetString("LL", "2000-01-01");
			// Going to the packs and back rebuilds the main menu, which then offers the gift
			// button.
			GameSession.run("press ButtonPlay");
			GameSession.run("back");
			Assert.Equal("MainMenu", GameSession.scene());
			Assert.NotNull(GameObject.Find("ButtonMoreGems"));

			GameSession.run("press ButtonMoreGems CLAIM_DAILY_GIFT_PROMPT");
			Assert.Equal("CLAIM_DAILY_GIFT", action("ButtonOK"));
			GameSession.run("press ButtonOK");
			// The gift adds one gem (TC 1 to 2) and stores today's date in yyyy-MM-dd form in LL,
			// so a second claim on the same day shows no prompt and gives nothing.
			Assert.Equal(2, PlayerPrefs.GetInt("TC", 0));
			Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), PlayerPrefs.GetString("LL", ""));
			Assert.Null(GameObject.Find("ButtonMoreGems"));

			// a second gift the same day: no prompt, no gems
			PerformAction.performAction(GameAction.CLAIM_DAILY_GIFT_PROMPT, 0);
			Assert.Equal(EPromptButtons.NONE, GameFlow.prompt);
			Assert.Equal(2, PlayerPrefs.GetInt("TC", 0));
		}

		[Fact]
		public void TheSoundButtonStopsAndRestartsTheMusicAndIsKept()
		{
			GameSession.mainMenu();
			AudioSource music = GameObject.Find("GameManager").GetComponents<AudioSource>()[0];
			GameSession.run("press ButtonSound SOUND");
			// The setting's starting state is unknown: if the first press turned the sound on, a
			// second press turns it off so the test always continues from OS 0.
			if (PlayerPrefs.GetInt("OS", 1) == 1)
			{
				GameSession.run("press ButtonSound");
			}
			Assert.False(music.isPlaying);
			// The prefs file named by BOMBASTIC_PREFS must already hold OS=0, so the setting is
			// written out as well as held.
			Assert.Contains("int OS=0", System.IO.File.ReadAllText(Environment.GetEnvironmentVariable("BOMBASTIC_PREFS")));
			GameSession.run("press ButtonSound");
			Assert.Equal(1, PlayerPrefs.GetInt("OS", 0));
			Assert.True(music.isPlaying);
		}

		[Fact]
		public void Reset2MarksTheFirstFiveLevelsFinishedAndResetClearsThem()
		{
			GameSession.mainMenu();
			GameSession.run("press ButtonReset2 RESET2");
			for (int levelId = 1; levelId <= 5; levelId++)
			{
				Assert.Equal(23, PlayerPrefs.GetInt("LF" + levelId, 0));
			}
			Assert.Equal(0, PlayerPrefs.GetInt("LF6", 0));
			GameSession.run("press ButtonPlay");
			// Five finished levels at 3 stars each give 15 of the tutorial pack's 18 stars (6
			// levels times 3).
			Assert.Equal("15/18", GameSession.text("TutorialStarCount"));
			GameSession.run("back");
			GameSession.run("press ButtonReset RESET");
			Assert.Equal(0, PlayerPrefs.GetInt("LF1", 0));
			Assert.Equal(0, PlayerPrefs.GetInt("TC", 0));
		}
	}
}
