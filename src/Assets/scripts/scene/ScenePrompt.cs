/*
 * Shows and hides a modal prompt made of scene objects found by name or by the "Prompt" tag.
 * prepareAndShowPrompt fills the two text lines, colours them, sets the OK button's action,
 * records the level's pause state and picks a button layout. It then calls showPrompt, and
 * showHidePromptAux moves each prompt object onto the main or the hidden layer. closePrompt runs
 * the same path with EPromptButtons.NONE and resumes the level only if the prompt paused it.
 * GameFlow.prompt, levelAlreadyPausedOnPrompt and wasFast carry this state between the show and
 * close calls, and materials and halo prefabs are loaded lazily into static fields.
 */
using model;
using UnityEngine;

namespace scene
{
	public class ScenePrompt
	{
		/// <summary>
		/// Token in either text line that is replaced by model.Runtime.STORE_NAME through
		/// addKeyValue.
		/// </summary>
		private static readonly string STORE_KEY = "#STORE#";
		/// <summary>
		/// Button materials loaded from Resources the first time showHidePromptAux needs them and
		/// reused afterwards; each is null until then.
		/// </summary>
		private static Material matOK;
		private static Material matVideo;
		private static Material matRate;
		private static Material matSocial;
		/// <summary>
		/// Halo prefab transforms, cached the same way as the button materials.
		/// </summary>
		private static Transform haloGreen;
		private static Transform haloBlue;
		private static Transform haloYellow;
		/// <summary>
		/// Materials for good (reward) and bad text, loaded by updatePrompt only when that colour
		/// is first needed.
		/// </summary>
		private static Material goodMaterial;
		private static Material badMaterial;
		
