/*
 * Reaches the gem store, the Facebook like and the code entry from the main menu and checks the
 * prompts, the TC gem count and the flags kept in PlayerPrefs. The store declines by default; one
 * test switches StandInStore.answerPaid on for a single purchase and switches it back in a finally
 * block, so a failing press leaves later tests with the declining store. The like test captures
 * console output to count page openings, and the code test counts the server's refusals before and
 * after.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using scene;

namespace Bombastic.Tests
{
	// The outside services through their stand-ins, on the main menu as a player reaches them.
	public class ServicesTests
	{
		private static string promptKey(string part)
		{
			// Returns the text key of a prompt line, which is compared instead of the shown text.
			return GameObject.Find(part).GetComponent<Object3DText>().textKey;
		}

		[Fact]
		public void AGemPackAnswersUnpaidThenPaidOnlyWhenTheTestSetsTheStoreSo()
		{
			GameSession.mainMenu();
			PlayerPrefs.SetInt("TC", 0);
			PlayerPrefs.SetInt("BR", 0);
			GameSession.run("press ButtonGems SHOW_GEMS_INFO_PROMPT");
			Assert.NotEqual(GameFlow.HIDDEN_LAYER, GameObject.Find("PackSmall").layer);
			GameSession.run("press PackSmall");
			Assert.Equal("IAPS_ERROR_1", promptKey("Prompt1"));
			Assert.Equal("IAPS_ERROR_PaymentDeclined_2", promptKey("Prompt2"));
			// A declined payment shows the error prompt and leaves TC at 0.
			Assert.Equal(0, PlayerPrefs.GetInt("TC", 0));

			StandInStore.answerPaid = true;
			try
			{
				GameSession.run("press ButtonGems");
				GameSession.run("press PackSmall");
			}
			finally
			{
				StandInStore.answerPaid = false;
			}
			Assert.Equal("IAP_SUCCESS_SMALL_1", promptKey("Prompt1"));
			// The paid small pack adds 50 gems and sets BR to 1.
			Assert.Equal(50, PlayerPrefs.GetInt("TC", 0));
			Assert.Equal(1, PlayerPrefs.GetInt("BR", 0));

			PlayerPrefs.SetInt("TC", 480);
			GameSession.run("press ButtonGems");
			GameSession.run("press PackSmall");
			Assert.Equal("TOO_MANY_GEMS_1", promptKey("Prompt1"));
			// Holding 480 gems, the same pack is refused with a too-many-gems prompt and TC stays
			// 480.
			Assert.Equal(480, PlayerPrefs.GetInt("TC", 0));
			PlayerPrefs.SetInt("BR", 0);
		}

		[Fact]
		public void TheFacebookLikeOpensThePageAndRewardsFiveGemsOnce()
		{
			GameSession.mainMenu();
			PlayerPrefs.SetInt("TC", 0);
			PlayerPrefs.SetInt("FL", 0);
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try
			{
				// the menu's button as the scene sets it for a player who has not liked yet
				GameObject.Find("ButtonSocialMedia").GetComponent<SceneObject>().action = GameAction.SHOW_FACEBOOK_LIKE_PROMPT;
				GameSession.run("press ButtonSocialMedia");
				Assert.Equal(GameAction.FACEBOOK_LIKE_AND_CLOSE_PROMPT, GameObject.Find("ButtonOK").GetComponent<SceneObject>().action);
				GameSession.run("press ButtonOK");
				GameSession.run("wait 5");
				GameSession.run("press ButtonSocialMedia");
				GameSession.run("wait 5");
			}
			finally
			{
				Console.SetOut(console);
			}
			// Splitting on the URL gives one more piece than there are matches, so 2 means the
			// page was opened twice: once by the like, once by the second press.
			Assert.Equal(2, output.ToString().Split("open URL https://www.facebook.com/plugins/like.php").Length - 1);
			// Two openings still give only 5 gems in all, and FL marks the like as done.
			Assert.Equal(5, PlayerPrefs.GetInt("TC", 0));
			Assert.Equal(1, PlayerPrefs.GetInt("FL", 0));
			Assert.Equal(EPromptButtons.NONE, GameFlow.prompt);
		}

		[Fact]
		public void ACodeIsRefusedAtOnceForABadCharacterAndByTheCodesServerWhenWellFormed()
		{
			// The codes server is started and its address put in the environment before the menu
			// is entered.
			Environment.SetEnvironmentVariable("BOMBASTIC_CODES_URL", CodesServer.CodesServerStandIn.Start());
			GameSession.mainMenu();
			PlayerPrefs.SetInt("CU", 0);
			int refused = CodesServer.CodesServerStandIn.refused;

			GameSession.run("press ButtonCodes SHOW_CODE_INPUT");
			GameSession.run("type ABCDEFGH-1234567");
			GameSession.run("press ButtonOK");
			Assert.Equal("INVALID_CODE_1", promptKey("Prompt1"));
			// The '-' is refused in the game itself: the server's refused count does not change.
			Assert.Equal(refused, CodesServer.CodesServerStandIn.refused);

			GameSession.run("press ButtonCodes");
			GameSession.run("type ABCDEFGH12345678");
			GameSession.run("press ButtonOK");
			Assert.Equal("INVALID_CODE_1", promptKey("Prompt1"));
			// A well-formed 16-character code reaches the server, which refuses it (count up by
			// one) and CU stays 0.
			Assert.Equal(refused + 1, CodesServer.CodesServerStandIn.refused);
			Assert.Equal(0, PlayerPrefs.GetInt("CU", 0));
		}
	}
}
