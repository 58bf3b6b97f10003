// The host's part: registers the scene builder, builds the start scene, runs frames in simulated time
// and takes a player's commands from standard input, one a line.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using model;
using scene;

namespace Host
{
	public static class Program
	{
		private const float MAX_IDLE_WAIT_SECONDS = 10f;

		public static void Main(string[] args)
		{
			// Only set when absent, so an address given from outside is kept; otherwise a server
			// is started and the address it returns is exported before the first scene loads.
			if (Environment.GetEnvironmentVariable("BOMBASTIC_CODES_URL") == null)
			{
				Environment.SetEnvironmentVariable("BOMBASTIC_CODES_URL", CodesServer.CodesServerStandIn.Start());
			}
			Start();
			string line;
			// Reading stops at end of input, when the game asks to quit, or when Command returns
			// false.
			while (!PlayerLoopHost.QuitRequested && (line = Console.ReadLine()) != null)
			{
				// Each command is echoed so its output can be told apart in the transcript.
				Console.WriteLine("> " + line);
				if (!Command(line.Trim()))
				{
					break;
				}
			}
		}

		public static void Start()
		{
			SceneBuilder.PreparePrefabs();
			SceneManager.sceneBuilder = SceneBuilder.Build;
			SceneManager.sceneHolds = SceneBuilder.SceneHolds;
			SceneManager.LoadScene(SceneBuilder.START_SCENE);
			// the intro hands over to the main menu by itself at the end of its fade
			for (float waited = 0; waited < MAX_IDLE_WAIT_SECONDS && SceneBuilder.START_SCENE.Equals(SceneManager.GetActiveScene().name); waited += PlayerLoopHost.FrameSeconds)
			{
				PlayerLoopHost.RunFrames(1);
			}
			// The menu is then settled with no pressed object, so no action can be replayed.
			runUntilIdle(null);
		}

		// returns false on quit
		public static bool Command(string line)
		{
			// Runs of spaces give no empty words; a blank line does nothing.
			string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				return true;
			}
			if ("press".Equals(words[0]) && words.Length > 1)
			{
				press(words);
			}
			else if ("back".Equals(words[0]))
			{
				Input.PressKeyNextFrame(KeyCode.Escape);
				GameObject mainObject = GameObject.Find("MainObject");
				// On the exit prompt, Escape acts on the main object; elsewhere the back button is
				// what gets replayed if the scene change stalls.
				runUntilIdle(mainObject.GetComponent<SceneObject>().action == GameAction.EXIT_PROMPT ? mainObject : GameObject.Find("ButtonBack"));
			}
			else if ("type".Equals(words[0]) && words.Length > 1)
			{
				// the keyboard's part: the text typed into the scene's input field
				GameObject.Find("InputField").GetComponent<UnityEngine.UI.InputField>().text = line.Substring(words[0].Length).Trim();
			}
			else if ("wait".Equals(words[0]) && words.Length > 1)
			{
				float seconds;
				// Invariant culture, so "0.5" parses the same under any locale.
				if (float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
				{
					PlayerLoopHost.RunSeconds(seconds);
				}
				else
				{
					Console.WriteLine("no number " + words[1]);
				}
			}
			else if ("show".Equals(words[0]))
			{
				show();
			}
			else if ("quit".Equals(words[0]))
			{
				return false;
			}
			else
			{
				Console.WriteLine("commands: press NAME [ACTION [REFID]], back, type TEXT, wait SECONDS, show, quit");
			}
			// Any command may lead the game to ask to quit; false then ends the input loop.
			return !PlayerLoopHost.QuitRequested;
		}

		// taps the object as InputManager does on a tap
		private static void press(string[] words)
		{
			GameObject pressed = find(words[1]);
			// GameObject.Find finds active objects only, and InputManager's raycast only the camera's layer, as a tap reaches only what is shown
			if (pressed == null || pressed.layer == GameFlow.HIDDEN_LAYER)
			{
				Console.WriteLine("no object " + words[1] + " to press");
				return;
			}
			GameAction action = GameAction.NONE;
			// With no action word the action stays NONE; a word that is not a GameAction name
			// aborts the press.
			if (words.Length > 2 && !Enum.TryParse(words[2], out action))
			{
				Console.WriteLine("no action " + words[2]);
				return;
			}
			int refId = 0;
			if (words.Length > 3 && !int.TryParse(words[3], out refId))
			{
				Console.WriteLine("no number " + words[3]);
				return;
			}
			// an object the builder made for other needs stands for a scene button too
			SceneObject sceneObject = pressed.GetComponent<SceneObject>() ?? pressed.AddComponent<SceneObject>();
			// A typed action only fills an object that has none; an object's own action always
			// wins.
			if (sceneObject.action == GameAction.NONE && words.Length > 2)
			{
				// a blank placeholder stands for a scene button: these are what the scene sets on it
				sceneObject.action = action;
				sceneObject.refId = refId;
			}
			// a tap's end skips the tip shown; an object with no action is not pressed
			EventsManager.addEvent(new GameEvent(EEventType.SKIP));
			if (sceneObject.action != GameAction.NONE)
			{
				EventsManager.addEvent(new SceneEvent(EEventType.SCENE_OBJECT_PRESSED, pressed));
			}
			runUntilIdle(pressed);
		}