		/// <summary>
		/// Green-text shortcut that treats both lines as keys, closes with CLOSE_PROMPT on NOK and
		/// passes refId 0.
		/// </summary>
		public static void prepareAndShowPromptGood(string line1Key, string line2Key, GameAction gameAction, int gems, int hints = 0)
		{
			prepareAndShowPrompt(line1Key, line2Key, gameAction, gems, hints, GameAction.CLOSE_PROMPT, 0, true, true);
		}
		public static void prepareAndShowPromptGood(string line1Key, string line2Key, GameAction gameAction, int gems, int hints, bool linesAreKeys)
		{
			prepareAndShowPrompt(line1Key, line2Key, gameAction, gems, hints, GameAction.CLOSE_PROMPT, 0, true, linesAreKeys);
		}
		/// <summary>
		/// Red-text shortcut; gems and hints default to 0 here, unlike the good variant where gems
		/// is required.
		/// </summary>
		public static void prepareAndShowPromptBad(string line1Key, string line2Key, GameAction gameAction, int gems = 0, int hints = 0)
		{
			prepareAndShowPrompt(line1Key, line2Key, gameAction, gems, hints, GameAction.CLOSE_PROMPT, 0, false, true);
		}
		public static void prepareAndShowPromptBad(string line1Key, string line2Key, GameAction gameAction, int gems, int hints, bool linesAreKeys)
		{
			prepareAndShowPrompt(line1Key, line2Key, gameAction, gems, hints, GameAction.CLOSE_PROMPT, 0, false, linesAreKeys);
		}
		/// <summary>
		/// refId is stored on the OK button, and gameActionOff becomes the NOK button's action in
		/// showHidePromptAux.
		/// </summary>
		public static void prepareAndShowPrompt(string line1, string line2, GameAction gameAction, int gems, int hints, GameAction gameActionOff, int refId, bool good, bool linesAreKeys)
		{
			GameObject object1 = GameObject.Find("Prompt1");
			GameObject object2 = GameObject.Find("Prompt2");
			// If either text object is missing from the scene, nothing is shown and no flow state
			// changes.
			if (object1 == null || object2 == null) {
				return;
			}
			Object3DText object3dtext1 = object1.GetComponent<Object3DText>();
			Object3DText object3dtext2 = object2.GetComponent<Object3DText>();
			// The same two objects are reused by every prompt, so the unused field is cleared so
			// that a key or text from the previous prompt does not remain.
			if (linesAreKeys) {
				object3dtext1.textKey = line1;
				object3dtext2.textKey = line2;
				object3dtext1.text = string.Empty;
				object3dtext2.text = string.Empty;
			} else {
				object3dtext1.textKey = string.Empty;
				object3dtext2.textKey = string.Empty;
				object3dtext1.text = line1;
				object3dtext2.text = line2;
			}
			object3dtext1.addKeyValue(STORE_KEY, model.Runtime.STORE_NAME);
			object3dtext2.addKeyValue(STORE_KEY, model.Runtime.STORE_NAME);
			// ButtonOK is assumed to exist; unlike Prompt1 and Prompt2 it is not null-checked.
			SceneObject buttonOKSceneObject = GameObject.Find("ButtonOK").GetComponent<SceneObject>();
			buttonOKSceneObject.action = gameAction;
			buttonOKSceneObject.refId = refId;
			
			bool purchasePack = gameAction == GameAction.PURCHASE_PACK || gameAction == GameAction.PURCHASE_PACK_AND_VIDEO || gameAction == GameAction.LEVEL_END_SHOW_VIDEO_AD;
			bool goodPrompt1 = purchasePack && "INSUFFICIENT_GEMS_PROMPT_1".Equals(line1) ? false : good;
			updatePrompt(object3dtext1, goodPrompt1);
			updatePrompt(object3dtext2, good);
			// Start is called again so the texts rebuild with the new key, text and material.
			object3dtext1.Start();
			object3dtext2.Start();
			
			// The pause state is recorded only when no prompt is already open, so a prompt opened
			// over another keeps the first record. It defaults to "already paused" and becomes
			// false only for a running level, which is the only case where closePrompt resumes
			// play and restores the speed flag.
			if (GameFlow.prompt == EPromptButtons.NONE && GameFlow.level != null) {
				GameFlow.levelAlreadyPausedOnPrompt = true;
				if (GameFlow.level.hasStarted() && !GameFlow.level.isEnded() && !GameFlow.level.isPaused()) {
					GameFlow.levelAlreadyPausedOnPrompt = false;
					GameFlow.wasFast = GameFlow.fast;
				}
			}
			
			// The first matching branch wins, so CLOSE_PROMPT gives a lone OK even when gems > 0.
			// NONE shows only NOK, and PURCHASING or PLEASE_WAIT use INFO, which hides both
			// buttons. Example: gems=5, hints=0 and PURCHASE_SMALL_PACK skip the earlier tests and
			// reach the gems > 0 OK_NOK branch.
			if (gameAction == GameAction.NONE) {
				showPrompt(gems, hints, gameAction, EPromptButtons.NOK, gameActionOff);
			} else if (gameAction == GameAction.PURCHASING || gameAction == GameAction.PLEASE_WAIT) {
				showPrompt(gems, hints, gameAction, EPromptButtons.INFO, gameActionOff);
			} else if (gameAction == GameAction.CLOSE_PROMPT) {
				showPrompt(gems, hints, gameAction, EPromptButtons.OK, gameActionOff);
				SceneUtils.prepareTransitions(GameObject.Find("ButtonOK"), true);
			} else if (hints > 0 && gameAction != GameAction.LEVEL_END_SHOW_VIDEO_AD) {
				showPrompt(gems, hints, gameAction, EPromptButtons.OK, gameActionOff);
				SceneUtils.prepareTransitions(GameObject.Find("ButtonOK"), false);
			} else if (gems > 0 && (gameAction == GameAction.CLAIM_DAILY_GIFT || gameAction == GameAction.CLOSE_PROMPT_AND_UPDATE_GEMS)) {
				showPrompt(gems, hints, gameAction, EPromptButtons.OK, gameActionOff);
				SceneUtils.prepareTransitions(GameObject.Find("ButtonOK"), true);
			} else if (gems > 0 && gameAction != GameAction.CLAIM_DAILY_GIFT) {
				showPrompt(gems, hints, gameAction, EPromptButtons.OK_NOK, gameActionOff);
				SceneUtils.prepareTransitions(GameObject.Find("ButtonOK"), true);
			} else if (gameAction == GameAction.RATE_AND_CLOSE_PROMPT || gameAction == GameAction.FACEBOOK_SHARE_AND_CLOSE_PROMPT
			            || gameAction == GameAction.FACEBOOK_LIKE_AND_CLOSE_PROMPT || gameAction == GameAction.VALIDATE_CODE) {
				showPrompt(gems, hints, gameAction, EPromptButtons.OK_NOK, gameActionOff);
				SceneUtils.prepareTransitions(GameObject.Find("ButtonOK"), true);
			} else {
				showPrompt(gems, hints, gameAction, EPromptButtons.OK_NOK, gameActionOff);
				SceneUtils.prepareTransitions(GameObject.Find("ButtonOK"), false);
			} 
			
			// Pausing happens after the prompt is laid out and only for a level that is running.
			if (GameFlow.level != null && GameFlow.level.hasStarted() && !GameFlow.level.isEnded() && !GameFlow.level.isPaused()) {
				GameFlow.level.setPaused(true);
			}
		}
		
