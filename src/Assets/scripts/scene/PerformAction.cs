/*
 * Turns button presses and queued game events into their effects: sound toggling, prompts, gem
 * purchases, world and level unlocks, hints, tips and scene changes. processEvents takes events
 * from EventsManager one at a time. It shows or hides hint listeners, and for a pressed
 * SceneObject it lets objectPressed rewrite the action. Then it either starts a camera transition
 * or calls performAction directly. The action-only performAction plays the press sound, resolves
 * BACK, dispatches on the action and, except for SOUND, finishes with prepareNewScene.
 * prepareNewScene works in two passes keyed on GameFlow.asyncOperation: one call records the
 * target scene name and a later call loads it. State is shared through GameFlow, Configs and scene
 * objects found by name, chiefly "MainObject", "ButtonBack" and "ButtonOK".
 */
using model;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace scene {

 public class PerformAction {

	/// <summary>
	/// Counter shared by RESET and RESET2; each branch sets it back to zero as soon as it reaches
	/// one.
	/// </summary>
	private static int resetCount = 0;
	
    /// <summary>
    /// Entry used when a saved press is replayed after a camera transition ends; a null object is
    /// ignored, otherwise its stored action, refId and sound are forwarded.
    /// </summary>
    public static void performAction(SceneObject sceneObject) {
		if (sceneObject == null) {
			return;
		}
		
        performAction(sceneObject.gameObject, sceneObject.action, sceneObject.refId, sceneObject.sound);
    }

    /// <summary>
    /// Runs the generic action first, which already plays the sound and calls prepareNewScene, and
    /// then does the level or inventory work that needs components on the pressed object. Any
    /// exception is reported to AnalyticsEvents.OnException with the action and is not rethrown.
    /// </summary>
    public static void performAction(GameObject gameObject, GameAction action, int refId, GameSound sound) {
		if (gameObject == null) {
			return;
		}
		
		try {
			performAction(action, refId, sound);
			
			// A toolbar item only reacts when a level is loaded and the object was tapped rather
			// than dragged (hasMoved false). An active item becomes the selected toolbar item. An
			// inactive item offers to buy the extra toolbar slot.
			if (action == GameAction.TOOLBAR_ITEM) {
				if (GameFlow.level != null) {
					SceneLevelObject sceneLevelObject = gameObject.GetComponent<SceneLevelObject>();
					LevelObject levelObject = sceneLevelObject.getLevelObject();
					if (levelObject != null) {
						SceneMovableObject sceneMovableObject = gameObject.GetComponent<SceneMovableObject>();
						if (!sceneMovableObject.hasMoved()) {
							if (levelObject.isActive()) {
								GameManager.getGameManager().PlaySound(GameSound.BUTTON_NORMAL);
								GameFlow.level.getToolbar().swapSelectedItem(levelObject);

							} else {
								int levelId = GameFlow.level.getLevelId();
								int packId = Levels.getPackId(levelId);
								// Prices are indexed by pack starting at one, so pack 3 reads
								// element [2] of GET_TOOLBAR_ITEM_GEMS.
								int gems = Inventory.GET_TOOLBAR_ITEM_GEMS[packId - 1].getGems();
								
								// When the player can afford it, the confirmation prompt carries
								// GET_TOOLBAR_ITEM and the price, so that action comes back
								// through performAction. Otherwise the player is led to the
								// buy-gems prompt.
								if (Configs.getTotalCoins() >= gems) {
									ScenePrompt.prepareAndShowPromptGood("LEVEL_TOOLBAR_ITEM_PROMPT_1", "LEVEL_TOOLBAR_ITEM_PROMPT_2", GameAction.GET_TOOLBAR_ITEM, gems, 0);
								} else {
									promptToBuyGems("LEVEL_TOOLBAR_ITEM_INSUFFICIENT_GEMS_PROMPT_OFF_2");
								}
							}
						}
					}
				}
			} else if (action == GameAction.LEVEL_ITEM) {
				if (GameFlow.level != null) {
					SceneLevelObject sceneLevelObject = gameObject.GetComponent<SceneLevelObject>();
					LevelObject levelObject = sceneLevelObject.getLevelObject();
					// Only spot objects accept an item from the toolbar.
					if (levelObject != null && levelObject.getType() == ELevelObjectType.SPOT) {
						bool used = GameFlow.level.addObjectFromToolbar((LevelObjectSpot) levelObject);
					
						// The SKIP event makes processEvents hide the first visible hint and
						// deselect any inventory object on its next run.
						EventsManager.addEvent(new GameEvent(EEventType.SKIP));
					}
				}
			} else if (action == GameAction.INVENTORY_ITEM) {
				// A pressed inventory object with no children deselects everything. With children,
				// the next check decides whether the item is usable or locked.
				if (gameObject.transform.childCount > 0) {
					SceneLevelObject sceneLevelObject = gameObject.GetComponent<SceneLevelObject>();
					LevelObject levelObject = sceneLevelObject.getLevelObject();
					if (levelObject != null && levelObject.isActive()) {
						// An item that still needs gems sends the player to the shield-all
						// purchase prompt instead of selecting it. The recursive call also runs
						// prepareNewScene, which has no scene for that action.
						if (GemShop.gemsNeeded(levelObject) > 0) {
							performAction(GameAction.GET_SHIELD_ALL_PROMPT, 0, GameSound.BUTTON_NORMAL);
						} else {
							GameObject mainObject = GameObject.Find("MainObject");
							SceneInventoryManager sceneInventoryManager = mainObject.GetComponent<SceneInventoryManager>();
							if (sceneInventoryManager != null) {
								SceneMovableObject sceneMovableObject = gameObject.GetComponent<SceneMovableObject>();
								// A drag ends by deselecting by the root's name, and a tap swaps
								// the object into the inventory selection.
								if (sceneMovableObject.hasMoved()) {
									sceneInventoryManager.deselectObject(gameObject.transform.root.name);
								} else {
									sceneInventoryManager.swapIventoryObject(levelObject, gameObject);
								}
							}
						}
					} else {
						// An inactive or missing level object only deselects by root name.
						GameObject mainObject = GameObject.Find("MainObject");
						SceneInventoryManager sceneInventoryManager = mainObject.GetComponent<SceneInventoryManager>();
						sceneInventoryManager.deselectObject(gameObject.transform.root.name);
					}
				} else {
					GameObject mainObject = GameObject.Find("MainObject");
					SceneInventoryManager sceneInventoryManager = mainObject.GetComponent<SceneInventoryManager>();
					sceneInventoryManager.deselectObject(null);
				}
			} else if (action == GameAction.SLOT_ITEM) {
				// The slot number comes from the component's refId, not from the refId argument;
				// zero or negative slots are ignored.
				SceneLevelObject sceneLevelObject = gameObject.GetComponent<SceneLevelObject>();
				int slotId = sceneLevelObject.refId;
				if (slotId > 0) {
					GameObject mainObject = GameObject.Find("MainObject");
					SceneInventoryManager sceneInventoryManager = mainObject.GetComponent<SceneInventoryManager>();
					if (sceneInventoryManager != null) {
						sceneInventoryManager.changeSlotObject(slotId);
					}
				}
			} else if (action == GameAction.SHOW_LEVEL_TIP) {
				// Current tips are cleared first. Then a SHOW_LEVEL_TIP event is queued again for
				// each tip that starts on that event, aimed at the tip's first level object.
				clearLevelTips();
				System.Collections.Generic.List<model.Tip> levelTips = GameFlow.level.getTips().getTips();
				for (int i = 0; i < levelTips.Count; i++) {
					if (levelTips[i].getStartEvent().getType() == EEventType.SHOW_LEVEL_TIP) {
						EventsManager.addEvent(new LevelEvent(EEventType.SHOW_LEVEL_TIP, ((LevelTip)levelTips[i]).getLevelObjects()[0]));
					}
				}
			} else {
				// Every other action clears the tips shown under the pressed object's root.
				SceneUtils.clearTips(gameObject.transform.root.name);
			}
		} catch (System.Exception exception) {
			AnalyticsEvents.OnException(action, exception.Message);
		}
    }
	
	/// <summary>
	/// Main dispatcher for actions that need no pressed object. The sound defaults to NONE for
	/// calls from code. The checks run in order: SOUND returns early, then the press sound plays,
	/// BACK is resolved, the action runs, and prepareNewScene runs even after a caught exception.
	/// </summary>
	public static void performAction(GameAction action, int refId, GameSound sound = GameSound.NONE) {
		try {
            if (action == GameAction.SOUND) {
                // Toggling sound is handled before the common sound call so the press sound plays
                // only after sound has been switched on. Switching off stops the music and every
                // audio source.
                Configs.setSoundOn(!Configs.isSoundOn());
				if (Configs.isSoundOn()) {
					GameManager.getGameManager().PlayMusic();
					GameManager.getGameManager().PlaySound(sound);
				} else {
					GameManager.getGameManager().StopMusic();
					GameManager.getGameManager().stopAudioSources(true);
				}

				return;
			}
			
			GameManager.getGameManager().PlaySound(sound);
			
			// Reseting authomatica when called from prompt
			if (action == GameAction.BACK) {
				// BACK is replaced by the action and refId stored on MainObject's SceneObject, so
				// each scene defines where back leads. prepareNewScene then receives the resolved
				// values.
				GameObject mainObject = GameObject.Find("MainObject");
				SceneObject sceneObject = mainObject.GetComponent<SceneObject>();
				if (sceneObject != null) {
					action = sceneObject.action;
					refId = sceneObject.refId;
				}
			}
			
			// MENU
			if (action == GameAction.RESET) {
				resetCount += 1;
				if (resetCount == 1) {
					resetCount = 0;
					Configs.reset(0);
					Configs.loadItems(GameFlow.inventory, GameFlow.gemShop);
				}
			} else if (action == GameAction.RESET2) {
				resetCount += 1;
				if (resetCount == 1) {
					resetCount = 0;
					Configs.reset(1);
					Configs.loadItems(GameFlow.inventory, GameFlow.gemShop);
				}
			} else if (action == GameAction.RATE || action == GameAction.RATE_AND_CLOSE_PROMPT) {
				// A null store URL skips opening the store and leaves the rated flag untouched.
				string storeURL = PlatformSpecifics.getGameURL();
				if (storeURL != null) {
					Configs.setAlreadyRated(-1);
					AnalyticsEvents.OnRateOpen();
					PlatformSpecifics.openStoreURL(storeURL);
				}
				// After closing the rate prompt, ButtonBack is pointed at NEXT_LEVEL so the next
				// press continues past the level end.
				if (action == GameAction.RATE_AND_CLOSE_PROMPT) {
					ScenePrompt.closePrompt();
					GameObject button = GameObject.Find("ButtonBack");
					button.GetComponent<SceneObject>().action = GameAction.NEXT_LEVEL;
					SceneUtils.prepareTransitions(button, false);
				}
			} else if (action == GameAction.SHOW_RATE_PROMPT) {
				// Hide hands when showing prompt from level end 
				hideHands();
				// While the rate prompt is open, ButtonBack is set to NEXT_LEVEL with its
				// transitions prepared, so leaving the prompt moves on to the next level.
				ScenePromptManager.showRatePrompt();
				GameObject button = GameObject.Find("ButtonBack");
				SceneUtils.prepareTransitions(button, true);
				button.GetComponent<SceneObject>().action = GameAction.NEXT_LEVEL;
			} else if (action == GameAction.FACEBOOK_LIKE_BROWSER) {
				Application.OpenURL(PlatformSpecifics.getFacebookLikeURL());
			} else if (action == GameAction.SHOW_FACEBOOK_LIKE_PROMPT) {
				// Hide hands when showing prompt from level end 
				hideHands();
				
				// A player who already liked the page goes straight to it instead of seeing the
				// like prompt.
				if (Configs.isFacebookAlreadyLiked()) {
					Application.OpenURL(PlatformSpecifics.getFacebookLikeURL());
				} else {
					ScenePromptManager.showLevelEndSocialMedia(true);
				}
			} else if (action == GameAction.FACEBOOK_LIKE_AND_CLOSE_PROMPT) {
				// A please-wait prompt covers the wait, and a delayed action finishes the flow.
				// With the SDK, FACEBOOK_LIKE_START fires after a fifth of a second's steps. With
				// the browser, FACEBOOK_LIKED fires after four seconds' steps while the page
				// opens. At 50 steps per second these delays would be 10 and 200 steps. When
				// neither flag is set, only the wait prompt is shown.
				ScenePrompt.prepareAndShowPromptGood("PLEASE_WAIT_PROMPT_1", "PLEASE_WAIT_PROMPT_2", GameAction.PLEASE_WAIT, 0, 0);

				AnalyticsEvents.OnFacebookOpen(0);
				if (Constants.HAS_FACEBOOK_LIKE_SHARE_SDK) {
					GameManager.getGameManager().setWaitAction(GameAction.FACEBOOK_LIKE_START, GameFlow.STEPS_PER_SECOND / 5);
				} else if (Constants.HAS_FACEBOOK_LIKE_SHARE_BROWSER) {
					GameManager.getGameManager().setWaitAction(GameAction.FACEBOOK_LIKED, GameFlow.STEPS_PER_SECOND * 4);
					Application.OpenURL(PlatformSpecifics.getFacebookLikeURL());
				}
			} else if (action == GameAction.FACEBOOK_LIKE_START) {
				if (Constants.HAS_FACEBOOK_LIKE_SHARE_SDK) {
					FacebookManager.like();
				}
			} else if (action == GameAction.FACEBOOK_LIKED) {
				// Grants the like reward and refreshes the coin display. It also marks the menu
				// hint as shown, removes the gem tag and hint hand, makes the social button open
				// the page directly and closes the prompt. Each lookup is null-checked, so objects
				// missing from the current scene are skipped.
				Configs.setFacebookAlreadyLiked(true);
				Configs.addTotalCoins(Inventory.FACEBOOK_LIKE_GEMS.getGems());
				SceneUtils.updateCoins(false, null, 0);
				Configs.setMenuHintShowed(SceneMainMenuManager.HINT_CODE_FACEBOOK);
				GameObject gemTag = GameObject.Find("GemTagButtonSocialMedia");
				if (gemTag != null) {
					GameObject.Destroy(gemTag);
				}
				GameObject hand = GameObject.Find("ButtonSocialMediaHintHand");
				if (hand != null) {
					GameObject.Destroy(hand);
				}
				GameObject gameObject = GameObject.Find("ButtonSocialMedia");
				if (gameObject != null) {
					gameObject.GetComponent<SceneObject>().action = GameAction.FACEBOOK_LIKE_BROWSER;
				}
				ScenePrompt.closePrompt();
			} else if (action == GameAction.FACEBOOK_ERROR_AND_CLOSE_PROMPT) {
				ScenePrompt.prepareAndShowPromptGood("SHOW_FACEBOOK_ERROR_PROMPT_1", "SHOW_FACEBOOK_ERROR_PROMPT_2", GameAction.CLOSE_PROMPT, 0, 0);
			} else if (action == GameAction.CLOSE_FACEBOOK_LIKE_PROMPT) {
				// Closing the like prompt still counts the Facebook menu hint as shown, so the
				// hint hand is removed and not offered again.
				Configs.setMenuHintShowed(SceneMainMenuManager.HINT_CODE_FACEBOOK);
				GameObject hand = GameObject.Find("ButtonSocialMediaHintHand");
				if (hand != null) {
					GameObject.Destroy(hand);
				}
				ScenePrompt.closePrompt();
			} else if (action == GameAction.FACEBOOK_SHARE) {
				// refId is a level id, which is turned into a level code for the share URL
				// together with the current language code.
				Application.OpenURL(PlatformSpecifics.getFacebookShareURL(Levels.getLevelCode(refId), TextsManager.getLangCode()));
				AnalyticsEvents.OnFacebookOpen(refId);
			} else if (action == GameAction.SHOW_FACEBOOK_SHARE_PROMPT) {
				// Hide hands when showing prompt from level end 
				hideHands();
				ScenePromptManager.showLevelEndSocialMedia(false);
				// ButtonOK gets the current level id so FACEBOOK_SHARE from the prompt shares that
				// level.
				GameObject.Find("ButtonOK").GetComponent<SceneObject>().refId = GameFlow.levelId;
				GameObject button = GameObject.Find("ButtonBack");
				SceneUtils.prepareTransitions(button, true);
				button.GetComponent<SceneObject>().action = GameAction.NEXT_LEVEL;
			} else if (action == GameAction.FACEBOOK_SHARE_AND_CLOSE_PROMPT) {
				Application.OpenURL(PlatformSpecifics.getFacebookShareURL(Levels.getLevelCode(refId), TextsManager.getLangCode()));
				ScenePrompt.closePrompt();
			} else if (action == GameAction.SHOW_PUB) {
				hideHands();
				ScenePromptManager.showPub();
				GameObject button = GameObject.Find("ButtonBack");
				SceneUtils.prepareTransitions(button, true);
				button.GetComponent<SceneObject>().action = GameAction.CLOSE_PUB;
			} else if (action == GameAction.CLOSE_PUB) {
				ScenePub.hidePub();
				GameObject button = GameObject.Find("ButtonBack");
				SceneUtils.prepareTransitions(button, true);
				button.GetComponent<SceneObject>().action = GameAction.NEXT_LEVEL;
			} else if (action == GameAction.OPEN_PUB) {
				// A positive refId opens that entry in place. Zero or a negative value hides the
				// pub, opens entry 0 and points ButtonBack at NEXT_LEVEL.
				if (refId > 0) {
					ScenePromptManager.openPub(refId);
				} else {
					ScenePub.hidePub();
					ScenePromptManager.openPub(0);
					GameObject button = GameObject.Find("ButtonBack");
					SceneUtils.prepareTransitions(button, true);
					button.GetComponent<SceneObject>().action = GameAction.NEXT_LEVEL;
				}
			} else if (action == GameAction.OPEN_BANNER) {
				// A null URL for the given refId means nothing is opened.
				string storeURL = PlatformSpecifics.getGameURL(refId);
				if (storeURL != null) {
					PlatformSpecifics.openStoreURL(storeURL);
				}
			} else if (action == GameAction.IAPS_UNAVAILABLE_PROMPT) {
				ScenePrompt.prepareAndShowPromptBad("IAPS_UNAVAILABLE_PROMPT_1", "IAPS_UNAVAILABLE_PROMPT_2", GameAction.NONE, 0, 0);
			} else if (action == GameAction.SHOW_HIDE_ABOUT) {
				GameObject gameObject = GameObject.Find("ButtonInfo");
				SceneAboutManager sceneAboutManager = gameObject.GetComponent<SceneAboutManager>();
				sceneAboutManager.showHideAbout();
			} else if (action == GameAction.SHOW_HIDE_MORE_GAMES) {
				GameObject gameObject = GameObject.Find("ButtonMoreGames");
				SceneMoreGamesManager sceneMoreGamesManager = gameObject.GetComponent<SceneMoreGamesManager>();
				sceneMoreGamesManager.showHideMoreGames();
			} else if (action == GameAction.EXIT_PROMPT) {
				// Works as a toggle on platforms that allow exiting: an open prompt is closed,
				// otherwise an exit confirmation carrying EXIT is shown.
				if (PlatformSpecifics.canExit()) {
					if (GameFlow.prompt != EPromptButtons.NONE) {
						ScenePrompt.closePrompt();
					} else {
						ScenePrompt.prepareAndShowPromptBad("PROMPT_EXIT_1", "PROMPT_EXIT_2", GameAction.EXIT, 0, 0);
					}
				}
			} else if (action == GameAction.CLOSE_PROMPT) {
				ScenePrompt.closePrompt();
			} else if (action == GameAction.START) {
				GameFlow.SceneStart();
			} else if (action == GameAction.EXIT) {
				// From start don't want to save here!	
				Application.Quit();
			} else if (action == GameAction.LEVEL_PLAY || action == GameAction.LEVEL_FAST || action == GameAction.LEVEL_PLAY_NORMAL_OR_FAST) {
				// LEVEL_PLAY_NORMAL_OR_FAST keeps the last speed and LEVEL_FAST and LEVEL_PLAY
				// force it. wasFast stores the choice for APP_PAUSE and the next resume.
				GameFlow.fast = action == GameAction.LEVEL_PLAY_NORMAL_OR_FAST ? GameFlow.wasFast : action == GameAction.LEVEL_FAST;
				GameFlow.wasFast = GameFlow.fast;

				clearLevelTips();
				// The play, fast and pause buttons are marked busy for a fixed number of steps
				// before any of them is swapped.
				GameManager.getGameManager().setBusySteps(SceneLevelManager.PLAY_FAST_PAUSE_BUTTONS_BUSY_STEPS);
				// The button being pressed is hidden and the other speed button takes its slot.
				// The button left out is moved to the spare position by resetButtonPosition. From
				// pause, Fast or Play replaces Pause. While running, Fast and Play replace each
				// other.
				if (GameFlow.level.isPaused()) {
					if (GameFlow.fast) {
						swapGameObjects("ButtonPause", "ButtonFast", true);
						resetButtonPosition("ButtonPlay", "ButtonPause");
					} else {
						swapGameObjects("ButtonPause", "ButtonPlay", true);
						resetButtonPosition("ButtonFast", "ButtonPause");
					}
				} else if (GameFlow.fast) {
					swapGameObjects("ButtonPlay", "ButtonFast", true);
					resetButtonPosition("ButtonPause", "ButtonPlay");
				} else {
					swapGameObjects("ButtonFast", "ButtonPlay", true);
					resetButtonPosition("ButtonPause", "ButtonFast");
				}
				if (GameFlow.level != null) {
					GameFlow.level.setPaused(false);
				}
				// Passing null as the enabled name only hides ButtonInventory while the level
				// runs.
				swapGameObjects(null, "ButtonInventory", true);
				// During play, back and retry must ask for confirmation, so both buttons are
				// switched to their prompt actions.
				changeBackRetryButtons();
			} else if (action == GameAction.LEVEL_PAUSE_BACK_PROMPT) {
				// Acts as a toggle. If a prompt is already open it is closed; otherwise tips are
				// cleared and an exit confirmation carrying BACK is shown.
				if (GameFlow.prompt != EPromptButtons.NONE) {
					ScenePrompt.closePrompt();
				} else {

					clearLevelTips();
					ScenePrompt.prepareAndShowPromptBad("PROMPT_EXIT_1", "PROMPT_EXIT_2", GameAction.BACK, 0, 0);
					GameObject button = GameObject.Find("ButtonOK");
					// ButtonOK's refId is set to 0 so that confirming goes through the BACK
					// resolution without carrying a level id.
					button.GetComponent<SceneObject>().refId = 0;
				}
			} else if (action == GameAction.SHOW_NOT_AVAILABLE_PROMPT) {
				ScenePrompt.prepareAndShowPromptBad("PROMPT_NOT_AVAILABLE_1", "PROMPT_NOT_AVAILABLE_2", GameAction.NONE, 0, 0);
			} else if (action == GameAction.SHOW_LEVEL_LOCKED_PROMPT) {
				// refId is the locked level's id. Its pack selects the price, so a level in pack 2
				// reads GET_LEVEL_GEMS[1].
				int level = refId;
				int packId = Levels.getPackId(level);
				int gems = Inventory.GET_LEVEL_GEMS[packId - 1].getGems();

				if (Configs.getTotalCoins() >= gems) {
					ScenePrompt.prepareAndShowPromptGood("SHOW_LEVEL_LOCKED_PROMPT_1", "SHOW_LEVEL_LOCKED_PROMPT_2", GameAction.UNLOCK_LEVEL, gems, 0);
					// ButtonOK carries the level id so UNLOCK_LEVEL knows which level to buy.
					GameObject.Find("ButtonOK").GetComponent<SceneObject>().refId = refId;
				} else {
					promptToBuyGems("SHOW_LEVEL_LOCKED_INSUFFICIENT_GEMS_PROMPT_OFF_2");
				}
				// ButtonOK's transitions are prepared in both branches, whichever prompt was
				// shown.
				GameObject button = GameObject.Find("ButtonOK");
				SceneUtils.prepareTransitions(button, true);
			} else if (action == GameAction.UNLOCK_LEVEL) {
				ScenePrompt.closePrompt();
				
				// Nothing changes on screen unless the purchase succeeds. For level 12 the tag
				// looked up is "GemTag12", and its parent is the level button.
				if (GemShop.buyLevel(refId)) {
					GameObject gemTag = GameObject.Find("GemTag" + refId);
					if (gemTag != null) {
						SceneUtils.animateAndHideObject(gemTag, false, GameFlow.DYNAMIC_LAYER, true);
						
						GameObject gameObject = gemTag.transform.parent.gameObject;

						// The level button now loads the level directly.
						SceneUtils.prepareTransitions(gameObject, false);
						gameObject.GetComponent<SceneObject>().action = GameAction.LEVEL_LOAD;

						// The tag is detached from the button, so it is no longer among the
						// children walked below. Only the button's star children are moved to the
						// dynamic layer.
						gemTag.transform.parent = null;
						for (int i=0; i < gameObject.transform.childCount; i++) {
							Transform child = gameObject.transform.GetChild(i);
							if (child.name.StartsWith("ObjectStar")) {
								SceneUtils.setLayer(child.gameObject, GameFlow.DYNAMIC_LAYER);
							}
						}
					}
				}
				
			} else if (action == GameAction.SHOW_GEMS_INFO_PROMPT) {
				hideHands();
				// Passing false selects the informational buy-gems text instead of the
				// insufficient-gems text, with CLOSE_PROMPT as the dismiss action.
				promptToBuyGems("GEMS_BUY_PROMPT_2", GameAction.CLOSE_PROMPT, false);
			} else if (action == GameAction.CLAIM_DAILY_GIFT_PROMPT) {
				// The claim prompt appears only when a gift is due. The menu gift hint is marked
				// as shown at the same time.
				int gems = getDailyGiftGems();
				if (gems > 0) {
					if (isFirstLaunch()) {
						ScenePrompt.prepareAndShowPromptGood("CLAIM_DAILY_GIFT_PROMPT_1", "CLAIM_DAILY_GIFT_PROMPT_2", GameAction.CLAIM_DAILY_GIFT, gems, 0);
					} else {
						ScenePrompt.prepareAndShowPromptGood("CLAIM_DAILY_GIFT_PROMPT_BACK_1", "CLAIM_DAILY_GIFT_PROMPT_BACK_2", GameAction.CLAIM_DAILY_GIFT, gems, 0);
					}
					Configs.setMenuHintShowed(SceneMainMenuManager.HINT_CODE_GIFT);
				}
			} else if (action == GameAction.CLAIM_DAILY_GIFT) {
				// The gift amount is computed again at claim time from the same counters the
				// prompt used.
				int gems = getDailyGiftGems();
				
				Configs.addTotalCoins(gems);

				int levelsEndCount = Configs.getLevelsEndCount();
				int launchLevelsEndCount = Configs.getLaunchLevelsEndCount();
				// The baseline moves forward by at most DAILY_GIFT_MAX_GEMS' gem value, so surplus
				// ended levels stay counted for later gifts. With a baseline of 10, 25 ended
				// levels and a cap value of 5, the baseline becomes 15.
				if (levelsEndCount > launchLevelsEndCount) {
					int newDiff = levelsEndCount;
					if (newDiff > launchLevelsEndCount + Inventory.DAILY_GIFT_MAX_GEMS.getGems()) {
						newDiff = launchLevelsEndCount + Inventory.DAILY_GIFT_MAX_GEMS.getGems();
					}
					Configs.setLaunchLevelsEndCount(newDiff);
				}
				
				// The date is stored as yyyy-MM-dd in local time. Text in this format sorts in
				// date order, and getDailyGiftGems relies on that when it compares strings. After
				// claiming, no gift is due until the date changes.
				string lastLaunch = System.DateTime.Now.ToString("yyyy-MM-dd");
				Configs.setLastLaunch(lastLaunch);

				ScenePrompt.closePrompt();
				
				// The claim leaves the menu ready to play. The more-gems buttons are hidden, the
				// play hint is enabled, and the play button leads to the packs menu.
				SceneUtils.SetActive("ButtonMoreGems", false);
				SceneUtils.SetActive("ButtonMoreGemsHalo", false);
				SceneUtils.SetActive("ButtonMoreGemsEffect", false);
				SceneUtils.SetActive("ButtonMoreGemsHintHand", false);
				
				GameObject playHand = GameObject.Find("ButtonPlayHintHand");
				if (playHand != null) {
					playHand.GetComponent<ObjectBlocking>().setEnabled(true);
					SceneUtils.setLayer(playHand, GameFlow.MAIN_LAYER);
				}
				GameObject playEffect = GameObject.Find("ButtonPlayEffect");
				SceneUtils.setLayer(playEffect.gameObject, GameFlow.MAIN_LAYER);

				GameObject buttonPlay = GameObject.Find("ButtonPlay");
				buttonPlay.GetComponent<SceneObject>().action = GameAction.MENU_PACKS;
				buttonPlay.GetComponent<ObjectAnimator>().enabled = true;
				SceneUtils.prepareTransitions(buttonPlay, false);
				
				SceneUtils.updateCoins(false, null, 0);
				
				// Gemes background
				GameObject buttonPlayEffect = GameObject.Find("ButtonPlayEnabledEffect");
				buttonPlayEffect.SetActive(false);
				SceneUtils.setLayer(buttonPlayEffect, GameFlow.MAIN_LAYER);
				buttonPlayEffect.SetActive(true);
			} else if (action == GameAction.PURCHASE_SMALL_PACK) {
				// Purchases are capped. If current coins plus the pack would exceed
				// MAX_PURSHASE_COINS, a "too many gems" prompt appears instead. With a cap of
				// 1000, 950 coins plus a 100-gem pack is refused. That prompt's action depends on
				// whether a full-screen ad is ready.
				int coins = Configs.getTotalCoins();
				if (coins + IAPManager.GEMS_SMALL > Inventory.MAX_PURSHASE_COINS) {
					bool ads = AdsManager.isFullScreenAdReady(false);
					ScenePrompt.prepareAndShowPromptBad("TOO_MANY_GEMS_1", "TOO_MANY_GEMS_2", ads ? GameAction.PURCHASE_PACK_AND_VIDEO : GameAction.PURCHASE_PACK, 0, 0);
				} else {
					// Analytics receives the pack index, 1 for small, 2 for medium and 3 for big.
					// A wait prompt carrying PURCHASING stays up while the IAP manager buys.
					AnalyticsEvents.OnIAPOpen(1);
					ScenePrompt.prepareAndShowPromptGood("PLEASE_WAIT_PROMPT_1", "PLEASE_WAIT_PROMPT_2", GameAction.PURCHASING, 0, 0);
					GameManager.getGameManager().getIAPManager().BuySmallPack();
				}
			} else if (action == GameAction.PURCHASE_MEDIUM_PACK) {
				int coins = Configs.getTotalCoins();
				if (coins + IAPManager.GEMS_MEDIUM > Inventory.MAX_PURSHASE_COINS) {
					bool ads = AdsManager.isFullScreenAdReady(false);
					ScenePrompt.prepareAndShowPromptBad("TOO_MANY_GEMS_1", "TOO_MANY_GEMS_2", ads ? GameAction.PURCHASE_PACK_AND_VIDEO : GameAction.PURCHASE_PACK, 0, 0);
				} else {
					AnalyticsEvents.OnIAPOpen(2);
					ScenePrompt.prepareAndShowPromptGood("PLEASE_WAIT_PROMPT_1", "PLEASE_WAIT_PROMPT_2", GameAction.PURCHASING, 0, 0);
					GameManager.getGameManager().getIAPManager().BuyMediumPack();
				}
			} else if (action == GameAction.PURCHASE_BIG_PACK) {
				int coins = Configs.getTotalCoins();
				if (coins + IAPManager.GEMS_BIG > Inventory.MAX_PURSHASE_COINS) {
					bool ads = AdsManager.isFullScreenAdReady(false);
					ScenePrompt.prepareAndShowPromptBad("TOO_MANY_GEMS_1", "TOO_MANY_GEMS_2", ads ? GameAction.PURCHASE_PACK_AND_VIDEO : GameAction.PURCHASE_PACK, 0, 0);
				} else {
					AnalyticsEvents.OnIAPOpen(3);
					ScenePrompt.prepareAndShowPromptGood("PLEASE_WAIT_PROMPT_1", "PLEASE_WAIT_PROMPT_2", GameAction.PURCHASING, 0, 0);
					GameManager.getGameManager().getIAPManager().BuyBigPack();
				}
			} else if (action == GameAction.CLOSE_PROMPT_AND_UPDATE_GEMS) {
				ScenePrompt.closePrompt();
				// Inside a level the display is refreshed with the level and the total coins;
				// outside a level, with null and 0.
				if (GameFlow.level != null) {
					SceneUtils.updateCoins(false, GameFlow.level, Configs.getTotalCoins());
				} else {
					SceneUtils.updateCoins(false, null, 0);
				}
				
			} else if (action == GameAction.LEVEL_END_SHOW_VIDEO_AD_PROMPT) {
				hideHands();
				
				// The video reward depends on how many levels were finished.
				int gems = Inventory.getVideoRewardGems(Configs.getLevelsFinishedCount());
				// The prompt shows the reward. Its first action watches the ad and its second
				// ignores ads. ButtonBack is set to continue to the next level.
				ScenePrompt.prepareAndShowPrompt("LEVEL_END_SHOW_VIDEO_AD_PROMPT_1", "LEVEL_END_SHOW_VIDEO_AD_PROMPT_2", GameAction.LEVEL_END_SHOW_VIDEO_AD, gems, 0, GameAction.CLOSE_PROMPT_AND_IGNORE_VIDEO_ADS, 0, true, true);
				GameObject button = GameObject.Find("ButtonBack");
				SceneUtils.prepareTransitions(button, true);
				button.GetComponent<SceneObject>().action = GameAction.NEXT_LEVEL;
			} else if (action == GameAction.CLOSE_PROMPT_AND_IGNORE_VIDEO_ADS) {
				// Both the ads manager and analytics are told the offer was declined before the
				// prompt closes.
				AdsManager.wasIgnored();
				AnalyticsEvents.OnVideoAdIgnored();
				
				ScenePrompt.closePrompt();
			} else if (action == GameAction.LEVEL_END_SHOW_VIDEO_AD) {
				ScenePrompt.prepareAndShowPromptGood("PLEASE_WAIT_PROMPT_1", "PLEASE_WAIT_PROMPT_2", GameAction.PURCHASING, 0, 0);
				// The result of showFullScreenAd is passed to analytics. The wait prompt carrying
				// PURCHASING stays up until something else replaces it.
				AnalyticsEvents.OnVideoAdOpen(AdsManager.showFullScreenAd());
			} else if (action == GameAction.SHOW_PLEASE_WAIT) {
				ScenePrompt.prepareAndShowPromptGood("PLEASE_WAIT_PROMPT_1", "PLEASE_WAIT_PROMPT_2", GameAction.PLEASE_WAIT, 0, 0);
			} else if (action == GameAction.LEVEL_END_SHOW_HINTS_REWARD) {
				// The reward is added before the prompt opens. Its close action
				// CLOSE_PROMPT_AND_UPDATE_GEMS then refreshes the coin display.
				int reward = Inventory.getVideoRewardGems(Configs.getLevelsFinishedCount());
				Configs.addTotalCoins(reward);
				ScenePrompt.prepareAndShowPromptGood("LEVEL_END_SHOW_HINTS_REWARD_1", "LEVEL_END_SHOW_HINTS_REWARD_2", GameAction.CLOSE_PROMPT_AND_UPDATE_GEMS, reward, 0);
			} else if (action == GameAction.SHOW_CODE_INPUT) {
				// The code prompt has an empty second line. Its confirm action validates the code
				// and its second action closes the input.
				ScenePrompt.prepareAndShowPrompt("ENTER_CODE_1", string.Empty, GameAction.VALIDATE_CODE, 0, 0, GameAction.CLOSE_CODE_INPUT, 0, true, true);
				
				// Prepare input field
				string placeholder = TextsManager.getTexts("ENTER_CODE_2").getLines()[0].Substring(1);
				GameObject inputFieldPlaceholder = GameObject.Find("InputFieldPlaceholder");
				UnityEngine.UI.Text textPlaceholder = inputFieldPlaceholder.GetComponent<UnityEngine.UI.Text>();
				textPlaceholder.text = placeholder;
			
				GameObject inputFieldParent = GameObject.Find("InputField");
				UnityEngine.UI.InputField inputField = inputFieldParent.GetComponent<UnityEngine.UI.InputField>();
				inputField.text = string.Empty;
			
				RectTransform rectTransform = inputFieldParent.GetComponent<RectTransform>();
				// The field is centered horizontally and lowered by half its height. A height of
				// 60 gives y = -30.
				rectTransform.localPosition = new Vector3(0, -rectTransform.sizeDelta.y / 2, 0);
			} else if (action == GameAction.CLOSE_CODE_INPUT) {
				ScenePrompt.closePrompt();
			} else if (action == GameAction.VALIDATE_CODE) {
				// The input field is hidden before its text is read, so the result prompt takes
				// its place.
				ScenePrompt.hideInputField();
				
				GameObject inputFieldParent = GameObject.Find("InputField");
				UnityEngine.UI.InputField inputField = inputFieldParent.GetComponent<UnityEngine.UI.InputField>();
				string code = inputField.text;
				
				// Only codes of exactly 16 characters are sent to the code manager, behind a wait
				// prompt; any other length gets the invalid-code prompt at once.
				if (code.Length == 16) {
					ScenePrompt.prepareAndShowPromptGood("PLEASE_WAIT_PROMPT_1", "PLEASE_WAIT_PROMPT_2", GameAction.PLEASE_WAIT, 0, 0);
					GameManager manager = GameManager.getGameManager();
					manager.getCodeManager().startValidation(code);
				} else {
					ScenePrompt.prepareAndShowPromptBad("INVALID_CODE_1", string.Empty, GameAction.CLOSE_PROMPT, 0, 0);
				}
			} else if (action == GameAction.LEVEL_PAUSE_RETRY_PROMPT) {
				// Acts as a toggle like the back prompt. Confirming the retry prompt runs
				// LEVEL_LOAD, and ButtonOK carries the current level id so that level is reloaded.
				if (GameFlow.prompt != EPromptButtons.NONE) {
					ScenePrompt.closePrompt();
				} else {
					clearLevelTips();
					
					ScenePrompt.prepareAndShowPromptGood("PROMPT_RETRY_1", "PROMPT_RETRY_2", GameAction.LEVEL_LOAD, 0, 0);
					GameObject button = GameObject.Find("ButtonOK");
					button.GetComponent<SceneObject>().refId = GameFlow.level.getLevelId();
				}
			} else if (action == GameAction.LEVEL_PAUSE) {
				GameFlow.AppPausing();
			} else if (action == GameAction.LEVEL_END_OK) {
				// The level-end manager is attached to MainObject and the buttons stay busy for
				// its total steps. The buttons are renamed in this order so that afterwards only
				// the next-level button answers to "ButtonBack". Later lookups such as
				// SHOW_RATE_PROMPT and objectPressed's prompts then rewire it. Renaming the old
				// button first prevents two objects sharing that name.
				GameManager.getGameManager().setBusySteps(SceneLevelEndManager.TOTAL_STEPS);
				GameObject mainObject = GameObject.Find("MainObject");
				mainObject.AddComponent<SceneLevelEndManager>();
				GameObject.Find("ButtonBack").name = "ButtonBackOld";
				GameObject.Find("ButtonBackHalo").name = "ButtonBackOldHalo";
				GameObject.Find("ButtonNextParent").name = "ButtonBack";
				GameObject.Find("ButtonNextParentHalo").name = "ButtonBackHalo";
			} else if (action == GameAction.LEVEL_END_NOK) {
				GameManager.getGameManager().setBusySteps(SceneLevelEndManager.TOTAL_STEPS);
				GameObject mainObject = GameObject.Find("MainObject");
				mainObject.AddComponent<SceneLevelEndManager>();
				GameObject.Find("ButtonBack").name = "ButtonBackOld";
				GameObject.Find("ButtonBackHalo").name = "ButtonBackOldHalo";
				GameObject.Find("ButtonNextParent").name = "ButtonBack";
				GameObject.Find("ButtonNextParentHalo").name = "ButtonBackHalo";
			} else if (action == GameAction.APP_PAUSE) {
				// Only a running level that has not ended is paused. The pause button replaces
				// whichever speed button was showing, per wasFast, once the level has started.
				if (GameFlow.level != null && !GameFlow.level.isEnded()) {
					GameFlow.level.setPaused(true);
					GameManager.getGameManager().setBusySteps(SceneLevelManager.PLAY_FAST_PAUSE_BUTTONS_BUSY_STEPS);
					if (GameFlow.level.hasStarted()) {
						if (GameFlow.wasFast) {
							swapGameObjects("ButtonFast", "ButtonPause", true);
						} else {
							swapGameObjects("ButtonPlay", "ButtonPause", true);
						}
					}
				}
			// WORLDS
			} else if (action == GameAction.GET_FIRE_WORLD_PROMPT) {
				// A world already in the gem shop list gets an "already owned" prompt carrying
				// NONE. Otherwise the player sees either a purchase prompt with the world's price
				// or the buy-gems prompt. The four world branches follow the same pattern.
				if (GameFlow.gemShop.Contains(Inventory.GET_FIRE_WORLD_NAME)) {
					ScenePrompt.prepareAndShowPromptGood("GET_WORLD_PROMPT_OFF_1", "GET_FIRE_WORLD_PROMPT_OFF_2", GameAction.NONE, 0, 0);
				} else {
					if (Configs.getTotalCoins() >= Inventory.GET_FIRE_WORLD_GEMS.getGems()) {
						ScenePrompt.prepareAndShowPromptGood("GET_WORLD_PROMPT_1", "GET_FIRE_WORLD_PROMPT_2", GameAction.GET_FIRE_WORLD, Inventory.GET_FIRE_WORLD_GEMS.getGems(), 0);
					} else {
						promptToBuyGems("GET_FIRE_WORLD_INSUFFICIENT_GEMS_PROMPT_OFF_2");
					}
				}
			} else if (action == GameAction.GET_FIRE_WORLD) {
				// After buying, the gem shop screen is updated when MainObject has a
				// SceneGemsShopManager; otherwise the packs menu's ScenePacksManager enables the
				// world.
				ScenePrompt.closePrompt();
				GemShop.buyFireWorld();
				if (GameObject.Find("MainObject").GetComponent<SceneGemsShopManager>() != null) {
					GameObject.Find("MainObject").GetComponent<SceneGemsShopManager>().updateWorld(Inventory.GET_FIRE_WORLD_NAME, "Fire", false);
				} else {
					GameObject.Find("MainObject").GetComponent<ScenePacksManager>().enableWorld(Inventory.GET_FIRE_WORLD_NAME, "Fire");
				}
			} else if (action == GameAction.GET_ICE_WORLD_PROMPT) {
				if (GameFlow.gemShop.Contains(Inventory.GET_ICE_WORLD_NAME)) {
					ScenePrompt.prepareAndShowPromptGood("GET_WORLD_PROMPT_OFF_1", "GET_ICE_WORLD_PROMPT_OFF_2", GameAction.NONE, 0, 0);
				} else {
					if (Configs.getTotalCoins() >= Inventory.GET_ICE_WORLD_GEMS.getGems()) {
						ScenePrompt.prepareAndShowPromptGood("GET_WORLD_PROMPT_1", "GET_ICE_WORLD_PROMPT_2", GameAction.GET_ICE_WORLD, Inventory.GET_ICE_WORLD_GEMS.getGems(), 0);
					} else {
						promptToBuyGems("GET_ICE_WORLD_INSUFFICIENT_GEMS_PROMPT_OFF_2");
					}
				}
			} else if (action == GameAction.GET_ICE_WORLD) {
				ScenePrompt.closePrompt();
				GemShop.buyIceWorld();
				if (GameObject.Find("MainObject").GetComponent<SceneGemsShopManager>() != null) {
					GameObject.Find("MainObject").GetComponent<SceneGemsShopManager>().updateWorld(Inventory.GET_ICE_WORLD_NAME, "Ice", false);
				} else {
					GameObject.Find("MainObject").GetComponent<ScenePacksManager>().enableWorld(Inventory.GET_ICE_WORLD_NAME, "Ice");
				}
			} else if (action == GameAction.GET_LIGHTNING_WORLD_PROMPT) {
				if (GameFlow.gemShop.Contains(Inventory.GET_LIGHTNING_WORLD_NAME)) {
					ScenePrompt.prepareAndShowPromptGood("GET_WORLD_PROMPT_OFF_1", "GET_LIGHTNING_WORLD_PROMPT_OFF_2", GameAction.NONE, 0, 0);
				} else {
					if (Configs.getTotalCoins() >= Inventory.GET_LIGHTNING_WORLD_GEMS.getGems()) {
						ScenePrompt.prepareAndShowPromptGood("GET_WORLD_PROMPT_1", "GET_LIGHTNING_WORLD_PROMPT_2", GameAction.GET_LIGHTNING_WORLD, Inventory.GET_LIGHTNING_WORLD_GEMS.getGems(), 0);
					} else {
						promptToBuyGems("GET_LIGHTNING_WORLD_INSUFFICIENT_GEMS_PROMPT_OFF_2");
					}
				}
			} else if (action == GameAction.GET_LIGHTNING_WORLD) {
				ScenePrompt.closePrompt();
				GemShop.buyLightningWorld();
				if (GameObject.Find("MainObject").GetComponent<SceneGemsShopManager>() != null) {
					GameObject.Find("MainObject").GetComponent<SceneGemsShopManager>().updateWorld(Inventory.GET_LIGHTNING_WORLD_NAME, "Lightning", false);
				} else {
					GameObject.Find("MainObject").GetComponent<ScenePacksManager>().enableWorld(Inventory.GET_LIGHTNING_WORLD_NAME, "Lightning");
				}
			} else if (action == GameAction.GET_WATER_WORLD_PROMPT) {
				if (GameFlow.gemShop.Contains(Inventory.GET_WATER_WORLD_NAME)) {
					ScenePrompt.prepareAndShowPromptGood("GET_WORLD_PROMPT_OFF_1", "GET_WATER_WORLD_PROMPT_OFF_2", GameAction.NONE, 0, 0);
				} else {
					if (Configs.getTotalCoins() >= Inventory.GET_WATER_WORLD_GEMS.getGems()) {
						ScenePrompt.prepareAndShowPromptGood("GET_WORLD_PROMPT_1", "GET_WATER_WORLD_PROMPT_2", GameAction.GET_WATER_WORLD, Inventory.GET_WATER_WORLD_GEMS.getGems(), 0);
					} else {
					promptToBuyGems("GET_WATER_WORLD_INSUFFICIENT_GEMS_PROMPT_OFF_2");
				}
				}
			} else if (action == GameAction.GET_WATER_WORLD) {
				ScenePrompt.closePrompt();
				GemShop.buyWaterWorld();
				if (GameObject.Find("MainObject").GetComponent<SceneGemsShopManager>() != null) {
					GameObject.Find("MainObject").GetComponent<SceneGemsShopManager>().updateWorld(Inventory.GET_WATER_WORLD_NAME, "Water", false);
				} else {
					GameObject.Find("MainObject").GetComponent<ScenePacksManager>().enableWorld(Inventory.GET_WATER_WORLD_NAME, "Water");
				}
			// Anti-magnets
			} else if (action == GameAction.GET_SHIELD_ALL_PROMPT) {
				if (GameFlow.gemShop.Contains(Inventory.GET_SHIELD_ALL_NAME)) {
					ScenePrompt.prepareAndShowPromptGood("GET_SHIELD_ALL_PROMPT_OFF_1", "GET_SHIELD_ALL_PROMPT_OFF_2", GameAction.NONE, 0, 0);
				} else {
					// The shield price is a plain gem count, unlike the item objects used for
					// worlds.
					if (Configs.getTotalCoins() >= Inventory.GET_SHIELD_ALL_GEMS) {
						ScenePrompt.prepareAndShowPromptGood("GET_SHIELD_ALL_PROMPT_1", "GET_SHIELD_ALL_PROMPT_2", GameAction.GET_SHIELD_ALL, Inventory.GET_SHIELD_ALL_GEMS, 0);
					} else {
						promptToBuyGems("GET_SHIELD_ALL_INSUFFICIENT_GEMS_PROMPT_OFF_2");
					}
				}
			} else if (action == GameAction.GET_SHIELD_ALL) {
				ScenePrompt.closePrompt();
				// On success, the gem shop screen refreshes its shield entry. In the inventory
				// scene, the gem tag named after the shield item's id is animated away.
				if (GemShop.buyShieldAll()) {
					if (GameObject.Find("MainObject").GetComponent<SceneGemsShopManager>() != null) {
						GameObject.Find("MainObject").GetComponent<SceneGemsShopManager>().updateShieldAll(false);
					} else if (GameObject.Find("MainObject").GetComponent<SceneInventoryManager>() != null) {
						SceneUtils.animateAndHideObject(GameObject.Find("GemTag" + LevelObjectsInfos.getItemId(new LevelObjectShield(EEnergyType.UNDEFINED), false)), false, GameFlow.TOOLBAR_LAYER, true);
					}
				}
			} else if (action == GameAction.GET_TOOLBAR_ITEM) {
				ScenePrompt.closePrompt();
				// On success, the tagged extra toolbar item is animated out and detached, and the
				// slot that holds it is unblocked so it can be used.
				if (GemShop.buyToolbarItem(GameFlow.level)) {
					GameObject toolbarItem = GameObject.FindGameObjectWithTag("ExtraToolbarItem");

					SceneUtils.animateAndHideObject(toolbarItem, false, GameFlow.TOOLBAR_LAYER, true);
					Transform parentTransform = toolbarItem.transform.parent;
					parentTransform.GetComponent<SceneLevelMovableObject>().blocked = false;
					toolbarItem.transform.parent = null;
				}
			} else if (action == GameAction.SHOW_HINTS_PROMPT) {
				// The level buttons are restored to their direct actions before the prompt. The
				// retry series count is reset. The prompt offers buying a hint, or viewing the
				// hints already owned through its second action.
				SceneUtils.changeButton("ButtonInventory", GameAction.MENU_INVENTORY, false);
				SceneUtils.changeButton("ButtonRetry", GameAction.LEVEL_LOAD, false);
				SceneUtils.changeButton("ButtonBack", GameAction.BACK, false);
				SceneUtils.changeButton("ButtonFast", GameAction.LEVEL_FAST, false);
				SceneUtils.changeButton("ButtonPlay", GameAction.LEVEL_PLAY, false);
				int levelId = GameFlow.level.getLevelId();
				int packId = Levels.getPackId(levelId);
				Configs.resetRetrySerieCount();
				ScenePrompt.prepareAndShowPrompt("SHOW_HINTS_LEVEL_PROMPT_1", "SHOW_HINTS_LEVEL_PROMPT_2", GameAction.GET_HINTS_LEVEL, Inventory.GET_HINTS_GEMS[packId - 1].getGems(), 0, GameAction.SHOW_LEVEL_HINTS, 0, true, true);
			} else if (action == GameAction.GET_TIP) {
				// Back and retry ask for confirmation only once the level has started; before that
				// they act directly.
				SceneUtils.changeButton("ButtonInventory", GameAction.MENU_INVENTORY, false);
				SceneUtils.changeButton("ButtonFast", GameAction.LEVEL_FAST, false);
				SceneUtils.changeButton("ButtonPlay", GameAction.LEVEL_PLAY, false);
				Level level = GameFlow.level;
				if (level.hasStarted()) {
					SceneUtils.changeButton("ButtonRetry", GameAction.LEVEL_PAUSE_RETRY_PROMPT, false);
					SceneUtils.changeButton("ButtonBack", GameAction.LEVEL_PAUSE_BACK_PROMPT, false);
				} else {
					SceneUtils.changeButton("ButtonRetry", GameAction.LEVEL_LOAD, false);
					SceneUtils.changeButton("ButtonBack", GameAction.BACK, false);
				}
				
				// Solution id 0 means no hints exist for this level. Shown hints below the hint
				// count make a new hint available for purchase. Once all are shown, the hints are
				// displayed directly.
				int currentSolutionId = level.getCurrentSolutionId();
				int hintsCount = level.getHintsCount();
				int shownHints = Configs.getLevelSolutionHints(level.getLevelId(), level.getCurrentSolutionId());
				if (currentSolutionId == 0) {
					// No level solution hints available
					ScenePrompt.prepareAndShowPromptGood("SHOW_LEVEL_COMPLETE_PROMPT_1", "SHOW_LEVEL_COMPLETE_PROMPT_2", GameAction.NONE, 0, 0);
				} else if (shownHints < hintsCount) {
					int levelId = GameFlow.level.getLevelId();
					int packId = Levels.getPackId(levelId);
					int gems = Inventory.GET_HINTS_GEMS[packId - 1].getGems();
					
					if (Configs.getTotalCoins() >= gems) {
						ScenePrompt.prepareAndShowPrompt("GET_HINTS_LEVEL_PROMPT_1", "GET_HINTS_LEVEL_PROMPT_2", GameAction.GET_HINTS_LEVEL, gems, 0, GameAction.SHOW_LEVEL_HINTS, 0, true, true);
					} else {
						// When gems are short, the dismiss action of the buy-gems prompt still
						// shows the hints already owned.
						promptToBuyGems("GET_HINTS_LEVEL_INSUFFICIENT_GEMS_PROMPT_OFF_2", GameAction.SHOW_LEVEL_HINTS, true);
					}
				} else {
					GameObject.Find("MainObject").GetComponent<SceneLevelManager>().showHints();
				}
			} else if (action == GameAction.SHOW_LEVEL_HINTS) {
				ScenePrompt.closePrompt();
				GameObject.Find("MainObject").GetComponent<SceneLevelManager>().showHints();
			} else if (action == GameAction.GET_HINTS_LEVEL) {
				ScenePrompt.closePrompt();
				Level level = GameFlow.level;
				int hintsCount = level.getHintsCount();
				int shownHints = Configs.getLevelSolutionHints(level.getLevelId(), level.getCurrentSolutionId());
				// The hint count and the coins are checked again when the purchase is confirmed.
				// If either check fails, confirming only closes the prompt.
				if (shownHints < hintsCount) {
					int levelId = GameFlow.level.getLevelId();
					int packId = Levels.getPackId(levelId);
					int gems = Inventory.GET_HINTS_GEMS[packId - 1].getGems();
					
					if (Configs.getTotalCoins() >= gems) {
						GemShop.buyHint(level);
						GameObject.Find("MainObject").GetComponent<SceneLevelManager>().showHints();
					}
				}
			} else if (action == GameAction.LEVEL_PAUSE_GEM_PROMPT) {
			}
		} catch (System.Exception exception) {
			AnalyticsEvents.OnException(action, exception.Message);
		}

		// Runs after every dispatched action, even one that threw. This is how menu and level
		// actions reach their scenes.
		prepareNewScene(action, refId);
	}
	
	/// <summary>
	/// The next-level hand is moved to the hidden layer rather than destroyed, so it is not shown
	/// over the prompt.
	/// </summary>
	private static void hideHands() {
		GameObject hand = GameObject.Find("ButtonNextHand");
		if (hand != null) {
			SceneUtils.setLayer(hand, GameFlow.HIDDEN_LAYER);
		}
	}

    public static bool showDailyGift() {
		return getDailyGiftGems() > 0;
	}
	
	/// <summary>
	/// No gift is due without a stored last-launch date, or when it is not earlier than today.
	/// Otherwise ended levels since the baseline decide the amount. With 14 ended levels and a
	/// baseline of 9, diff is 5 and Inventory.getDailyGiftGems(5) is returned.
	/// </summary>
	private static int getDailyGiftGems() {
		string lastLaunch = Configs.getLastLaunch();
		if (lastLaunch == null || string.Empty.Equals(lastLaunch)) {
			return 0;
		}
		
		string today = System.DateTime.Now.ToString("yyyy-MM-dd");
		if (lastLaunch.CompareTo(today) < 0) {
			int levelsEndCount = Configs.getLevelsEndCount();
			int diff = levelsEndCount - Configs.getLaunchLevelsEndCount();
			if (levelsEndCount > 0 && diff > 0) {
				return Inventory.getDailyGiftGems(diff);
			}
		}
		
		return 0;
	}

	/// <summary>
	/// Reports a first launch when no last-launch date has been stored yet.
	/// </summary>
	public static bool isFirstLaunch() {
		string lastLaunch = Configs.getLastLaunch();
		if (lastLaunch == null || string.Empty.Equals(lastLaunch)) {
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Shortcut for the insufficient-gems form, dismissed with CLOSE_PROMPT.
	/// </summary>
	private static void promptToBuyGems(string line2) {
		promptToBuyGems(line2, GameAction.CLOSE_PROMPT, true);
	}
	
	/// <summary>
	/// Picks one of eight prompts from three inputs: whether IAPs exist, whether a full-screen ad
	/// is ready, and whether gems are short. line2 is used only when there are no IAPs, no ad and
	/// gems are short. gameActionOff is the dismiss action in each insufficient case and in the
	/// ad-only informational case.
	/// </summary>
	private static void promptToBuyGems(string line2, GameAction gameActionOff, bool insufficientGems) {
		bool iap = Constants.HAS_IAPS;
		
		bool ads = AdsManager.isFullScreenAdReady(false);
		
		if (iap) {
			if (!ads) {
				if (insufficientGems) {
					ScenePrompt.prepareAndShowPrompt("INSUFFICIENT_GEMS_PROMPT_1", "INSUFFICIENT_GEMS_BUY_MORE_PROMPT_2a", GameAction.PURCHASE_PACK, 0, 0, gameActionOff, 0, true, true);
				} else {
					ScenePrompt.prepareAndShowPrompt("GEMS_BUY_PROMPT_1a", "GEMS_BUY_PROMPT_2", GameAction.PURCHASE_PACK, 0, 0, GameAction.CLOSE_PROMPT, 0, true, true);
				}
			} else {
				if (insufficientGems) {
					ScenePrompt.prepareAndShowPrompt("INSUFFICIENT_GEMS_PROMPT_1", "INSUFFICIENT_GEMS_BUY_MORE_PROMPT_2b", GameAction.PURCHASE_PACK_AND_VIDEO, 0, 0, gameActionOff, 0, true, true);
				} else {
					ScenePrompt.prepareAndShowPrompt("GEMS_BUY_PROMPT_1b", "GEMS_BUY_PROMPT_2", GameAction.PURCHASE_PACK_AND_VIDEO, 0, 0, GameAction.CLOSE_PROMPT, 0, true, true);
				}
			}
		} else {
			if (!ads) {
				if (insufficientGems) {
					ScenePrompt.prepareAndShowPrompt("INSUFFICIENT_GEMS_PROMPT_OFF_1", line2, GameAction.NONE, 0, 0, gameActionOff, 0, false, true);
				} else {
					ScenePrompt.prepareAndShowPromptGood("SHOW_GEMS_INFO_PROMPT_1", "SHOW_GEMS_INFO_PROMPT_2", GameAction.CLOSE_PROMPT, 0, 0);
					GameObject button = GameObject.Find("ButtonOK");
					SceneUtils.prepareTransitions(button, true);
				}
			} else {
				if (insufficientGems) {
					// Without IAPs but with an ad ready, the prompt offers the video reward for
					// the levels finished so far.
					int gems = Inventory.getVideoRewardGems(Configs.getLevelsFinishedCount());
					ScenePrompt.prepareAndShowPrompt("INSUFFICIENT_GEMS_PROMPT_1", "LEVEL_END_SHOW_VIDEO_AD_PROMPT_3", GameAction.LEVEL_END_SHOW_VIDEO_AD, gems, 0, gameActionOff, 0, true, true);
				} else {
					int gems = Inventory.getVideoRewardGems(Configs.getLevelsFinishedCount());
					ScenePrompt.prepareAndShowPrompt("LEVEL_END_SHOW_VIDEO_AD_PROMPT_1", "LEVEL_END_SHOW_VIDEO_AD_PROMPT_2", GameAction.LEVEL_END_SHOW_VIDEO_AD, gems, 0, gameActionOff, 0, true, true);
				}
			}
		}
	}

	/// <summary>
	/// Puts back and retry on their confirmation actions. It also blanks every camera name on them,
	/// so processEvents finds no transition and runs the prompt action in place. Buttons already
	/// switched are left alone, so repeated calls do nothing.
	/// </summary>
	public static void changeBackRetryButtons() {
		GameObject button = GameObject.Find("ButtonBack");
		if (button.GetComponent<SceneObject>().action != GameAction.LEVEL_PAUSE_BACK_PROMPT) {
			button.GetComponent<SceneObject>().action = GameAction.LEVEL_PAUSE_BACK_PROMPT;
			CameraTransition[] cameraTranitions = button.GetComponents<CameraTransition>();
			foreach (CameraTransition cameraTransition in cameraTranitions) {
				cameraTransition.cameraName = string.Empty;
			}
		}
		
		button = GameObject.Find("ButtonRetry");
		if (button.GetComponent<SceneObject>().action != GameAction.LEVEL_PAUSE_RETRY_PROMPT) {
			button.GetComponent<SceneObject>().action = GameAction.LEVEL_PAUSE_RETRY_PROMPT;
			CameraTransition[] cameraTranitions = button.GetComponents<CameraTransition>();
			foreach (CameraTransition cameraTransition in cameraTranitions) {
				cameraTransition.cameraName = string.Empty;
			}
		}
	}

	/// <summary>
	/// Maps menu and level actions to scene names. In the first pass, while asyncOperation is null,
	/// it resets the pack or level state, sets ids from refId, clears pending events and records
	/// the scene name. In a later pass it loads the recorded scene and clears asyncOperation and
	/// the open prompt. For LEVEL_LOAD with refId 7, the first pass sets levelId 7 and records
	/// "Level", and the second loads it.
	/// </summary>
	private static void prepareNewScene(GameAction action, int refId) {
		try {
			string scene = null;

			// BACK is resolved again here for callers such as processEvents' transition path,
			// which pass the unresolved action.
			if (action == GameAction.BACK) {
				GameObject mainObject = GameObject.Find("MainObject");
				SceneObject sceneObject = mainObject.GetComponent<SceneObject>();
				if (sceneObject != null) {
					action = sceneObject.action;
					refId = sceneObject.refId;
				}
			}
			
			if (action == GameAction.MENU_MAIN) {
				scene = "MainMenu";
				// State is reset only in the first pass, so the second pass does not clear tips or
				// ids again just before loading.
				if (GameFlow.asyncOperation == null) {
					clearLevelTips();
					GameFlow.resetPack();
				}
			} else if (action == GameAction.MENU_PACKS) {
				scene = "PacksMenu";
				if (GameFlow.asyncOperation == null) {
					clearLevelTips();
					GameFlow.resetPack();
					GameFlow.packId = refId;
				}
			} else if (action == GameAction.MENU_INVENTORY) {
				scene = "InventoryMenu";
				if (GameFlow.asyncOperation == null) {
					clearLevelTips();
				}
			} else if (action == GameAction.MENU_INVENTORY_LEVELS) {
				scene = "InventoryMenu";
				if (GameFlow.asyncOperation == null) {
					clearLevelTips();
					// Opening the inventory from the levels menu clears the level id and keeps the
					// pack from refId.
					GameFlow.levelId = 0;
					GameFlow.packId = refId;
				}
			} else if (action == GameAction.MENU_GEMS_SHOP) {
				scene = "GemsMenu";
				if (GameFlow.asyncOperation == null) {
					clearLevelTips();
				}
			} else if (action == GameAction.MENU_LEVELS) {
				scene = "LevelsMenu";
				if (GameFlow.asyncOperation == null) {
					clearLevelTips();
					GameFlow.resetPack();
					GameFlow.packId = refId;
				}
			} else if (action == GameAction.LEVEL_LOAD) {
				scene = "Level";
				if (GameFlow.asyncOperation == null) {
					clearLevelTips();
					GameFlow.resetLevel();
					GameFlow.levelId = refId;
				}
			}
			
			if (scene != null) {
				if (GameFlow.asyncOperation == null) {
					EventsManager.clearEvents();
					GameFlow.asyncOperation = scene;
				} else {
					// The load is synchronous. Clearing prompt here makes the new scene start with
					// no prompt recorded.
					SceneManager.LoadScene(scene);
					GameFlow.asyncOperation = null;
					GameFlow.prompt = EPromptButtons.NONE;
				}
			}
		} catch (System.Exception exception) {
			AnalyticsEvents.OnException(action, exception.Message);
		}
	}
	
	/// <summary>
	/// Moves nameReset and its Halo to one of two fixed slots, chosen by the z of nameOther. If
	/// nameOther sits at z -1.75 (not below -2), the reset button goes to -2.85. If it sits at
	/// -2.85, the reset button goes to -1.75, so the two never share a slot.
	/// </summary>
	internal static void resetButtonPosition(string nameReset, string nameOther) {
		if (GameObject.Find(nameOther).transform.position.z >= -2) {
			GameObject.Find(nameReset).transform.position = new Vector3(4.85f, 0, -2.85f);
			GameObject.Find(nameReset + "Halo").transform.position = new Vector3(4.85f, 0, -2.85f);
		} else {
			GameObject.Find(nameReset).transform.position = new Vector3(4.85f, 0, -1.75f);
			GameObject.Find(nameReset + "Halo").transform.position = new Vector3(4.85f, 0, -1.75f);
		}
	}

	/// <summary>
	/// Shows one object and hides another; either name may be null. When both exist, the shown
	/// object first takes the hidden one's z, so it appears in the same slot.
	/// </summary>
	internal static void swapGameObjects(string nameEnable, string nameDisable, bool animate) {
		GameObject gameObjectEnable = nameEnable != null ? GameObject.Find(nameEnable) : null;
		GameObject gameObjectDisable = nameDisable != null ? GameObject.Find(nameDisable) : null;
		if (gameObjectEnable != null && gameObjectDisable != null) {
			Vector3 enableVector = gameObjectEnable.transform.position; ;
			Vector3 disableVector = gameObjectDisable.transform.position;
			gameObjectEnable.transform.position = new Vector3(enableVector.x, enableVector.y, disableVector.z);
		}
		SceneUtils.enableGameObject(gameObjectEnable, true, true, animate);
		SceneUtils.enableGameObject(gameObjectDisable, false, true, animate);
		if (!animate) {
			// Must align the parent rotation
			if (gameObjectEnable != null && gameObjectDisable != null) {
				// Without animation, the rotation is copied as well so the new button matches the
				// old one.
				gameObjectEnable.transform.rotation = gameObjectDisable.transform.rotation;
			}
		}
	}

    /// <summary>
    /// Takes the queued events in order. Each event is matched against every listener tagged
    /// EventListener, then handled by type. LEVEL_OK and LEVEL_NOK are only recorded in
    /// delayedAction. That action runs after the loop with GameFlow.levelId, once the queue has
    /// been cleared.
    /// </summary>
    public static void processEvents() {
		GameAction delayedAction = GameAction.NONE;

		try {
			System.Collections.Generic.List<GameEvent> events = EventsManager.getEvents();
						
			while (events.Count > 0) {
				GameEvent gameEvent = events[0];
				events.RemoveAt(0);
				
				// Listeners are looked up again for each event, because handling one event can
				// untag or disable them.
				GameObject[] eventListeners = GameObject.FindGameObjectsWithTag("EventListener");
				if (eventListeners != null) {
					bool hintUsed = false;
					bool newHintShown = false;
					bool soundPlayed = false;
					for (int i=0; i < eventListeners.Length; i++) {
						GameObject eventListener = eventListeners[i];
						// The null check skips destroyed objects, and the tag check skips objects
						// retagged since the lookup.
						if (eventListener == null || !"EventListener".Equals(eventListener.gameObject.tag)) {
							continue;
						}
						
						ObjectBlocking objectBlocking = eventListeners[i].GetComponent<ObjectBlocking>();
						if (objectBlocking != null) {
							bool visible = objectBlocking.isEnable();
							
							// Events that show something should disable old event that were already in place
							if (gameEvent.getType() == EEventType.SKIP && !hintUsed && visible) {
								objectBlocking.setEnabled(false);
								hintUsed = true;
								if (objectBlocking.startEvent == EEventType.SKIP) {
									objectBlocking.gameObject.tag = "Untagged";
								}
								soundPlayed = true;
							}
							
							// Some level hints need to be ignored until the level starts
							bool ignoreEvent = false;
							// Before the level starts, a SKIP is treated as a match for listeners
							// waiting on SKIP_UNTIL_LEVEL_START.
							if (GameFlow.level != null && !GameFlow.level.hasStarted() && gameEvent.getType() == EEventType.SKIP && objectBlocking.startEvent == EEventType.SKIP_UNTIL_LEVEL_START) {
								ignoreEvent = true;
							}
							
							if (ignoreEvent || objectBlocking.equalsEvent(gameEvent)) {
								// At most one hidden matching hint is shown per event, with its
								// animation restarted. A single tip sound then plays for the whole
								// event.
								if (!visible && !newHintShown) {
									newHintShown = true;
									objectBlocking.resetAnimation(true);
									objectBlocking.setEnabled(true);
									soundPlayed = true;
								}
							}
						} else {
							// Listeners without ObjectBlocking only react to SKIP, through their
							// enable/disable component's reset.
							if (gameEvent.getType() == EEventType.SKIP) {
								SceneObjectEnableDisable sceneObjectEnableDisable = eventListeners[i].GetComponent<SceneObjectEnableDisable>();
								if (sceneObjectEnableDisable != null) {
									sceneObjectEnableDisable.reset();
								}
							}
						}
					}
					
					if (soundPlayed) {
						GameManager.getGameManager().PlaySound(GameSound.LEVEL_TIP);
					}
				}
				
				if (gameEvent.getType() == EEventType.SKIP) {
					GameObject mainObject = GameObject.Find("MainObject");
					SceneInventoryManager sceneInventoryManager = mainObject.GetComponent<SceneInventoryManager>();
					if (sceneInventoryManager != null) {
						sceneInventoryManager.deselectObject(null);
					}
				} else if (gameEvent.getType() == EEventType.LEVEL_OK) {
					delayedAction = GameAction.LEVEL_END_OK;
				} else if (gameEvent.getType() == EEventType.LEVEL_NOK) {
					delayedAction = GameAction.LEVEL_END_NOK;
				} else if (gameEvent.getType() == EEventType.LEVEL_DAMAGE) {
					GameObject screenFader = GameObject.Find("ScreenFader");
					CameraFade cameraFade = screenFader.GetComponent<CameraFade>();
					cameraFade.StartRed();
				} else if (gameEvent.getType() == EEventType.LEVEL_REFILL) {
					GameObject screenFader = GameObject.Find("ScreenFader");
					CameraFade cameraFade = screenFader.GetComponent<CameraFade>();
					cameraFade.StartGreen();
				} else if (gameEvent.getType() == EEventType.LEVEL_HIT) {
					GameObject screenFader = GameObject.Find("ScreenFader");
					CameraFade cameraFade = screenFader.GetComponent<CameraFade>();
					cameraFade.StartWhite();
				} else if (gameEvent.getType() == EEventType.SCENE_OBJECT_PRESSED) {
					// Only an enabled SceneObject is handled. Its values are copied so
					// objectPressed can rewrite them. The rewrite is stored on the button only
					// when objectPressed returns true, and only then are camera transitions
					// considered. On false, the rewritten action runs once and the button stays
					// unchanged.
					SceneEvent sceneEvent = (SceneEvent) gameEvent;
					GameObject source = sceneEvent.getSource();
					SceneObject sceneObject = source.GetComponent<SceneObject>();
					
					if (sceneObject != null && sceneObject.enabled) {
						bool cameraTransition = false;
						GameActionValues gameActionValues = new GameActionValues();
						gameActionValues.action = sceneObject.action;
						gameActionValues.refId = sceneObject.refId;
						gameActionValues.sound = sceneObject.sound;
						
						if (objectPressed(source, gameActionValues)) {
							sceneObject.action = gameActionValues.action;
							sceneObject.refId = gameActionValues.refId;
							sceneObject.sound = gameActionValues.sound;
							CameraTransition[] cameraTranitions = source.GetComponents<CameraTransition>();
							if (cameraTranitions != null && cameraTranitions.Length > 0) {
								for (int i=0; i < cameraTranitions.Length; i++) {
									CameraTransition srcCameraTransition = cameraTranitions[i];
									// Each transition's cameraName reads "Camera" or
									// "Camera,Relative". Empty names and names starting with
									// "Ignore" are skipped.
									string[] definitions = srcCameraTransition.cameraName.Split(',');
									string cameraName = definitions[0];
									if (string.Empty.Equals(cameraName) || cameraName.StartsWith("Ignore")) {
										continue;
									}
									
									cameraTransition = true;
									bool relative = false;
									if (definitions.Length > 1) {
										relative = "Relative".Equals(definitions[1]);
									}
									GameObject gameObject = GameObject.Find(cameraName);
									if (gameObject == null) {
										continue;
									}
									
									Vector3 transitionPosition = srcCameraTransition.endPosition;
									if (relative) {
										// A relative end position is offset by the camera's x and
										// z, and y is kept. An end of (2,10,3) with the camera at
										// (5,0,-1) gives (7,10,2).
										transitionPosition = new Vector3(srcCameraTransition.endPosition.x + gameObject.transform.position.x, srcCameraTransition.endPosition.y, srcCameraTransition.endPosition.z + gameObject.transform.position.z);
									}
									
									CameraTransition camTransition = gameObject.GetComponent<CameraTransition>();
									if (camTransition != null) {
										// The camera's own transition is disabled and a copy of
										// the button's transition is added to the camera.
										// ZoomOrtho is tested before Zoom, and only the ortho copy
										// takes endSize. A camera without a CameraTransition gets
										// no copy.
										camTransition.enabled = false;
										
										// Copying
										if (srcCameraTransition is CameraTransitionZoomOrtho) {
											CameraTransitionZoomOrtho camTransitionCopy = gameObject.AddComponent<CameraTransitionZoomOrtho>();
											camTransitionCopy.animationDelta = srcCameraTransition.animationDelta;
											camTransitionCopy.endPosition = transitionPosition;
											camTransitionCopy.endSize = ((CameraTransitionZoomOrtho)srcCameraTransition).endSize;
										} else if (srcCameraTransition is CameraTransitionZoom) {
											CameraTransitionZoom camTransitionCopy = gameObject.AddComponent<CameraTransitionZoom>();
											camTransitionCopy.animationDelta = srcCameraTransition.animationDelta;
											camTransitionCopy.endPosition = transitionPosition;
										}
									}
								}
							}
						}

						// On a transition, the press is saved, sounds play, the screen and audio
						// fade out and the level pauses. The first pass of prepareNewScene then
						// records the scene. CAMERA_TRASITION_ENDED later replays the saved press.
						if (cameraTransition) {
							EventsManager.transitionEvent = sceneEvent;
							// The sound check uses the press's own sound, but the fixed click and
							// transition sounds are played.
							if (gameActionValues.sound != GameSound.NONE) {
								GameManager.getGameManager().PlaySound(GameSound.BUTTON_NORMAL);
								GameManager.getGameManager().PlaySound(GameSound.BUTTON_TRANSITION);
							}
							
							updateCameras();
							GameObject screenFader = GameObject.Find("ScreenFader");
							screenFader.GetComponent<CameraFade>().StartEnding();
							// Does not work if true!! so is false now...
							bool withLoop = false;
							screenFader.GetComponent<SceneAudioFader>().StartFadeOut(withLoop);
							if (GameFlow.level != null) {
								GameFlow.level.setPaused(true);
							}
							prepareNewScene(gameActionValues.action, gameActionValues.refId);
						} else {
							performAction(source, gameActionValues.action, gameActionValues.refId, gameActionValues.sound);
						}
					}
				} else if (gameEvent.getType() == EEventType.LEVEL_OBJECT_ACTIVATED) {
					continue;
				} else if (gameEvent.getType() == EEventType.CAMERA_TRASITION_ENDED && EventsManager.transitionEvent != null) {
					GameEvent sceneEventSaved = EventsManager.transitionEvent;
					EventsManager.transitionEvent = null;
					if (sceneEventSaved.getType() == EEventType.SCENE_OBJECT_PRESSED) {
						SceneEvent sceneEvent = (SceneEvent) sceneEventSaved;
						GameObject source = sceneEvent.getSource();
						SceneObject sceneObject = source.GetComponent<SceneObject>();
						// The replayed press has its sound cleared, so the click is not repeated.
						// performAction then runs prepareNewScene again, this time as the loading
						// pass.
						sceneObject.sound = GameSound.NONE;
						performAction(sceneObject);
					}
				}
			}

			// Must ensure that only new events are raised
			EventsManager.clearEvents();

			if (delayedAction == GameAction.NONE) {
				// Leave in case a new event was raised
				return;
			}
		} catch (System.Exception exception) {
			AnalyticsEvents.OnException(delayedAction, exception.Message);
		}
		
		// Reached when an end-of-level event was seen or an exception was caught. The level end
		// runs with the current level id.
		performAction(delayedAction, GameFlow.levelId, GameSound.NONE);
	}
	
	/// <summary>
	/// Rewrites a press before it runs. For NEXT_LEVEL and LEVEL_END_BACK, the first press of a
	/// level end can be diverted to a single end-of-level prompt; later checks override earlier
	/// ones. The order is pub, then social, then rate, then video ad, so a ready ad wins. The
	/// prompt case returns false so the button keeps its action. The ignore flag lets the next
	/// press go on.
	/// </summary>
	private static bool objectPressed(GameObject go, GameActionValues gav) {
		if (gav.action == GameAction.NEXT_LEVEL || gav.action == GameAction.LEVEL_END_BACK) {
			int levelId = GameFlow.level.getLevelId();
			
			SceneLevelManager sceneLevelManager = GameObject.Find("MainObject").GetComponent<SceneLevelManager>();
			if (!sceneLevelManager.getIgnoreNextLevelPrompt()) {
				sceneLevelManager.setIgnoreNextLevelPrompt(true);
				bool prompt = false;
				if (ScenePromptManager.isToShowPub(GameFlow.level.isEndedSuccess())) {
					gav.action = GameAction.SHOW_PUB;
					prompt = true;
				}
				if (ScenePromptManager.isToShowLevelEndSocialMedia(GameFlow.level)) {
					if (Configs.isFacebookAlreadyLiked()) {
						gav.action = GameAction.SHOW_FACEBOOK_SHARE_PROMPT;
					} else {
						gav.action = GameAction.SHOW_FACEBOOK_LIKE_PROMPT;
					}
					prompt = true;
				}
				if (ScenePromptManager.isToShowLevelEndRate(GameFlow.level.isEndedSuccess())) {
					gav.action = GameAction.SHOW_RATE_PROMPT;
					prompt = true;
				}
				if (GameFlow.level.getLevelId() >= Levels.FIRST_VIDEO_ADS_PROMPT_LEVEL && AdsManager.isFullScreenAdReady(true)) {
					gav.action = GameAction.LEVEL_END_SHOW_VIDEO_AD_PROMPT;
					prompt = true;
				}
				if (prompt) {
					return false;
				}
			}
			
			int nextId = Levels.getNextLevelId(levelId);
			int packId = Levels.getPackId(levelId);
			int nextPackId = Levels.getPackId(nextId);
			bool onlyAvailableInFuture = Levels.onlyAvailableInFutureUpdate(nextId);
			// Moving on requires NEXT_LEVEL, a finished current level, and a next level that is
			// not held for a future update. All other cases, including LEVEL_END_BACK, return to
			// this pack's levels menu.
			if (gav.action == GameAction.NEXT_LEVEL && !onlyAvailableInFuture && Configs.isLevelFinished(levelId)) {
				// Within a pack, a finished next level leads back to the levels menu, and a free
				// or bought next level loads directly. Level 10 finished, with an unfinished level
				// 11 needing 0 gems, becomes LEVEL_LOAD with refId 11. Unaffordable gems open the
				// locked-level prompt, returning false. A next level in a new pack opens the packs
				// menu.
				if (packId == nextPackId) {
					if (Configs.isLevelFinished(nextId)) {
						gav.action = GameAction.MENU_LEVELS;
						gav.refId = Levels.getPackId(levelId);
						SceneUtils.prepareTransitions(go, false);
						
						return true;										
					} else {
						int gems = sceneLevelManager.getNextLevelGemsNeeded();
						if (gems > 0) {
							if (Configs.getTotalCoins() >= gems) {
								if (GemShop.buyLevel(nextId)) {
									gav.action = GameAction.LEVEL_LOAD ;
									gav.refId = nextId;
									SceneUtils.prepareTransitions(go, false);
									
									return true;										
								}
							} else {
								gav.action = GameAction.SHOW_LEVEL_LOCKED_PROMPT;
								
								return false;										
							}
						} else {
							gav.action = GameAction.LEVEL_LOAD;
							gav.refId = nextId;
							SceneUtils.prepareTransitions(go, false);
							
							return true;										
						}
					}
				} else {
					gav.action = GameAction.MENU_PACKS;
					SceneUtils.prepareTransitions(go, false);
					
					return true;										
				}
			} else {
				gav.action = GameAction.MENU_LEVELS;
				gav.refId = Levels.getPackId(levelId);
				SceneUtils.prepareTransitions(go, false);
				
				return true;										
			}
		} else if (gav.action == GameAction.CLOSE_PROMPT) {
			// CLOSE_PROMPT returns false, so it never rewrites the button or starts a camera
			// transition; every other action returns true.
			return false;										
		}
		
		return true;										
	}
	
	/// <summary>
	/// Registers the three named cameras with the game manager; a camera missing from the scene is
	/// registered as null.
	/// </summary>
	public static void updateCameras() {
		updateCamera("MainCamera");
		updateCamera("ToolbarCamera");
		updateCamera("DynamicCamera");
	}

	/// <summary>
	/// Only inside a level, every listener that starts on SKIP or SCENE_LOAD is switched off for
	/// good. Its start event becomes NONE and it is untagged, so processEvents never finds or shows
	/// it again.
	/// </summary>
	private static void clearLevelTips() {
		if (GameFlow.level != null) {
			GameObject[] eventListeners = GameObject.FindGameObjectsWithTag("EventListener");
			if (eventListeners != null) {
				for (int i=0; i < eventListeners.Length; i++) {
					GameObject eventListener = eventListeners[i];
					ObjectBlocking objectBlocking = eventListener.GetComponent<ObjectBlocking>();
					if (objectBlocking != null) {
						if (objectBlocking.startEvent == EEventType.SKIP || objectBlocking.startEvent == EEventType.SCENE_LOAD) {
							objectBlocking.startEvent = EEventType.NONE;
							objectBlocking.gameObject.tag = "Untagged";
							objectBlocking.setEnabled(false);
						}
						
					}
				}
			}
		}
	}
	
	private static void updateCamera(string name) {
		GameObject cameraObject = GameObject.Find(name);
		GameManager.getGameManager().setCamera(cameraObject != null ? cameraObject.GetComponent<Camera>() : null, name);
	}
 }

}
