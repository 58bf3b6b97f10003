/*
 * Handles touch and mouse input once per frame. It reads the first touch or the left mouse button
 * into one shared screen position, then sends that position either to scrolling of the dynamic
 * scene or to dragging of a movable object. On a press or a release, it raycasts through the
 * cameras in priority order to find the object under the pointer. The camera setters and
 * setGameManager must be called before Update. checkCamera and updatePressedObject only write
 * nextPressedObject, and Update then commits it to pressedObject.
 */
using UnityEngine;

namespace scene
{		
	public class InputManager 
	{
		/// <summary>
		/// Its enabled CameraTransition, stored by setMainCamera, blocks all input while it runs.
		/// </summary>
		private Camera mainCamera;
		private CameraTransition mainCameraTransition;

		private Camera toolbarCamera;
		private Camera toolbar2Camera;
		private CameraTransition toolbarCameraTransition;

		private Camera dynamicCamera;
		private CameraTransition dynamicCameraTransition;

		private DynamicScene dynamicScene;

		/// <summary>
		/// Holds the screen position of the current touch or mouse, reused by every raycast and
		/// drag call in the frame.
		/// </summary>
		private int imageId = 1;
		private Transform pressedObject;
		private Transform nextPressedObject;

		/// <summary>
		/// Set while an object is being dragged and cleared when endMove is called.
		/// </summary>
		private SceneMovableObject movingObject;

		private Vector2 pos = new Vector2();

