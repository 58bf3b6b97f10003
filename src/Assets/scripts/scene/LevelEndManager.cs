/*
 * Drives the level-end screen as a timed chain of steps advanced once per physics tick: camera and
 * HUD slide-out, background, stars, title, new objects, buttons, and an optional wait before the
 * next-level hand hint starts. Start records the level result and reads the shared flags (new
 * objects, banner, hand hint). It then builds the whole step chain, because each step constructor
 * creates its successor and the button step reads hasButtonNextHand when it is built. FixedUpdate
 * runs the current step each tick and switches to nextStep once its count reaches zero. Every step
 * positions scene objects found by name and animates them through moveObjectTo or moveObjectFrom.
 */
using model;
using System.Collections.Generic;
using UnityEngine;

namespace scene
{
	public class SceneLevelEndManager : MonoBehaviour
	{
		public static readonly int TOTAL_STEPS = 165;
		/// <summary>
		/// Hint key checked in Start and recorded by Step7Finish; once recorded, Step6ShowButtons
		/// gets no successor on later level ends.
		/// </summary>
		public static readonly string HINT_CODE_BUTTON_NEXT_HAND = "LBNH";

		// ---------- Step classes ---------
		private abstract class Step
		{
			/// <summary>
			/// totalCount is how many fixed ticks the step lasts. count is decremented before each
			/// FixedUpdate, so FixedUpdate sees totalCount-1 down to 0, and the manager moves on
			/// the tick after it reaches 0.
			/// </summary>
			public int totalCount;
			public int count;
			/// <summary>
			/// Each constructor creates its successor immediately, so constructing Step1 builds the
			/// whole chain at once.
			/// </summary>
			public Step nextStep;

			private bool firstTime = true;

			/// <summary>
			/// Start runs on the first tick before the first decrement, so it always precedes
			/// FixedUpdate.
			/// </summary>
			public void StepFixedUpdate()
			{
				if(firstTime)
				{
					firstTime = false;
					this.Start();
				}
				count--;
				FixedUpdate();
			}

			public abstract void Start();

			public virtual void FixedUpdate()
			{}

		}

		/// <summary>
		/// One-tick step that starts the camera moves and slides the play HUD buttons out of view.
		/// </summary>
		private class Step1CameraTransition : Step
		{
			private SceneLevelEndManager slem;
			