		/// <summary>
		/// Resumes only when the prompt paused a running level; a level that was already paused or
		/// not yet running stays as it was.
		/// </summary>
		public static void closePrompt()
		{
			hidePrompt();
			if (GameFlow.level != null && GameFlow.level.hasStarted() && !GameFlow.levelAlreadyPausedOnPrompt) {
				GameFlow.level.setPaused(false);
				GameFlow.fast = GameFlow.wasFast;
			}
			hideInputField();
		}
		/// <summary>
		/// The input field is moved five screen heights up rather than deactivated.
		/// </summary>
		public static void hideInputField()
		{
			GameObject inputField = GameObject.Find("InputField");
			if (inputField != null) {
				RectTransform rectTransform = inputField.GetComponent<RectTransform>();
				rectTransform.localPosition = new Vector3(0f, Screen.height * 5f, 0f);
			}
		}
		
		/// <summary>
		/// Resets rotation, scale and every ObjectAnimator so an earlier prompt's animation does
		/// not carry over, then applies the colour. Only materials[0] is replaced.
		/// </summary>
		private static void updatePrompt(Object3DText o, bool good)
		{
			if (good && goodMaterial == null) {
				goodMaterial = Resources.Load("Materials/Good", typeof(Material)) as Material;
			}
			if (!good && badMaterial == null) {
				badMaterial = Resources.Load("Materials/Bad", typeof(Material)) as Material;
			}
			o.transform.rotation = Quaternion.identity;
			o.transform.localScale = Vector3.one;
			ObjectAnimator[] animators = o.GetComponents<ObjectAnimator>();
			foreach (ObjectAnimator animator in animators) {
				animator.ResetAnimation(true);
			}
			o.materials[0] = good ? goodMaterial : badMaterial;
		}
		
		/// <summary>
		/// GameFlow.prompt must be set before showHidePromptAux, because that method reads it to
		/// decide the layers and which buttons to hide.
		/// </summary>
		private static void showPrompt(int gems, int hints, GameAction action, EPromptButtons buttons, GameAction actionOff)
		{
			GameFlow.prompt = buttons;
			showHidePromptAux(gems, hints, action, actionOff);
			if (action == GameAction.PURCHASE_PACK || action == GameAction.PURCHASE_PACK_AND_VIDEO) {
				AdsManager.showBanner();
			}
		}
		/// <summary>
		/// Setting NONE makes showHidePromptAux hide every prompt object. Passing CLOSE_PROMPT as
		/// actionOff resets the NOK button's action.
		/// </summary>
		private static void hidePrompt()
		{
			GameFlow.prompt = EPromptButtons.NONE;
			showHidePromptAux(0, 0, GameAction.NONE, GameAction.CLOSE_PROMPT);
			AdsManager.hideBannerIfSceneDoesntAllow();
		}
	
