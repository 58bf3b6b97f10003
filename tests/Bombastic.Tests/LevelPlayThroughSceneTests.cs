using scene;
using UnityEngine;
using Xunit;

namespace Bombastic.Tests
{
	// Levels played through the Level scene's own code (SceneLevelManager, PerformAction, GameFlow) as a player taps.
	public class LevelPlayThroughSceneTests : System.IDisposable
	{
		// fresh progress (the game's own reset), then the main menu, the packs, the tutorial's levels and level 1
		private static void toLevel1()
		{
			GameSession.start();
			// Progress is reset through the game's own action before the main menu loads.
			PerformAction.performAction(GameAction.RESET, 0);
			GameSession.mainMenu();
			GameSession.run("press ButtonPlay");
			GameSession.run("press ObjectsTutorial MENU_LEVELS 1");
			GameSession.run("press Level1Button");
			Assert.Equal("Level", GameSession.scene());
		}

		// the next test finds the game in the main menu, where it starts
		public void Dispose()
		{
			GameSession.mainMenu();
		}

		[Fact]
		public void Level1WithItsArrowOnItsSpotEndsInSuccessAndIsSavedWithItsStars()
		{
			toLevel1();
			// Taps toolbar item 0 and then its spot, starts the ball, and gives it 20 s to reach
			// the end.
			GameSession.run("press LevelObjectBoxToolbar(Clone)T0");
			GameSession.run("press LevelObjectSpot(Clone) LEVEL_ITEM");
			GameSession.run("press ButtonPlay LEVEL_PLAY");
			GameSession.run("wait 20");
			Assert.True(GameFlow.level.isEndedSuccess());
			Assert.Equal(3, Levels.getStarCount(1));
			// finished (10), every object collected (10), 3 stars; one level ended
			Assert.Equal(23, PlayerPrefs.GetInt("LF1", 0));
			// LE counts the ended levels.
			Assert.Equal(1, PlayerPrefs.GetInt("LE", 0));
			// After a success, the back button goes on to the next level.
			Assert.Equal(GameAction.NEXT_LEVEL, GameObject.Find("ButtonBack").GetComponent<SceneObject>().action);
		}

		// the zoom that LevelEndManager puts on the camera when a level ends unsuccessfully
		private static CameraTransitionZoom failedLevelZoom()
		{
			foreach (CameraTransitionZoom zoom in Object.FindObjectsOfType(typeof(CameraTransitionZoom)))
			{
				if (zoom.gameObject.name == "DynamicCamera")
				{
					return zoom;
				}
			}
			return null;
		}

		[Fact]
		public void AFailedLevelsCameraSlowsDownAsItNearsTheLostBall()
		{
			// No gems are added. Level 7 is open because the setup marked it finished.
			GemsInLevelTests.toFireLevels(0);
			GameSession.run("press Level7Button");
			// nothing placed: the ball runs out of energy in the fire
			GameSession.run("press ButtonPlay LEVEL_PLAY");
			CameraTransitionZoom zoom = null;
			// At most 3000 frames. The loop stops at the first frame on which the zoom exists.
			for (int frame = 0; frame < 3000 && zoom == null; frame++)
			{
				PlayerLoopHost.RunFrames(1);
				zoom = failedLevelZoom();
			}
			Assert.True(GameFlow.level.isEndedUnsuccess());
			// it starts on its first frame
			PlayerLoopHost.RunFrames(1);
			Assert.True(zoom.busy());
			Vector3 end = zoom.endPosition;
			System.Func<float> distanceToEnd = () => Utils.getDist(zoom.transform.position.x - end.x, zoom.transform.position.y - end.y, zoom.transform.position.z - end.z);
			// it slows down as it nears its end: each frame it moves no farther than the frame before, till it is put on its end
			float distance = distanceToEnd();
			float lastStep = float.MaxValue;
			for (PlayerLoopHost.RunFrames(1); zoom.busy(); PlayerLoopHost.RunFrames(1))
			{
				float now = distanceToEnd();
				// 0 is accepted at any step, since the last frame puts the camera on its end. The
				// 0.0001 allows for float rounding. The first step is checked against
				// float.MaxValue, so it always passes.
				Assert.True(now == 0 || distance - now <= lastStep + 0.0001f, "a step of " + (distance - now) + " after one of " + lastStep);
				lastStep = distance - now;
				distance = now;
			}
			// Checks that the zoom ends exactly on its end position.
			Assert.Equal(0, distance);
		}

		[Fact]
		public void AfterARetryTheReloadedLevelsBackButtonAsksToExitAtOnce()
		{
			toLevel1();
			GameSession.run("press ButtonPlay LEVEL_PLAY");
			// The retry is confirmed with OK, which reloads the level.
			GameSession.run("press ButtonRetry");
			GameSession.run("press ButtonOK");
			Assert.Equal("Level", GameSession.scene());
			GameSession.run("press ButtonPlay LEVEL_PLAY");
			GameSession.run("press ButtonBack");
			// After the reload, the first back press opens the exit prompt, and its OK performs
			// BACK.
			Assert.Equal(EPromptButtons.OK_NOK, GameFlow.prompt);
			Assert.Equal(GameAction.BACK, GameObject.Find("ButtonOK").GetComponent<SceneObject>().action);
		}
	}
}