			public Step1CameraTransition(SceneLevelEndManager slem)
			{
				this.slem = slem;
				this.totalCount = 1;
				this.count = totalCount;
				this.nextStep = new Step2ShowBackground(slem);
			}
			public override void Start ()
			{
				Level level = GameFlow.level;
				// Only for an unsuccessful ending without its own end animation. The dynamic
				// camera zooms 67% of the way toward the last ball: camera (0,10,0) and ball
				// (3,0,0) give end (2.01,3.3,0), keeping the current rotation.
				if(level.isEndedUnsuccess()
				   && !level.hasEndAnimation())
				{
					LevelObject ball = level.getLastBall();
					Vector3 ballPos = slem.slm.getPos(ball);
					
					CameraTransitionZoom cameraTransitionZoom = GameObject.Find("DynamicCamera").AddComponent<CameraTransitionZoom>();
					Vector3 beginCameraPosition = cameraTransitionZoom.transform.position;
					Vector3 totalDistance = ballPos - beginCameraPosition;
					cameraTransitionZoom.animationDelta = 10;
					cameraTransitionZoom.endPosition = beginCameraPosition + totalDistance * 0.67f;
					cameraTransitionZoom.endRotation = cameraTransitionZoom.transform.rotation.eulerAngles;
				}
				
				// The toolbar camera transition is added on every ending, whatever the result.
				CameraTransitionZoomOrtho toolbarTransitionZoomOrtho = GameObject.Find("ToolbarCamera").AddComponent<CameraTransitionZoomOrtho>();
				toolbarTransitionZoomOrtho.animationDelta = 7;
				toolbarTransitionZoomOrtho.endPosition = new Vector3(0f, 5.85f, 0f);
				toolbarTransitionZoomOrtho.endRotation = new Vector3(90, 0, 0);
				toolbarTransitionZoomOrtho.endSize = 1.5f;
				PerformAction.updateCameras();
				
				// Each button and its halo shift by the same offset, so they stay together. The
				// left group moves -2 on X and the right group +2.
				moveObjectTo("ButtonBackOld", new Vector3(-2, 0, 0), 20, true);
				moveObjectTo("ButtonBackOldHalo", new Vector3(-2, 0, 0), 20, true);
				
				moveObjectTo("ButtonRetry", new Vector3(-2, 0, 0), 20, true);
				moveObjectTo("ButtonRetryHalo", new Vector3(-2, 0, 0), 20, true);

				moveObjectTo("ButtonPause", new Vector3(2, 0, 0), 20, true);
				moveObjectTo("ButtonPauseHalo", new Vector3(2, 0, 0), 20, true);

				// The fast button exists only from FIRST_FAST_LEVEL on, so it is moved only there.
				if(level.getLevelId() >= Levels.FIRST_FAST_LEVEL)
				{
					moveObjectTo("ButtonFast", new Vector3(2, 0, 0), 20, true);
					moveObjectTo("ButtonFastHalo", new Vector3(2, 0, 0), 20, true);
				}

				moveObjectTo("ButtonPlay", new Vector3(2, 0, 0), 20, true);
				moveObjectTo("ButtonPlayHalo", new Vector3(2, 0, 0), 20, true);
			}
		}

		/// <summary>
		/// Five-tick step; both background panels get the same animator settings except for
		/// animationRatio, which has opposite signs, along X.
		/// </summary>
		private class Step2ShowBackground : Step
		{
			private SceneLevelEndManager slem;
			
			public Step2ShowBackground(SceneLevelEndManager slem)
			{
				this.slem = slem;
				this.totalCount = 5;
				this.count = totalCount;
				this.nextStep = new Step3ShowCoinsAndStars(slem);
			}
			public override void Start ()
			{	
				GameObject obj = GameObject.Find("LevelEndBackground1");
				GameObject obj2 = GameObject.Find("LevelEndBackground2");
				
				ObjectAnimatorMoveOnce ob = obj.AddComponent<ObjectAnimatorMoveOnce>();
				ob.animationDelta = 10;
				ob.animationRatio = 0.9f;
				ob.moveAxis = SceneAxis.X;
				
				ObjectAnimatorMoveOnce ob2 = obj2.AddComponent<ObjectAnimatorMoveOnce>();
				ob2.animationDelta = 10;
				ob2.animationRatio = - 0.9f;
				ob2.moveAxis = SceneAxis.X;
			}
		}
		
		private class Step3ShowCoinsAndStars : Step
		{
			private SceneLevelEndManager slem;
			private int starCount;
			private bool showCoins;

