/*
 * Decides when level-end prompts (Facebook share or like, rating, a cross-promotion "pub" for
 * another game) and the hint prompt appear, using counters persisted through Configs. Each
 * isToShow… method advances its counter with checkMatch and returns true only when the schedule is
 * due. The matching show… method then moves the counter to the start of the next interval with
 * computeNextIdMatch and opens the prompt through ScenePrompt or ScenePub. For pubs, isToShowPub
 * must run first because it picks the game ID that showPub uses.
 */
using model;
using UnityEngine;

namespace scene
{
	public class ScenePromptManager : MonoBehaviour
	{
		private static readonly int SHOW_HINT_PROMPT_RETRY_SERIE_COUNT = 5;
		/// <summary>
		/// Each schedule is {first, interval}. Example: {7, 10} prompts on the 7th eligible level
		/// end and then every 10th, i.e. the 17th, 27th and so on.
		/// </summary>
		private static readonly int[] SHOW_FACEBOOK_PROMPT_LEVEL_END_COUNT = new int[]{7, 10};
		private static readonly int[] SHOW_RATE_PROMPT_LEVEL_END_COUNT = new int[]{10, 10};
		private static readonly int[] SHOW_PUB_LEVEL_END_COUNT_ALL = new int[]{14, 10};
		/// <summary>
		/// Set by isToShowPub and read by showPub and openPub; below 1 means no game to promote.
		/// </summary>
		private static int GAME_ID_TO_SHOW_PUB = 0;

		public static bool isToShowLevelEndSocialMedia(Level level)
		{
			if (!Constants.HAS_FACEBOOK_LIKE_SHARE_BROWSER && !Constants.HAS_FACEBOOK_LIKE_SHARE_SDK) return false;
			// A failed level neither shows the prompt nor advances the counter.
			if (!level.isEndedSuccess()) return false;

			int count = checkMatch(Configs.getFacebookSharePromptCount(), SHOW_FACEBOOK_PROMPT_LEVEL_END_COUNT);
			if (count > 0) {
				// A non-zero result is the incremented count; a zero result means "due" and leaves
				// the stored count unchanged for showLevelEndSocialMedia to advance.
				Configs.setFacebookSharePromptCount(count);
				return false;
			}
			return true;
		}
		
		public static void showLevelEndSocialMedia(bool like)
		{
			int count = computeNextIdMatch(Configs.getFacebookSharePromptCount(), SHOW_FACEBOOK_PROMPT_LEVEL_END_COUNT);
			if (count > 0) {
				Configs.setFacebookSharePromptCount(count);
			}
			if (like) {
				ScenePrompt.prepareAndShowPrompt("SHOW_FACEBOOK_LIKE_PROMPT_1", "SHOW_FACEBOOK_LIKE_PROMPT_2",
				                                 GameAction.FACEBOOK_LIKE_AND_CLOSE_PROMPT,
				                                 Inventory.FACEBOOK_LIKE_GEMS.getGems(), 0,
				                                 GameAction.CLOSE_FACEBOOK_LIKE_PROMPT, 0, true, true);
			} else {
				ScenePrompt.prepareAndShowPromptGood("SHOW_FACEBOOK_SHARE_PROMPT_1", "SHOW_FACEBOOK_SHARE_PROMPT_2",
				                                     GameAction.FACEBOOK_SHARE_AND_CLOSE_PROMPT, 0, 0);
			}
		}

		public static bool isToShowLevelEndRate(bool endSuccess)
		{
			if (!PlatformSpecifics.canRate()) {
				return false;
			}
			
			int alreadyRated = Configs.getAlreadyRated();
			// A stored -1 turns rating prompts off completely.
			if (alreadyRated == -1) {
				return false;
			}
			
			alreadyRated = checkMatch(alreadyRated, SHOW_RATE_PROMPT_LEVEL_END_COUNT);
			if (alreadyRated > 0) {
				Configs.setAlreadyRated(alreadyRated);
				return false;
			}
			
			// The counter still advances on failed levels, but the prompt appears only on a
			// success.
			return endSuccess;
		}
		