		/// <summary>
		/// Each "Prompt"-tagged object except the root starts with the main layer when shown or the
		/// hidden layer otherwise, and its name then selects the overrides below.
		/// </summary>
		private static void showHidePromptAux(int gems, int hints, GameAction action, GameAction actionOff)
		{
			GameObject[] promptObjects = GameObject.FindGameObjectsWithTag("Prompt");
			GameObject mainCamera = GameObject.Find("MainCamera");
			EPromptButtons prompt = GameFlow.prompt;
			int layer = prompt != EPromptButtons.NONE ? GameFlow.MAIN_LAYER : GameFlow.HIDDEN_LAYER;
			bool show = layer != GameFlow.HIDDEN_LAYER;
			GameObject promptObject = GameObject.Find("Prompt");
			// The root is shifted by 100 units on y: down on show only if it sits at or above 90,
			// and up on hide only if it sits at or below 90. Repeated shows or hides therefore do
			// not move it twice. Example: y=100 moves to 0 on show, and a second show leaves it at
			// 0.
			if (show && promptObject != null && promptObject.transform.position.y >= 90f) {
				promptObject.transform.position += new Vector3(0f, -100f, 0f);
			} else if (!show && promptObject != null && promptObject.transform.position.y <= 90f) {
				promptObject.transform.position += new Vector3(0f, 100f, 0f);
			}
			
			Material buttonMaterial = null;
			Transform haloTrans = null;
			// Video and social actions get a blue halo, rate gets a star with a yellow halo, and
			// every other action gets the OK material with a green halo. When hiding, both values
			// stay null and are still assigned to ButtonOK below.
			if (show)
			{
				if (action == GameAction.LEVEL_END_SHOW_VIDEO_AD) {
					if (matVideo == null) {
						matVideo = Resources.Load("Materials/ButtonVideo", typeof(Material)) as Material;
					}
					buttonMaterial = matVideo;
					if (haloBlue == null) {
						haloBlue = (Resources.Load("Prefabs/ObjectHaloBlue") as GameObject).transform;
					}
					haloTrans = haloBlue;
				} else if (action == GameAction.RATE_AND_CLOSE_PROMPT) {
					if (matRate == null) {
						matRate = Resources.Load("Materials/ButtonStar", typeof(Material)) as Material;
					}
					buttonMaterial = matRate;
					if (haloYellow == null) {
						haloYellow = (Resources.Load("Prefabs/ObjectHaloYellow") as GameObject).transform;
					}
					haloTrans = haloYellow;
				} else if (action == GameAction.FACEBOOK_SHARE_AND_CLOSE_PROMPT || action == GameAction.FACEBOOK_LIKE_AND_CLOSE_PROMPT) {
					if (matSocial == null) {
						matSocial = Resources.Load("Materials/ButtonSocialMedia", typeof(Material)) as Material;
					}
					buttonMaterial = matSocial;
					if (haloBlue == null) {
						haloBlue = (Resources.Load("Prefabs/ObjectHaloBlue") as GameObject).transform;
					}
					haloTrans = haloBlue;
				} else {
					if (matOK == null) {
						matOK = Resources.Load("Materials/ButtonOK", typeof(Material)) as Material;
					}
					buttonMaterial = matOK;
					if (haloGreen == null) {
						haloGreen = (Resources.Load("Prefabs/ObjectHaloGreen") as GameObject).transform;
					}
					haloTrans = haloGreen;
				}
			}

			// Asked once per call and passed to every pack object.
			bool hasIAPs = GameManager.getGameManager().getIAPManager().hasIAPs();
			for (int i = 0; i < promptObjects.Length; i++)
			{
				GameObject gameObject = promptObjects[i];
				if ("Prompt".Equals(gameObject.name))
					continue;
				int objectLayer = layer;
				
				// ButtonOK is hidden for pack purchases and for the NONE, INFO and NOK layouts;
				// otherwise it gets the material and halo chosen above.
				if ("ButtonOK".Equals(gameObject.name)) {
					if (action == GameAction.PURCHASE_PACK || action == GameAction.PURCHASE_PACK_AND_VIDEO) {
						objectLayer = GameFlow.HIDDEN_LAYER;
					} else {
						bool hide = prompt == EPromptButtons.NONE || prompt == EPromptButtons.INFO || prompt == EPromptButtons.NOK;
						if (hide) {
							objectLayer = GameFlow.HIDDEN_LAYER;
						}
						ObjectAnimator animator = gameObject.GetComponent<ObjectAnimator>();
						animator.Finish();
						animator.animationStep = 500;
						gameObject.GetComponent<MeshRenderer>().material = buttonMaterial;
						gameObject.GetComponent<ObjectHalo>().halo = haloTrans;
						// Awake is called again so the halo is set up with the new transform.
						gameObject.GetComponent<ObjectHalo>().Awake();
					}
				} else if ("ButtonNOK".Equals(gameObject.name)) {
					if (action == GameAction.PURCHASE_PACK || action == GameAction.PURCHASE_PACK_AND_VIDEO) {
						objectLayer = GameFlow.HIDDEN_LAYER;
					} else {
						// ButtonNOK takes the off action and is hidden for the NONE, INFO and OK
						// layouts.
						gameObject.GetComponent<SceneObject>().action = actionOff;
						bool hide = prompt == EPromptButtons.NONE || prompt == EPromptButtons.INFO || prompt == EPromptButtons.OK;
						if (hide) {
							objectLayer = GameFlow.HIDDEN_LAYER;
						}
						ObjectAnimator animator = gameObject.GetComponent<ObjectAnimator>();
						animator.Finish();
						Vector3 oldPosition = gameObject.transform.localPosition;
						float px = System.Math.Abs(oldPosition.x);
						// Abs makes the move idempotent: x is mirrored to the negative side only
						// for OK_NOK. Example: x=1.5 becomes -1.5 with OK_NOK and stays 1.5 with a
						// lone NOK.
						gameObject.transform.localPosition = new Vector3(prompt == EPromptButtons.OK_NOK ? -px : px, oldPosition.y, oldPosition.z);
						animator.animationStep = 0;
						animator.Start();
					}
				} else if ("PromptCoinsTitle".Equals(gameObject.name)) {
					if (action == GameAction.PURCHASE_PACK || action == GameAction.PURCHASE_PACK_AND_VIDEO) {
						objectLayer = GameFlow.HIDDEN_LAYER;
					} else if (gems > 0) {
						Object3DText object3DText = gameObject.GetComponent<Object3DText>();
						// A "+" and good colour mark reward actions. Example: gems=20 with
						// CLAIM_DAILY_GIFT shows "+20" in green, while gems=20 with any other
						// listed-out action shows "20" in red.
						bool good = action == GameAction.CLAIM_DAILY_GIFT 
							|| action == GameAction.PURCHASE_PACK || action == GameAction.PURCHASE_SMALL_PACK || action == GameAction.PURCHASE_MEDIUM_PACK || action == GameAction.PURCHASE_BIG_PACK
							|| action == GameAction.CLOSE_PROMPT_AND_UPDATE_GEMS || action == GameAction.LEVEL_END_SHOW_VIDEO_AD
							|| action == GameAction.FACEBOOK_LIKE_AND_CLOSE_PROMPT;
						object3DText.text = (good ? "+" : string.Empty) + gems.ToString();
						updatePrompt(object3DText, good);
						object3DText.Start();
					} else {
						// With no gems the title is hidden and its first child is destroyed.
						objectLayer = GameFlow.HIDDEN_LAYER;
						if (gameObject.transform.childCount > 0) {
							UnityEngine.Object.Destroy(gameObject.transform.GetChild (0).gameObject);
						}
					}
				} else if ("PromptCoin".Equals(gameObject.name)) {
					if (action == GameAction.PURCHASE_PACK || action == GameAction.PURCHASE_PACK_AND_VIDEO) {
						objectLayer = GameFlow.HIDDEN_LAYER;
					} else if ((gems == 0)) {
						objectLayer = GameFlow.HIDDEN_LAYER;
					}
				} else if ("PromptHintsTitle".Equals(gameObject.name)) {
					if (hints > 0) {
						Object3DText object3DText = gameObject.GetComponent<Object3DText>();
						// Hints are always shown as a gain, e.g. hints=3 gives "+ 3" in green.
						object3DText.text = "+ " + hints.ToString();
						updatePrompt(object3DText, true);
						object3DText.Start();
					} else {
						objectLayer = GameFlow.HIDDEN_LAYER;
						if (gameObject.transform.childCount > 0) {
							UnityEngine.Object.Destroy(gameObject.transform.GetChild (0).gameObject);
						}
					}
				} else if ("PromptHint".Equals(gameObject.name)) {
					if (hints == 0) {
						objectLayer = GameFlow.HIDDEN_LAYER;
					}
				} else if ("Prompt1".Equals(gameObject.name) || "Prompt2".Equals(gameObject.name)) {
					// When the prompt hides, each text line loses its first child.
					if (objectLayer == GameFlow.HIDDEN_LAYER && gameObject.transform.childCount > 0) {
						UnityEngine.Object.Destroy(gameObject.transform.GetChild (0).gameObject);
					}
				} else if ("PackFree".Equals(gameObject.name)) {
					// Each pack object is shown only for pack actions, and updateGemsPack decides
					// its layer.
					if (action == GameAction.PURCHASE_PACK || action == GameAction.PURCHASE_PACK_AND_VIDEO) {
						objectLayer = updateGemsPack(gameObject, action == GameAction.PURCHASE_PACK_AND_VIDEO, hasIAPs);
					} else {
						objectLayer = GameFlow.HIDDEN_LAYER;
					}
				} else if ("PackSmall".Equals(gameObject.name)) {
					if (action == GameAction.PURCHASE_PACK || action == GameAction.PURCHASE_PACK_AND_VIDEO) {
						objectLayer = updateGemsPack(gameObject, action == GameAction.PURCHASE_PACK_AND_VIDEO, hasIAPs);
					} else {
						objectLayer = GameFlow.HIDDEN_LAYER;
					}
				} else if ("PackMedium".Equals(gameObject.name)) {
					if (action == GameAction.PURCHASE_PACK || action == GameAction.PURCHASE_PACK_AND_VIDEO) {
						objectLayer = updateGemsPack(gameObject, action == GameAction.PURCHASE_PACK_AND_VIDEO, hasIAPs);
					} else {
						objectLayer = GameFlow.HIDDEN_LAYER;
					}
				} else if ("PackBig".Equals(gameObject.name)) {
					if (action == GameAction.PURCHASE_PACK || action == GameAction.PURCHASE_PACK_AND_VIDEO) {
						objectLayer = updateGemsPack(gameObject, action == GameAction.PURCHASE_PACK_AND_VIDEO, hasIAPs);
					} else {
						objectLayer = GameFlow.HIDDEN_LAYER;
					}
				} else if ("ButtonNOKBack".Equals(gameObject.name)) {
					// ButtonNOKBack is the only close control left visible in the pack layouts,
					// because ButtonOK and ButtonNOK are hidden there.
					if (action != GameAction.PURCHASE_PACK && action != GameAction.PURCHASE_PACK_AND_VIDEO) {
						objectLayer = GameFlow.HIDDEN_LAYER;
					}
				} else if ("RemoveBannerTitle".Equals(gameObject.name)) {
					// Shown only when a banner exists and a pack action is active; x is set to 0
					// for the plain layout and 1 for the video layout.
					objectLayer = GameFlow.HIDDEN_LAYER;
					if (AdsManager.hasBanner()) {
						if (action == GameAction.PURCHASE_PACK) {
							gameObject.transform.position = new Vector3(0f, gameObject.transform.position.y, gameObject.transform.position.z);
							objectLayer = GameFlow.MAIN_LAYER;
						} else if (action == GameAction.PURCHASE_PACK_AND_VIDEO) {
							gameObject.transform.position = new Vector3(1f, gameObject.transform.position.y, gameObject.transform.position.z);
							objectLayer = GameFlow.MAIN_LAYER;
						}
					}
				}
				
				// The layer, including the halo's, is applied to every object. Halos are refreshed
				// against the camera only while a prompt is shown.
				SceneUtils.setLayer(gameObject, objectLayer);
				ObjectHalo objectHalo = gameObject.GetComponent<ObjectHalo>();
				if (objectHalo != null) {
					objectHalo.setLayer(objectLayer);
					if (prompt != EPromptButtons.NONE) {
						objectHalo.ForceUpdate(mainCamera);
					}
				}
			}
		}