			public Step3ShowCoinsAndStars(SceneLevelEndManager slem)
			{
				this.slem = slem;
				this.totalCount = 20;
				this.count = totalCount;
				this.nextStep = new Step4ShowTitle(slem);
			}
			public override void Start ()
			{
				Level level = GameFlow.level;
				// Read after the manager's Start has run SaveLevelEndOK, so on success this
				// already includes stars earned in this play.
				starCount = Configs.getLevelFinishedStarsCount(level.getLevelId());
				showCoins = false;

				float x = 0;
				float z = 0;
				// Stars shift by 0.8 in z when both new objects and a banner are present, 0.4 when
				// only one is, and stay put otherwise. All six On/Off variants shift, so whichever
				// is chosen is in place.
				if(slem.hasNewObjects && slem.hasBanner )
				{
					z = 0.8f;
				} else if(slem.hasNewObjects || slem.hasBanner )
				{
					z = 0.4f;
				}

				if (z != 0)
				{
					GameObject.Find("ObjectStarOn1").transform.position = GameObject.Find("ObjectStarOn1").transform.position + new Vector3(x, 0, z);
					GameObject.Find("ObjectStarOn2").transform.position = GameObject.Find("ObjectStarOn2").transform.position + new Vector3(x, 0, z);
					GameObject.Find("ObjectStarOn3").transform.position = GameObject.Find("ObjectStarOn3").transform.position + new Vector3(x, 0, z);
					GameObject.Find("ObjectStarOff1").transform.position = GameObject.Find("ObjectStarOff1").transform.position + new Vector3(x, 0, z);
					GameObject.Find("ObjectStarOff2").transform.position = GameObject.Find("ObjectStarOff2").transform.position + new Vector3(x, 0, z);
					GameObject.Find("ObjectStarOff3").transform.position = GameObject.Find("ObjectStarOff3").transform.position + new Vector3(x, 0, z);
				}
				
				// Each slot shows its On or Off variant by star count; with 2 stars the drops are
				// On1, On2, Off3, each from 15 units up.
				moveObjectFrom(starCount >= 1 ? "ObjectStarOn1" : "ObjectStarOff1", new Vector3(-0, 15, -1), 10, true);
			}

			public override void FixedUpdate ()
			{
				// With totalCount 20 these fire on the 11th and 20th ticks, after star 1 dropped
				// on the first tick in Start.
				if(this.count == 10)
				{
					moveObjectFrom(starCount >= 2 ? "ObjectStarOn2" : "ObjectStarOff2", new Vector3(-0, 15, -1), 10, true);
				} else if(this.count == 0)
				{
					moveObjectFrom(starCount >= 3 ? "ObjectStarOn3" : "ObjectStarOff3", new Vector3(-0, 15, -1), 10, true);
				}
			}
		}

		private class Step4ShowTitle : Step
		{
			private SceneLevelEndManager slem;
			
			public Step4ShowTitle(SceneLevelEndManager slem)
			{
				this.slem = slem;
				this.totalCount = 5;
				this.count = totalCount;
				this.nextStep = new Step5ShowNewObjects(slem);
			}
			public override void Start ()
			{
				Level level = GameFlow.level;
				string endTitle = "LevelEndNOKTitle";
				// The success title is chosen only on success; any other ending uses the NOK
				// title.
				if(level.isEndedSuccess())
				{
					endTitle = "LevelEndOKTitle";
				}
				GameObject endObject = GameObject.Find(endTitle);
				SceneUtils.setLayer(endObject, GameFlow.MAIN_LAYER);
				// The title moves up in z by 1, 0.6 or 0.2 to make room for new objects and/or the
				// banner. Without either it is not shifted and drops with z -1 instead of +1.
				if (slem.hasNewObjects && slem.hasBanner)
				{
					endObject.transform.position = endObject.transform.position + new Vector3(0f, 0f, 1f);
					moveObjectFrom(endTitle, new Vector3(0, 15, 1), 10, true);
				} else if (slem.hasNewObjects)
				{
					endObject.transform.position = endObject.transform.position + new Vector3(0f, 0f, 0.6f);
					moveObjectFrom(endTitle, new Vector3(0, 15, 1), 10, true);
				} else if (slem.hasBanner)
				{
					endObject.transform.position = endObject.transform.position + new Vector3(0f, 0f, 0.2f);
					moveObjectFrom(endTitle, new Vector3(0, 15, 1), 10, true);
				} else
				{
					moveObjectFrom(endTitle, new Vector3(0, 15, -1), 10, true);
				}
			}
		}
		
		private class Step5ShowNewObjects : Step
		{
			private SceneLevelEndManager slem;
			private List<Transform> newObjects;
			private int objIndex;
			
			public Step5ShowNewObjects(SceneLevelEndManager slem)
			{
				this.slem = slem;
				this.totalCount = 30;
				this.count = totalCount;
				this.nextStep = new Step6ShowButtons(slem);
			}

