/*
 * Base behaviour for tappable scene objects, carrying an action, a reference ID and a sound for
 * other code to read. Unity callbacks are forwarded to virtual Object* hooks that subclasses
 * override. The object named "MainObject" reports the scene as loaded on Start. onPressed scales
 * the object by the pressed ratio and onReleased restores it, and both push the pressed state to
 * ObjectAnimator components on the object and on a matching "Halo" object.
 */
using UnityEngine;

using model;

namespace scene
{
	public class SceneObject : MonoBehaviour
	{
		public GameAction action;
		public int refId = 0;
		public GameSound sound;
		
		private Vector3 defaultPos = Vector3.zero;
		private Vector3 defaultScale = Vector3.zero;
		
		private bool pressed = false;
		private bool loaded = false;
		
		/// <summary>
		/// Starts from the GameFlow default and can be replaced through setPressedScaleRatio; the
		/// new value takes effect on the next press.
		/// </summary>
		private float pressedScaleRatio = GameFlow.PRESSED_SCALE_RATIO;
		
		void Awake() 
		{
		}

		void Start()
		{
			if("MainObject".Equals(gameObject.name))
			{
				GameFlow.SceneLoaded();
			}
			
			ObjectStart();
		}
		
		public virtual void ObjectStart() 
		{
		}
	
		void Update()  
		{
			ObjectUpdate();
		}
	
		public virtual void ObjectUpdate() 
		{
		}
	
		void FixedUpdate()
		{		
			if(!loaded)
			{
				loaded = true;				
			}

			ObjectFixedUpdate();
		}
		
		public virtual void ObjectFixedUpdate() 
		{
		}
	
		void OnDestroy()
		{
			ObjectOnDestroy();
		}
		
		public virtual void ObjectOnDestroy()
		{
		}

		public void onPressed()
		{
			defaultPos = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z);
			defaultScale = gameObject.transform.localScale;
			
			gameObject.transform.position = defaultPos;
			// Scales every axis by the ratio, so a ratio of 0.9 turns a scale of 1 into 0.9.
			gameObject.transform.localScale = new Vector3(defaultScale.x * pressedScaleRatio, defaultScale.y * pressedScaleRatio, defaultScale.z * pressedScaleRatio);
			
			pressed = true;
			
			updateAnimators();
		}
		
		/// <summary>
		/// Expects a prior onPressed, because defaultScale is captured only there.
		/// </summary>
		public void onReleased()
		{			
			defaultPos = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z);

			gameObject.transform.position = defaultPos;
			gameObject.transform.localScale = defaultScale;
			
			pressed = false;
			
			updateAnimators();
		}
		
		public bool isPressed()
		{
			return pressed;
		}

		private void updateAnimators()
		{
			updateAnimators(gameObject);
			
			// The halo is found anywhere in the scene by this object's name plus "Halo".
			GameObject haloObj = GameObject.Find(transform.name + "Halo");
			if(haloObj != null)
			{
				updateAnimators(haloObj);
			}
		}
		
		private void updateAnimators(GameObject go)
		{
			ObjectAnimator[] animators = go.GetComponents<ObjectAnimator>();
			if(animators != null && animators.Length > 0)
			{
				for(int i = 0; i < animators.Length; i++)
				{
					animators[i].setPressed(pressed, pressedScaleRatio);
				}
			}
		}
		
		public void setPressedScaleRatio(float pressedScaleRatio)
		{
			this.pressedScaleRatio = pressedScaleRatio;
		}
	}
}