		private GameManager gameManager;

			
		public void Update() 
		{		
			// While the game manager is busy, any drag in progress is ended at the last known
			// position, so no object is left mid-move. All other input is dropped.
			if(gameManager.isBusy())
			{
				if(movingObject != null)
				{
					// Ending prefers the dynamic camera and falls back to the toolbar camera. If
					// neither is set, the drag stays active.
					if(dynamicCamera != null)
					{
						movingObject.endMove(dynamicCamera, pos);
						movingObject = null;
					}
					else if(toolbarCamera != null)
					{
						movingObject.endMove(toolbarCamera, pos);
						movingObject = null;
					}
				}
				return;
			}
					
			if(dynamicScene != null)
			{
				// Runs before the camera-busy checks, so it still runs while a transition is
				// playing.
				dynamicScene.fixOverflow();
			}
			
			if(isMainCameraBusy()) 
			{
				return;
			}
			
			if(dynamicCameraTransition != null && dynamicCameraTransition.busy()) 
			{
				return;
			}

			// Escape queues SKIP and clears the press. It then closes an open prompt; otherwise it
			// presses ButtonBack through an event, unless the main object already shows the exit
			// prompt; otherwise it performs the main object's action directly.
			if(Input.GetKeyDown(KeyCode.Escape)) 
			{
				model.EventsManager.addEvent(new model.GameEvent(model.EEventType.SKIP));
				
				updatePressedObject(pressedObject, false);
						
				GameObject objMain = GameObject.Find("MainObject");
				SceneObject sceneObject = objMain.GetComponent<SceneObject>();

				if(GameFlow.prompt != EPromptButtons.NONE)
				{
					scene.ScenePrompt.closePrompt();
					return;
				}

				if(sceneObject.action != GameAction.EXIT_PROMPT)
				{
					//trigger do botao de back => quit do jogo
					GameObject objButtonBack = GameObject.Find("ButtonBack");
					SceneObject buttonBackSceneObject = objButtonBack.GetComponent<SceneObject>();
					if(buttonBackSceneObject != null)
					{
						model.EventsManager.addEvent(new SceneEvent(model.EEventType.SCENE_OBJECT_PRESSED, objButtonBack.gameObject));
						return;
					}
				}

				scene.PerformAction.performAction(sceneObject);					
				return;
			}
			
			
			bool began = false;
			bool moved = false;
			bool ended = false;
			
			// Touch wins over the mouse, and only the first touch counts. A touch in a stationary
			// phase sets none of the three flags.
			if (Input.touchCount > 0)
			{
				var t = Input.touches[0];

				pos.x = t.position.x;
				pos.y = t.position.y;

				began = (t.phase == TouchPhase.Began);
				moved = (t.phase == TouchPhase.Moved);
				ended = (t.phase == TouchPhase.Ended);
			}
			else if (Input.GetMouseButtonDown(0))
			{
				// The else-if order makes the frame of a mouse press count only as began, although
				// GetMouseButton is also true in that frame.
				pos.x = Input.mousePosition.x;
				pos.y = Input.mousePosition.y;

				began = true;
			}
			else if(Input.GetMouseButton(0))
			{
				pos.x = Input.mousePosition.x;
				pos.y = Input.mousePosition.y;

				moved = true;
			}
			else if (Input.GetMouseButtonUp(0))
			{
				pos.x = Input.mousePosition.x;
				pos.y = Input.mousePosition.y;

				ended = true;
			}

			//ADS
			if(ended)
			{
				// Every release queues SKIP and reports the position to AdsManager before the
				// blocked check, so this still happens while input is blocked.
				model.EventsManager.addEvent(new model.GameEvent(model.EEventType.SKIP));

				//trigger
				AdsManager.OnClicked(pos.x, pos.y);
			}

			if(gameManager.isBlocked())
			{
				return;
			}

			bool endedPerform = ended; //endedPerform =  eh para perform objeto somente se o ratinho estiver em cima do pressedObject quando soltar o clique
			
			// A dynamic scene takes precedence: while one is set, movingObject is not moved or
			// ended here. When it is set, endScroll's result replaces endedPerform.
			if(dynamicScene != null)
			{
				if(began)
				{
					dynamicScene.startScroll(pos.x, pos.y);
				}
				else if(moved)
				{
					dynamicScene.scroll(pos.x, pos.y);
				}
				else if(ended)
				{
					endedPerform = dynamicScene.endScroll(pos.x, pos.y);
				}
			}
			else if(movingObject != null)
			{
				if(moved)
				{
					movingObject.move(pos.x, pos.y);
				}
				else if(ended)
				{
					if(dynamicCamera != null)
					{
						movingObject.endMove(dynamicCamera, pos);
						movingObject = null;
					}
					else if(toolbarCamera != null)
					{
						movingObject.endMove(toolbarCamera, pos);
						movingObject = null;
					}
				}
			}

			// Raycasts only happen in press and release frames; move frames only scroll or drag.
			if(!began && !ended)
			{
				return;
			}
			
			// Starts from the current press, so if no camera changes it, nothing is committed
			// below.
			nextPressedObject = pressedObject;
			
			// The first camera whose ray hits anything on its layer stops the chain. Objects under
			// the main camera therefore shadow those under toolbar2, toolbar and dynamic, in that
			// order.
			if(!checkCamera(mainCamera, began, moved, ended, endedPerform))
			{
				if(!checkCamera(toolbar2Camera, began, moved, ended, endedPerform))
				{
					if(!checkCamera(toolbarCamera, began, moved, ended, endedPerform))
					{
						checkCamera(dynamicCamera, began, moved, ended, endedPerform);
					}
				}
			}
			
			// A cleared press unhighlights the old object. A new press highlights the new object
			// and, if no drag is active and it has a SceneMovableObject, starts dragging it from
			// pos.
			if(pressedObject != nextPressedObject)
			{
				if(nextPressedObject == null)
				{
					SceneUtils.updatePressedObjects(pressedObject, false);
				}
				else
				{
					SceneUtils.updatePressedObjects(nextPressedObject, true);
					
					if(movingObject == null)
					{
						SceneMovableObject nextMovingObject = nextPressedObject.GetComponent<SceneMovableObject>();
						if(nextMovingObject != null)
						{
							movingObject = nextMovingObject;

							nextMovingObject.startMove(pos.x, pos.y);
						}
					}
				}
				
				pressedObject = nextPressedObject;
			}
		}
		
