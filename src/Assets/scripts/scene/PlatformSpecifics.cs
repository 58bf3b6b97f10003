using System;
using System.Collections.Generic;
using UnityEngine;
using model;

namespace scene
{
	/// <summary>
	/// What depends on the store the game is built for (Runtime.STORE): store pages of our games, rating, exit, Facebook and the codes server.
	/// </summary>
	public static class PlatformSpecifics
	{
		public enum Type
		{
			RATE,
			FACEBOOK,
			BLOCKED
		}

		// The codes server is set by the environment (BOMBASTIC_CODES_URL), read when a code is sent; the code's encrypted form is appended to it.
		public static string VALIDATE_CODE_URL
		{
			get { return Environment.GetEnvironmentVariable("BOMBASTIC_CODES_URL") ?? string.Empty; }
		}

		// Store names by game id (Constants.GAME_ID_*), searched on the store.
		private static readonly string[] GAME_NAMES = { null, "Bombastic", "Tic Tac Toe 3D", "Bombastic Memory", "Crazy Maze Lite", "Crazy Maze" };

		// The other games shown in the "more games" menu, the pub prompts and the in-house banners.
		private static readonly int[] OTHER_GAME_IDS = { Constants.GAME_ID_TicTacToe3D, Constants.GAME_ID_BombasticMemory, Constants.GAME_ID_CrazyMazeLite };

		private static int cycleIndex = -1;

		public static bool canRate()
		{
			return getGameURL() != null;
		}

		public static bool canExit()
		{
			return Constants.STORE == EStores.GooglePlay;
		}

		public static bool useAnalytics()
		{
			return !Constants.DEBUG;
		}

		public static string getGameURL()
		{
			return getGameURL(Constants.THIS_GAME_ID);
		}

		public static string getGameURL(int gameId)
		{
			if (Constants.STORE != EStores.GooglePlay || gameId < 1 || gameId >= GAME_NAMES.Length)
			{
				return null;
			}
			return "https://play.google.com/store/search?c=apps&q=" + Uri.EscapeDataString(GAME_NAMES[gameId]);
		}

		public static void openStoreURL(string url)
		{
			Application.OpenURL(url);
		}

		public static string getFacebookLikeURL()
		{
			return "https://www.facebook.com/plugins/like.php?href=" + Uri.EscapeDataString(getGameURL() ?? string.Empty);
		}

		public static string getFacebookShareURL(string levelCode, string langCode)
		{
			string gameURL = (getGameURL() ?? string.Empty) + "&hl=" + langCode;
			return "https://www.facebook.com/sharer/sharer.php?u=" + Uri.EscapeDataString(gameURL) + "&quote=" + Uri.EscapeDataString(GAME_NAMES[Constants.THIS_GAME_ID] + " " + levelCode);
		}

		public static List<int> getPossibileGameIDs()
		{
			List<int> gameIds = new List<int>();
			foreach (int gameId in OTHER_GAME_IDS)
			{
				if (getGameURL(gameId) != null)
				{
					gameIds.Add(gameId);
				}
			}
			return gameIds;
		}

		public static int getNextCycleGameId()
		{
			cycleIndex = (cycleIndex + 1) % OTHER_GAME_IDS.Length;
			return OTHER_GAME_IDS[cycleIndex];
		}

		public static int getNextCycleGameIdWithURL()
		{
			for (int i = 0; i < OTHER_GAME_IDS.Length; i++)
			{
				int gameId = getNextCycleGameId();
				if (getGameURL(gameId) != null)
				{
					return gameId;
				}
			}
			return 0;
		}

		public static int getPromptNextGameID()
		{
			return getNextCycleGameIdWithURL();
		}

		public static int getBannerNextGameID(int currentGameId)
		{
			List<int> gameIds = getPossibileGameIDs();
			if (gameIds.Count == 0)
			{
				return 0;
			}
			return gameIds[(gameIds.IndexOf(currentGameId) + 1) % gameIds.Count];
		}
	}
}
