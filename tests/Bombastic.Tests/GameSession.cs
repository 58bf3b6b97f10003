using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using scene;
using Xunit;

// The game keeps its state in statics (GameFlow, Configs, the engine's scene), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bombastic.Tests
{
	// The game started once through the host's own start (example/Host), its progress in a file of its own;
	// the tests that play through the scenes go on from where the last one left it.
	public static class GameSession
	{
		private static bool started;

		public static void start()
		{
			// Start runs once per process; every later call only makes sure it has run.
			if (started)
			{
				return;
			}
			// The file is named after the process and deleted first, so each run starts with no
			// saved progress.
			string prefs = Path.Combine(Path.GetTempPath(), "bombastic-tests-" + Environment.ProcessId + ".txt");
			File.Delete(prefs);
			// Set before Host.Program.Start, so the start already sees it.
			Environment.SetEnvironmentVariable("BOMBASTIC_PREFS", prefs);
			Host.Program.Start();
			// Set only after Start returns, so a start that throws is tried again by the next
			// call.
			started = true;
		}

		// a player's command, as the host takes it from its standard input
		public static void run(string command)
		{
			start();
			Host.Program.Command(command);
		}

		// the main menu loaded anew with no prompt open, wherever the last test left the game
		public static void mainMenu()
		{
			start();
			// Closes any prompt the last test left open, so the menu is reached with none showing.
			PerformAction.performAction(GameAction.CLOSE_PROMPT, 0);
			// the first call asks for the scene, the second loads it
			GameFlow.asyncOperation = null;
			PerformAction.performAction(GameAction.MENU_MAIN, 0);
			PerformAction.performAction(GameAction.MENU_MAIN, 0);
			// The load takes effect at the end of a frame, so a frame has to run before the scene
			// is checked.
			run("wait 1");
			Assert.Equal("MainMenu", scene());
		}

		public static string scene()
		{
			return SceneManager.GetActiveScene().name;
		}

		public static string text(string objectName)
		{
			return GameObject.Find(objectName).GetComponent<TextMesh>().text;
		}
	}
}