		public static void showRatePrompt()
		{
			if (!PlatformSpecifics.canRate()) {
				return;
			}
			
			int count = Configs.getAlreadyRated();
			if (count == -1) {
				return;
			}
			
			count = computeNextIdMatch(count, SHOW_RATE_PROMPT_LEVEL_END_COUNT);
			if (count > 0) {
				Configs.setAlreadyRated(count);
			}
			
			ScenePrompt.prepareAndShowPromptGood("SHOW_RATE_PROMPT_1", "SHOW_RATE_PROMPT_2", GameAction.RATE_AND_CLOSE_PROMPT, 0, 0);
		}
			
		private static int[] getPubLevelEndCount()
		{
			return SHOW_PUB_LEVEL_END_COUNT_ALL;
		}
		
		public static bool isToShowLevelHint(Level level)
		{
			// The value returned by addRetrySerieCount must reach 5 before a hint is offered.
			if (Configs.addRetrySerieCount() < SHOW_HINT_PROMPT_RETRY_SERIE_COUNT) {
				return false;
			}
			
			if (level.getLevelId() < Levels.FIRST_HINTS_LEVEL) {
				return false;
			}
			
			int packId = Levels.getPackId(level.getLevelId());
			// Pack IDs are 1-based, so pack 1 reads index 0.
			int gemsForHints = Inventory.GET_HINTS_GEMS[packId - 1].getGems();
			if (Configs.getTotalCoins() < gemsForHints) {
				return false;
			}
			
			int maxHints = level.getHintsCount();
			int currentHints = Configs.getLevelSolutionHints(level.getLevelId (), level.getCurrentSolutionId());
			return currentHints < maxHints;
		}
		
		public static bool isToShowPub(bool endSuccess)
		{
			int count = checkMatch(Configs.getPubShowCount(), getPubLevelEndCount());
			if (count > 0) {
				Configs.setPubShowCount(count);
				return false;
			}

			GAME_ID_TO_SHOW_PUB = PlatformSpecifics.getPromptNextGameID();

			return GAME_ID_TO_SHOW_PUB > 0;
		}
		
		public static void showPub()
		{
			if (GAME_ID_TO_SHOW_PUB < 1) return;

			int count = computeNextIdMatch(Configs.getPubShowCount(), getPubLevelEndCount());
			if (count > 0) {
				Configs.setPubShowCount(count);
			}

			ScenePub.showPub(GAME_ID_TO_SHOW_PUB);
		}
		
		/// <summary>
		/// A gameId of 0 means the game chosen by isToShowPub.
		/// </summary>
		public static void openPub(int gameId)
		{
			if (gameId == 0) {
				gameId = GAME_ID_TO_SHOW_PUB;
			}
			if (gameId < 1) return;

			string storeURL = PlatformSpecifics.getGameURL(gameId);
			if (storeURL != null) {
				AnalyticsEvents.OnPubOpen(gameId);
				PlatformSpecifics.openStoreURL(storeURL);
			}
		}

		/// <summary>
		/// Returns 0 when the next count lands on a schedule point, otherwise the incremented count
		/// to store. Example with {7, 10}: count 5 returns 6, count 6 gives next 7, which equals
		/// the first sum, and returns 0. Count 16 gives next 17, which reaches the final sum, and
		/// also returns 0.
		/// </summary>
		private static int checkMatch(int count, int[] values)
		{
			int sum = 0;
			int nextCount = count + 1;

			for (int i = 0; i < values.Length; i++) {
				sum += values[i];
				if (i == values.Length - 1 && nextCount >= sum) {
					return 0;
				}
				if (sum == nextCount) {
					return 0;
				}
			}

			return nextCount;
		}

		/// <summary>
		/// Returns the count to store after a prompt. Example with {7, 10}: count 6 (next 7)
		/// returns 7, and count 16 (next 17) reaches the last sum and returns 17-10=7, so the cycle
		/// repeats every 10.
		/// </summary>
		private static int computeNextIdMatch(int count, int[] values)
		{
			int sum = 0;
			int nextCount = count + 1;

			for (int i = 0; i < values.Length; i++) {
				sum += values[i];
				if (i == values.Length - 1 && nextCount >= sum) {
					return sum - values[i];
				}
				if (sum >= nextCount) {
					return sum;
				}
			}

			return 0;
		}
	}
}