			public override void Start ()
			{
				// Nothing is shown on failure, and newObjects stays null, so FixedUpdate does
				// nothing for the step's 30 ticks.
				if(!GameFlow.level.isEndedSuccess())
					return;
				
				Level level = GameFlow.level;

				if (slem.hasNewObjects) 
				{
					Vector3 startPosition = new Vector3(-2, 20, 0);
					GameObject newItemText = GameObject.Find("LevelEndOKNewObjectsBackground");
					// With a banner the label keeps its z; without one its z is set to -0.5.
					if(slem.hasBanner)
						newItemText.transform.position = new Vector3(newItemText.transform.position.x, newItemText.transform.position.y, newItemText.transform.position.z);
					else
						newItemText.transform.position = new Vector3(newItemText.transform.position.x, newItemText.transform.position.y, -0.5f);
					moveObjectFrom("LevelEndOKNewObjectsBackground", startPosition, 8, true);
					SceneUtils.setLayer(newItemText, GameFlow.MAIN_LAYER);
					
					// Returns the transforms to reveal; left null when there are no new objects.
					newObjects = slem.slm.ShowLevelEndOKNewObjects();
				}
			}

			public override void FixedUpdate()
			{
				// With totalCount 30 this fires at count 20, 10 and 0, so at most three objects
				// are dropped in, one every ten ticks.
				if (newObjects != null && count % 10 == 0)
				{
					int objCount = newObjects.Count;
					float dist = 2;
					// The row is centred on x = 2.5 with 2 units between objects. For 3 objects
					// total = 4 and startX = 2, giving x = 0.5, 2.5, 4.5.
					float total = (objCount - 1) * dist;
					float startX = total / 2;

					if (objIndex == objCount)
						return;

					Transform objTransform = newObjects[objIndex];
					// The parent of the returned transform is the object that gets moved.
					GameObject obj = objTransform.gameObject.transform.parent.gameObject;

					obj.transform.position = new Vector3(2.5f - startX + dist * objIndex, -4.0f, slem.hasBanner ? -0.2f : -0.5f);
					Vector3 startPos = obj.transform.position;

					// The object starts 22 units above its slot and animates down to it. show is
					// false, so visibility and layer are left as they are.
					moveObjectFrom(obj, startPos + new Vector3(0, 30-8, 0), 10, false);
					objIndex++;
				}
			}
		}

		/// <summary>
		/// Nine-tick step that drops the end buttons in one by one and plays the result sound.
		/// </summary>
		private class Step6ShowButtons : Step
		{
			private SceneLevelEndManager slem;
			private GameObject cam;
			private float deltaZ;
			private bool showInventoryButton;
			private bool showFacebookButton;
			private bool showBackButton;
			private float retryX;
			private float inventoryX;
			private float facebookX;
			private float nextX;

			public Step6ShowButtons(SceneLevelEndManager slem)
			{
				this.slem = slem;
				this.totalCount = 9;
				this.count = totalCount;
				// Depends on hasButtonNextHand, so the manager must set that flag before
				// constructing Step1.
				this.nextStep = slem.hasButtonNextHand ? new Step7Finish(slem) : null;
			}		