		/// <summary>
		/// Fills one pack object's gem count and price, positions and animates it, and returns the
		/// layer it should use. The default gem count is the video reward for the number of levels
		/// finished, which only PackFree keeps.
		/// </summary>
		private static int updateGemsPack(GameObject obj, bool hasVideoAd, bool hasIAPsAvailable)
		{
			// Stays "?" when IAPs are unavailable, and the pack's click action is then redirected
			// to IAPS_UNAVAILABLE_PROMPT.
			string gemsPrice = "?";
			int gems = model.Inventory.getVideoRewardGems(Configs.getLevelsFinishedCount());
			IAPManager iapManager = GameManager.getGameManager().getIAPManager();
			Vector3 position = Vector3.zero;

			if ("PackSmall".Equals(obj.name)) {
				if (hasIAPsAvailable) {
					gemsPrice = iapManager.getSmallPackPriceStr();
				} else {
					obj.GetComponent<SceneObject>().action = GameAction.IAPS_UNAVAILABLE_PROMPT;
				}
				gems = IAPManager.GEMS_SMALL;
				// The video layout, where PackFree is also visible, puts the paid packs at x -1, 1
				// and 3; otherwise they sit at -2.2, 0 and 2.2, centred on 0.
				position = hasVideoAd ? new Vector3(-1f, 2f, -0.5f) : new Vector3(-2.2f, 2f, -0.5f);
			} else if ("PackMedium".Equals(obj.name)) {
				if (hasIAPsAvailable) {
					gemsPrice = iapManager.getMediumPackPriceStr();
				} else {
					obj.GetComponent<SceneObject>().action = GameAction.IAPS_UNAVAILABLE_PROMPT;
				}
				gems = IAPManager.GEMS_MEDIUM;
				position = hasVideoAd ? new Vector3(1f, 2f, -0.5f) : new Vector3(0f, 2f, -0.5f);
			} else if ("PackBig".Equals(obj.name)) {
				if (hasIAPsAvailable) {
					gemsPrice = iapManager.getBigPackPriceStr();
				} else {
					obj.GetComponent<SceneObject>().action = GameAction.IAPS_UNAVAILABLE_PROMPT;
				}
				gems = IAPManager.GEMS_BIG;
				position = hasVideoAd ? new Vector3(3f, 2f, -0.5f) : new Vector3(2.2f, 2f, -0.5f);
			}

			bool free = true;
			// PackFree is neither moved nor re-animated, and the free flag stops a price being
			// written onto it.
			if (!"PackFree".Equals(obj.name)) {
				ObjectAnimator objectAnimator = obj.GetComponent<ObjectAnimator>();
				objectAnimator.ResetAnimation(false);
				obj.transform.position = position;
				objectAnimator.Start();
				free = false;
			}
			
			// The first child is the rotating holder, and its rotation is zeroed before the texts
			// change.
			Transform tPackRot = obj.transform.GetChild(0);
			tPackRot.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
			for (int i = 0; i < tPackRot.childCount; i++) {
				Transform child1 = tPackRot.GetChild(i);
				if ("PackCount1".Equals(child1.name) 
				    || "PackCount2".Equals(child1.name) 
				    || "PackCount3".Equals(child1.name) 
				    || "PackCount4".Equals(child1.name)) {
					// A count label is rewritten only while it has no children.
					if (child1.childCount == 0) {
						child1.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
						Object3DText object3DText = child1.GetComponent<Object3DText>();
						object3DText.text = gems.ToString();
						object3DText.Start();
					}
				} else if ("PackStand".Equals(child1.name)) {
					// The price goes into the first four TextMesh children of PackStand, so that
					// object needs at least four children. A null or empty price leaves the
					// previous text.
					if (!free && gemsPrice != null && !string.Empty.Equals(gemsPrice)) {
						child1.transform.GetChild(0).GetComponent<TextMesh>().text = gemsPrice;
						child1.transform.GetChild(1).GetComponent<TextMesh>().text = gemsPrice;
						child1.transform.GetChild(2).GetComponent<TextMesh>().text = gemsPrice;
						child1.transform.GetChild(3).GetComponent<TextMesh>().text = gemsPrice;
					}
				}
			}

			tPackRot.GetComponent<ObjectAnimator>().enabled = true;
			obj.transform.localRotation = Quaternion.Euler(new Vector3(-12f, 0f, 0f));

			// PackFree is visible only in the video layout, and the paid packs are always visible.
			if ("PackFree".Equals(obj.name)) {
				return hasVideoAd ? GameFlow.MAIN_LAYER : GameFlow.HIDDEN_LAYER;
			}
			return GameFlow.MAIN_LAYER;
		}
	}
}