		/**
		 * Checks if camera is not null, gets the object being pressed and the bool sceneObject that indicates this was an interactive object.
		 * If pressed and interactive, starts its startup. If released and interactive, starts its perform. 
		 **/
		private bool checkCamera(Camera camera, bool began, bool moved, bool ended, bool endedPerform)
		{
			if(camera == null)
			{
				return false;
			}
			
			Transform pressedObject = null;
			
			Ray ray = camera.ScreenPointToRay(pos);
			RaycastHit hit;

			// Only colliders on the camera's own layer are hit; for example, layer 8 gives the
			// mask 256.
			int layers = 1 << camera.gameObject.layer;
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, layers))
			{
				pressedObject = hit.transform;
			}

			//nao estah pressionando nenhum objeto mas pode estar pressionando um objeto da camera de baixo
			if(pressedObject == null)
			{
				updatePressedObject(this.pressedObject, false);
				
				return false;
			}

			// Releasing over a different object than the one pressed cancels the perform.
			if(endedPerform && pressedObject != null && pressedObject != this.pressedObject)
			{
				endedPerform = false;
			}
			
			SceneObject sceneObject = pressedObject.GetComponent<SceneObject>();

			// A hit without an action still returns true, so cameras lower in the chain are not
			// checked, but the press is cleared.
			if(sceneObject == null || sceneObject.action == GameAction.NONE)
			{
				updatePressedObject(pressedObject, false);
				
				return true;
			}

			// On began this marks the hit object as pressed; on a release it clears the press.
			updatePressedObject(pressedObject, began);

			if(endedPerform)
			{
				model.EventsManager.addEvent(new SceneEvent(model.EEventType.SCENE_OBJECT_PRESSED, pressedObject.gameObject));
			}
			
			return true;
		}
		
		/// <summary>
		/// When pressed is false and nothing is pressed, nextPressedObject is left as it is.
		/// </summary>
		private void updatePressedObject(Transform gameObject, bool pressed)
		{
			if(pressed && gameObject != null)
			{
				nextPressedObject = gameObject;
			}
			else if(this.pressedObject != null)
			{
				nextPressedObject = null;
			}
		}
		
		public void setMainCamera(Camera mainCamera)
		{
			this.mainCamera = mainCamera;
			
			if(mainCamera != null)
			{
				// The first enabled CameraTransition is used. If none is enabled, the stored
				// transition is left unchanged.
				CameraTransition[] cts = mainCamera.GetComponents<CameraTransition>();
				if(cts != null)
				{
					for(int i = 0; i < cts.Length; i++)
					{
						CameraTransition ct = cts[i];
						
						if(ct.enabled)
						{
							this.mainCameraTransition = ct;
							break;
						}
					}
				}
			}
			else
			{
				this.mainCameraTransition = null;
			}
		}
		
		public void setToolbarCamera(Camera toolbarCamera)
		{
			this.toolbarCamera = toolbarCamera;
			
			if(toolbarCamera != null)
			{
				this.toolbarCameraTransition = toolbarCamera.GetComponent<CameraTransition>();
			}
			else
			{
				this.toolbarCameraTransition = null;
			}
		}
		
		public void setToolbar2Camera(Camera toolbar2Camera)
		{
			this.toolbar2Camera = toolbar2Camera;
		}
		
		public void setDynamicCamera(Camera dynamicCamera)
		{
			this.dynamicCamera = dynamicCamera;
			
			if(dynamicCamera != null)
			{
				this.dynamicCameraTransition = dynamicCamera.GetComponent<CameraTransition>();
				// The DynamicScene on the dynamic camera switches Update to scroll handling.
				this.dynamicScene = dynamicCamera.GetComponent<DynamicScene>();
			}
			else
			{
				this.dynamicCameraTransition = null;
				this.dynamicScene = null;
			}
		}
		
		public void setGameManager(GameManager gameManager)
		{
			this.gameManager = gameManager;
		}
		
		
		public bool isMainCameraBusy()
		{
			if(mainCameraTransition != null && mainCameraTransition.busy())
			{
				return true;
			}
			
			return false;
		}
		
		public Camera getMainCamera()
		{
			return this.mainCamera;
		}

		public Camera getToolbarCamera()
		{
			return this.toolbarCamera;
		}
		
		public Camera getDynamicCamera()
		{
			return this.dynamicCamera;
		}
	}
}