			public override void Start()
			{
				cam = GameObject.Find("MainCamera");
				showInventoryButton = Configs.isInventoryUsed();
				showFacebookButton = Constants.HAS_FACEBOOK_LIKE_SHARE_BROWSER || Constants.HAS_FACEBOOK_LIKE_SHARE_SDK;
				showBackButton = GameFlow.levelId > Levels.LAST_TUTORIAL_LEVEL;

				// The button row sits higher in z when a banner is shown.
				if(slem.hasBanner)
					deltaZ = 0.92f;
				else
					deltaZ = 0.6f;

				// Slot layout. With neither optional button, retry and next sit at ±1.5. With
				// both, four slots sit at -3, -1, 1, 3. With exactly one, it takes the middle slot
				// 0, between ±2.5.
				if (!showFacebookButton && !showInventoryButton)
				{
					retryX = -1.5f;
					nextX = 1.5f;
				}
				else if (showFacebookButton && showInventoryButton)
				{
					retryX = -3f;
					inventoryX = -1f;
					facebookX = 1f;
					nextX = 3f;
				}
				else
				{
					retryX = -2.5f;
					inventoryX = 0;
					facebookX = 0;
					nextX = 2.5f;
				}

				// Retry
				GameObject button = GameObject.Find("ButtonRetry2");
				Vector3 startPosition = new Vector3 (retryX, 17, -0.5f);
				// Every row button starts at y 17 and comes to rest at (x, 0, -2.5 + deltaZ), for
				// example z -1.58 with a banner.
				Vector3 deltaPosition = new Vector3 (0, -17, -2 + deltaZ);

				// Camera transitions are retargeted before the button is moved, using its final
				// resting position.
				updateCameraTransitions(button, startPosition + deltaPosition);

				button.transform.position = startPosition;
				GameObject halo = GameObject.Find("ButtonRetry2Halo");
				halo.transform.position = startPosition;
				button.GetComponent<ObjectHalo>().ForceUpdate(cam);
				moveObjectTo("ButtonRetry2", deltaPosition, 10, true);

				Level level = GameFlow.level;
				// Only a success or an unsuccessful ending plays a sound; any other state plays
				// none.
				if ( level.isEndedSuccess() )
				{
					level.fireLevelPlaySound(null, model.GameSound.LEVEL_END_SUCCESS);
				}
				else
					if ( level.isEndedUnsuccess() )
				{
					level.fireLevelPlaySound(null, model.GameSound.LEVEL_END_FAIL);
				}
			}
			