		// runs frames until no event is queued, the game isn't busy and no transition runs, at most 10 simulated seconds; a scene change
		// still waiting then for the end of a camera transition that the missing scene would run is done as that end does it
		private static void runUntilIdle(GameObject pressed)
		{
			string scene = SceneManager.GetActiveScene().name;
			// Up to three rounds. Each one waits for idle, then, if a load is pending and the
			// scene is unchanged, ends the camera transition or replays the pressed object's
			// action.
			for (int round = 0; round < 3; round++)
			{
				for (float waited = 0; waited < MAX_IDLE_WAIT_SECONDS && !PlayerLoopHost.QuitRequested; waited += PlayerLoopHost.FrameSeconds)
				{
					PlayerLoopHost.RunFrames(1);
					if (isIdle())
					{
						break;
					}
				}
				if (GameFlow.asyncOperation == null || !scene.Equals(SceneManager.GetActiveScene().name))
				{
					break;
				}
				if (EventsManager.transitionEvent != null)
				{
					EventsManager.addEvent(new SceneEvent(EEventType.CAMERA_TRASITION_ENDED, GameObject.Find("MainCamera")));
				}
				else if (pressed != null)
				{
					PerformAction.performAction(pressed.GetComponent<SceneObject>());
				}
			}
		}

		// NAME, or NAME#N for the Nth of the objects that show lists under a name several share
		private static GameObject find(string name)
		{
			// A name that starts with '#', has no number after it, or has an index out of range is
			// looked up whole, for example "Button#7" when only two Buttons are listed.
			int hash = name.LastIndexOf('#');
			int index;
			if (hash > 0 && int.TryParse(name.Substring(hash + 1), out index))
			{
				List<GameObject> named = listed().FindAll(gameObject => gameObject.name == name.Substring(0, hash));
				if (index >= 1 && index <= named.Count)
				{
					// N counts from 1.
					return named[index - 1];
				}
			}
			return GameObject.Find(name);
		}

		// the visible objects with a SceneObject, in the order show lists them
		private static List<GameObject> listed()
		{
			List<GameObject> objects = new List<GameObject>();
			foreach (GameObject gameObject in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
			{
				// GetComponents: asking a blank placeholder GetComponent would add a blank one
				if (gameObject.layer != GameFlow.HIDDEN_LAYER && gameObject.GetComponents<SceneObject>().Length > 0)
				{
					objects.Add(gameObject);
				}
			}
			return objects;
		}

		private static bool isIdle()
		{
			// a busy game drops taps (InputManager), so it isn't idle either; nor while a please-wait prompt waits on an answer
			if (EventsManager.getEvents().Count > 0 || GameManager.getGameManager().isBusy() || GameFlow.prompt == EPromptButtons.INFO)
			{
				return false;
			}
			foreach (CameraTransition transition in UnityEngine.Object.FindObjectsOfType(typeof(CameraTransition)))
			{
				if (transition.enabled && transition.busy())
				{
					return false;
				}
			}
			return true;
		}

		private static string holderName(Transform transform)
		{
			// Unnamed holders are skipped up to the first named ancestor; with none the result is
			// "".
			while (transform != null && "New Game Object".Equals(transform.name))
			{
				transform = transform.parent;
			}
			return transform != null ? transform.name : "";
		}

		// the name press finds the object by: its own, or NAME#N where several listed objects share it
		private static string listedName(List<GameObject> listed, GameObject gameObject)
		{
			List<GameObject> named = listed.FindAll(other => other.name == gameObject.name);
			// For example, with three listed "Button" objects the second one is shown as
			// "Button#2"; a unique name is shown bare.
			return named.Count > 1 ? gameObject.name + "#" + (named.IndexOf(gameObject) + 1) : gameObject.name;
		}

		private static void show()
		{
			Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
			List<string> texts = new List<string>();
			List<GameObject> listed = Program.listed();
			foreach (GameObject gameObject in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
			{
				if (gameObject.layer == GameFlow.HIDDEN_LAYER)
				{
					continue;
				}
				// GetComponents: asking a blank placeholder GetComponent would add a blank one
				foreach (SceneObject sceneObject in gameObject.GetComponents<SceneObject>())
				{
					Console.WriteLine("  " + listedName(listed, gameObject) + " " + sceneObject.action + (sceneObject.refId != 0 ? " " + sceneObject.refId : ""));
				}
				// a text shows while its renderer is on; it is named after the object that holds it
				foreach (TextMesh textMesh in gameObject.GetComponents<TextMesh>())
				{
					MeshRenderer[] renderers = gameObject.GetComponents<MeshRenderer>();
					// Only the first MeshRenderer decides; a text with no renderer counts as
					// shown.
					if (textMesh.text.Trim().Length > 0 && (renderers.Length == 0 || renderers[0].enabled))
					{
						texts.Add("  text " + holderName(gameObject.transform) + ": " + textMesh.text.Trim());
					}
				}
				// Scene3DText.Create3DText names the text it builds "Text_" + text
				if (gameObject.name.StartsWith("Text_"))
				{
					// Substring(5) drops the "Text_" prefix.
					texts.Add("  text " + holderName(gameObject.transform.parent) + ": " + gameObject.name.Substring(5));
				}
			}
			// Texts are printed after every button line.
			texts.ForEach(Console.WriteLine);
		}
	}
}
