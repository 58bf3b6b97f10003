/*
 * Walks from the main menu down through the packs and the tutorial's levels into level 1, then
 * presses back once per screen: three backs return to the main menu and a fourth asks whether to
 * exit. Pressing NOK closes that prompt, leaving the game on the main menu.
 */
using Xunit;

namespace Bombastic.Tests
{
	public class StartTests
	{
		[Fact]
		public void TheIntroHandsOverToTheMainMenuAndThePlayerGoesDownToALevelAndBackUpToTheExitPrompt()
		{
			GameSession.mainMenu();
			Assert.Equal("v 1.1.18", GameSession.text("AboutVersion"));
			GameSession.run("press ButtonPlay");
			Assert.Equal("PacksMenu", GameSession.scene());
			GameSession.run("press ObjectsTutorial MENU_LEVELS 1");
			Assert.Equal("LevelsMenu", GameSession.scene());
			GameSession.run("press Level1Button");
			Assert.Equal("Level", GameSession.scene());
			GameSession.run("back");
			GameSession.run("back");
			// The three backs leave the level, the levels menu and the packs menu, in that order.
			GameSession.run("back");
			Assert.Equal("MainMenu", GameSession.scene());
			GameSession.run("back");
			Assert.Equal(scene.GameAction.EXIT, UnityEngine.GameObject.Find("ButtonOK").GetComponent<scene.SceneObject>().action);
			GameSession.run("press ButtonNOK");
			Assert.Equal(scene.EPromptButtons.NONE, scene.GameFlow.prompt);
		}
	}
}