			public override void FixedUpdate()
			{
				// These fire on ticks 4, 6, 8 and 9 (count 6, 4, 2, 0), after retry appeared in
				// Start.
				if(this.count == 6)
				{
				   // Inventory
					GameObject button = GameObject.Find("ButtonInventory");
					Vector3 startPosition = new Vector3 (inventoryX, 17, -0.5f);
					Vector3 deltaPosition = new Vector3 (0, -17, -2 + deltaZ);

					updateCameraTransitions(button, startPosition + deltaPosition);

					// The button and its halo are positioned even when they will stay hidden; only
					// the layer change and the move depend on the flag.
					button.transform.position = startPosition;
					GameObject halo = GameObject.Find("ButtonInventoryHalo");
					halo.transform.position = startPosition;
					button.GetComponent<ObjectHalo>().ForceUpdate(cam);

					if(showInventoryButton)
					{
						SceneUtils.setLayer(button, GameFlow.MAIN_LAYER);
						SceneUtils.setLayer(halo, GameFlow.MAIN_LAYER);
						// After a success the inventory button opens the inventory for this
						// level's pack; otherwise its existing action is kept.
						if(GameFlow.level.isEndedSuccess())
						{
							button.GetComponent<SceneObject>().action = GameAction.MENU_INVENTORY_LEVELS;
							button.GetComponent<SceneObject>().refId = Levels.getPackId(GameFlow.level.getLevelId());
						}

						moveObjectTo("ButtonInventory", deltaPosition, 10, true);
					}
				} else if(this.count == 4)
					{// Facebook
						GameObject button = GameObject.Find("ButtonSocialMedia");
						GameObject gemsButton = GameObject.Find("ButtonSocialMediaGemsParent");
						Vector3 startPosition = new Vector3 (facebookX, 17, -0.5f);
						Vector3 deltaPosition = new Vector3 (0, -17, -2 + deltaZ);

						updateCameraTransitions(button, startPosition + deltaPosition);

						button.transform.position = startPosition;
						gemsButton.transform.position = startPosition;
						GameObject halo = GameObject.Find("ButtonSocialMediaHalo");
						halo.transform.position = startPosition;
						button.GetComponent<ObjectHalo>().ForceUpdate(cam);
						
						if(showFacebookButton)
						{
							SceneUtils.setLayer(button, GameFlow.MAIN_LAYER);
							SceneUtils.setLayer(halo, GameFlow.MAIN_LAYER);
							moveObjectTo("ButtonSocialMedia", deltaPosition, 10, true);
							moveObjectTo("ButtonSocialMediaGemsParent", deltaPosition, 10, true);
						}
				} else if(this.count == 2)
				{
						// Next
					GameObject button = GameObject.Find("ButtonBack");
						Vector3 startPosition = new Vector3 (nextX, 17, -0.5f);
						Vector3 deltaPosition = new Vector3 (0, -17, -2 + deltaZ);

						updateCameraTransitions(button, startPosition + deltaPosition);

						button.transform.position = startPosition;
						GameObject halo = GameObject.Find("ButtonBackHalo");
						halo.transform.position = startPosition;
						button.GetComponent<ObjectHalo>().ForceUpdate(cam);
						// The next button is rewired to NEXT_LEVEL with the current level id as
						// its reference.
						button.GetComponent<SceneObject>().action = GameAction.NEXT_LEVEL;
						button.GetComponent<SceneObject>().refId = GameFlow.levelId;
						SceneUtils.prepareTransitions(button, true);

						moveObjectTo("ButtonBack", deltaPosition, 10, true);

					if(slem.hasButtonNextHand)
					{
						GameObject handButton = GameObject.Find("ButtonNextHand");
						// The hand sits offset by (1.1, 0, 1.1) from the next button and moves
						// with it. Its idle animators stay off until Step7Finish turns them on.
						handButton.transform.position = startPosition + new Vector3(1.1f, 0, 1.1f);
						moveObjectTo("ButtonNextHand", deltaPosition, 10, true);
						handButton.GetComponent<ObjectAnimatorMove>().enabled = false;
						handButton.GetComponent<ObjectAnimatorScale>().enabled = false;
					}
				} else if(this.count == 0 && showBackButton)
				{
					GameObject backButton = GameObject.Find("ButtonBackLevelEnd");
					Vector3 startPosition = new Vector3 (-5.85f+1f, 17, -0.85f);
					Vector3 deltaPosition = new Vector3 (0, -17, -2);

					updateCameraTransitions(backButton, startPosition + deltaPosition);

					backButton.transform.position = startPosition;
					GameObject halo = GameObject.Find("ButtonBackLevelEndHalo");
					halo.transform.position = startPosition;
					backButton.GetComponent<ObjectHalo>().ForceUpdate(cam);

					SceneUtils.setLayer(backButton, GameFlow.MAIN_LAYER);
					SceneUtils.setLayer(halo, GameFlow.MAIN_LAYER);

					moveObjectTo("ButtonBackLevelEnd", deltaPosition, 10, true);
				}
			}

			/// <summary>
			/// Clears the name on the button's DynamicCamera transitions and sets the end position
			/// of its MainCamera transitions to the button's target.
			/// </summary>
			private void updateCameraTransitions(GameObject btn, Vector3 targetMainCamPos)
			{
				CameraTransitionZoom[] cams = btn.GetComponents<CameraTransitionZoom>();
				foreach(CameraTransitionZoom cam in cams)
				{
					if("DynamicCamera".Equals(cam.cameraName))
					{
						cam.cameraName = string.Empty;
					}
					else if("MainCamera".Equals(cam.cameraName))
					{
						// camera movimenta para baixo, objetos devem se movimentar para cima
						cam.endPosition = targetMainCamPos;
					}
				}
			}
		}
		
		/// <summary>
		/// Runs only while the hand hint is unseen: it waits 91 ticks after the buttons before
		/// animating the hand.
		/// </summary>
		private class Step7Finish : Step
		{
			private SceneLevelEndManager slem;
			
			public Step7Finish(SceneLevelEndManager slem)
			{
				this.slem = slem;
				this.totalCount = 91;
				this.count = totalCount;
				this.nextStep = null;
			}

			public override void Start ()
			{}

			public override void FixedUpdate ()
			{
				// On the last tick the hand animators are re-enabled and restarted.
				if(this.count == 0 && slem.hasButtonNextHand)
				{
					GameObject handButton = GameObject.Find("ButtonNextHand");
					ObjectAnimator ob = handButton.GetComponent<ObjectAnimatorMove>();
					ob.enabled = true;
					ob.Start();
					ob = handButton.GetComponent<ObjectAnimatorScale>();
					ob.enabled = true;
					ob.Start();
					// Marks the hint as shown, so later level ends skip the hand and this step.
					Configs.setMenuHintShowed(HINT_CODE_BUTTON_NEXT_HAND);
				}
			}
		}
		
		// ---------- SceneLevelEndManager ---------
		private Step currentStep;

		/// <summary>
		/// Set in Start and read by the steps through their slem reference.
		/// </summary>
		private bool hasNewObjects;
		private bool hasBanner;
		private bool hasButtonNextHand;

		private SceneLevelManager slm;
		private GameAction promptNextActionOK;
		private int promptNextRefIdOK;
		private GameAction promptNextActionNOK;
		private int promptNextRefIdNOK;
		
		/// <summary>
		/// Resets the flags and prompt fields and turns off fast play before Start runs.
		/// </summary>
		private void Awake()
		{
			this.hasNewObjects = false;
			this.hasBanner = false;
			GameFlow.fast = false;
			this.hasButtonNextHand = false;

			promptNextActionOK = GameAction.NONE;
			promptNextRefIdOK = 0;
			promptNextActionNOK = GameAction.NONE;
			promptNextRefIdNOK = 0;
		}

		private void Start()
		{
			// Scene manager used by the steps to locate the last ball and the new-object
			// transforms.
			slm = GameObject.Find("MainObject").GetComponent<SceneLevelManager>();

			GameManager gManager = GameManager.getGameManager();
			AnalyticsEvents.OnDeviceStats(
				gManager.getFramesPerSecond(),
				DeviceInfo.getDeviceMemory(),
				DeviceInfo.getScreenWidth(),
				DeviceInfo.getScreenHeight()
			);
			int levelId = GameFlow.level.getLevelId();
			// Progress is saved before any step reads the finished star count.
			if (GameFlow.level.isEndedSuccess()) {
				SaveLevelEndOK();
				Configs.resetRetrySerieCount();
				AnalyticsEvents.OnLevelSuccess(levelId);
			} else {
				SceneUtils.updateCoins(false);
			}

			// These flags must be set before Step1 is constructed, since the chain built there
			// reads them.
			this.hasNewObjects = model.ModelUtils.showLevelEndNewObjects(GameFlow.level);
			this.hasButtonNextHand = !Configs.isMenuHintShowed(HINT_CODE_BUTTON_NEXT_HAND);

			this.hasBanner = AdsManager.hasBanner();

			// Runs after SaveLevelEndOK, so it sees what that call recorded. It moves the next
			// level's gem tag, gems and inventory object to the main layer.
			if(Configs.isLevelFinished(levelId))
			{
				int nextLevelId = Levels.getNextLevelId(levelId);
				SceneUtils.setLayer(GameObject.Find("GemTag" + nextLevelId), GameFlow.MAIN_LAYER);
				SceneUtils.setLayer(GameObject.Find("Gems" + nextLevelId), GameFlow.MAIN_LAYER);
				SceneUtils.setLayer(GameObject.Find("InventoryObject" + nextLevelId), GameFlow.MAIN_LAYER);
			}

			currentStep = new Step1CameraTransition(this);
		}
		
		private void Update()
		{}

		/// <summary>
		/// A step is started on the tick after construction. When its count hits 0, the next step
		/// is taken and ticked in the same frame. A null step ends the sequence.
		/// </summary>
		private void FixedUpdate()
		{
			if(currentStep == null)
				return;

			if(currentStep.count == 0)
			{
				currentStep = currentStep.nextStep;
				if(currentStep == null)
					return;
			}
			currentStep.StepFixedUpdate();
		}

		/// <summary>
		/// Animates from the current position to current + toPos. For a button at x 0 and toPos
		/// (-2,0,0): it is set to -2, moveObjectFrom stores -2 as lastPos, puts it back at 0, and
		/// the animator takes it to -2.
		/// </summary>
		private static void moveObjectTo(string name, Vector3 toPos, int animationDelta, bool show)
		{
			GameObject obj = GameObject.Find(name);
			Vector3 lastPos = obj.transform.position;
			obj.transform.position = obj.transform.position + toPos;
			Vector3 startPos = -toPos;
			moveObjectFrom(name, startPos, animationDelta, show);
		}

		private static void moveObjectFrom(string name, Vector3 startPos, int animationDelta, bool show)
		{
			moveObjectFrom(GameObject.Find(name), startPos, animationDelta, show);
		}
		
		/// <summary>
		/// The position on entry becomes the animator's lastPos, and the object is displaced by
		/// startPos. When show is true it is first made visible and put on the main layer.
		/// </summary>
		private static void moveObjectFrom(GameObject obj, Vector3 startPos, int animationDelta, bool show)
		{
			if(show)
			{
				SceneUtils.ShowHide(obj.transform, true);
				obj.layer = GameFlow.MAIN_LAYER;
			}
			
			Vector3 lastPos = obj.transform.position;
			obj.transform.position = obj.transform.position + startPos;
			ObjectAnimatorMoveTo ob = obj.AddComponent<ObjectAnimatorMoveTo>();
			ob.updateHalo = true;
			ob.animationDelta = animationDelta;
			ob.lastPos = lastPos;
		}
		
		/// <summary>
		/// Applies a successful level's results to saved progress. Returns early with no level.
		/// </summary>
		private static void SaveLevelEndOK()
		{
			Level level = GameFlow.level;
			if(level == null)
				return;

			int levelId = GameFlow.levelId;
			Inventory inventory = level.getInventory();
			Inventory currentInventory = GameFlow.inventory;

			int newStarCount = 0;
			int newCoinCount = 0;
			// Every new object goes into the player's inventory and is enabled in Configs. Coins
			// add their totals and each star counts as one.
			if(inventory.hasNewObjects())
			{
				List<LevelObject> newObjects = inventory.getNewObjects();
				for(int i = 0; i < newObjects.Count; i++)
				{
					LevelObject lo = newObjects[i];
					if (lo.getType() == ELevelObjectType.COIN)
					{
						LevelObjectCoin c = (LevelObjectCoin) lo;
						newCoinCount += c.getTotal();
					}
					else if (lo.getType() == ELevelObjectType.STAR)
						newStarCount++;

					currentInventory.addCurrentObject(lo);
					Configs.setItemEnabled(lo);
				}
			}

			currentInventory.computeMaxNewObjects();

			// The levels-ended counter increases only the first time this level is completed.
			if(!Configs.isLevelFinished(levelId))
				Configs.incrementLevelsEndCount();

			bool hasGems = LevelObjectsInfos.hasObjects(level);
			int oldStars = Configs.getLevelFinishedStarsCount(levelId);
			// Stars accumulate: 1 saved star plus 1 new star records 2. The finished code also
			// records whether the level has no gems left.
			int totalStars = oldStars + newStarCount;
			Configs.setLevelFinishedCode(levelId, totalStars, !hasGems);
			Configs.addTotalCoins(newCoinCount);

			level = null;
		
			// Ads are initialised after the progress has been saved.
			AdsManager.init();
		}

	}
}
