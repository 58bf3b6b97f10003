/*
 * Base class for drag-and-drop objects. startMove records the pointer and transform state, doubles
 * the object's scale and moves it to the toolbar layer. move shifts the object in the XZ plane by
 * the pointer delta scaled to screen size. endMove raycasts from the release point for a
 * SceneLevelObject, snaps an object that never counted as moved back to its start, and passes the
 * target and release screen ratios to the subclass's perform.
 */
using UnityEngine;

namespace scene
{
	public abstract class SceneMovableObject : MonoBehaviour 
	{
		/// <summary>
		/// Fraction of screen width or height the pointer must travel from its start before the
		/// drag counts as a move.
		/// </summary>
		private float MIN_RATIO_MOVED = 0.02f;
		/// <summary>
		/// World distance that spans the full screen width; Y_RATIO does the same for height. On a
		/// 1600-pixel-wide screen a 100-pixel drag gives 16 * 100 / 1600 = 1 unit.
		/// </summary>
		private float X_RATIO = 16.0f;
		private float Y_RATIO = 10.0f;

		private float MOVING_SCALE = 2;

		protected Vector3 startScale = Vector3.zero;
		protected Vector3 startPos = Vector3.zero;
		protected Vector3 startLocalPos = Vector3.zero;

		private Vector2 screenSize = Vector2.zero;
		
		public bool blocked = false;

		private float startX = 0.0f;
		private float startY = 0.0f;
		private float lastX = 0.0f;
		private float lastY = 0.0f;
		protected bool moved = false;
		
		public virtual bool startMove(float x, float y) 
		{
			moved = false;
			
			startX = x;
			startY = y;
			lastX = startX;
			lastY = startY;
			
			screenSize = SceneUtils.getScreenArea();
			
			startPos = transform.position;
			startLocalPos = transform.localPosition;
			startScale = transform.localScale;
			transform.localScale = startScale * MOVING_SCALE;
			
			SceneUtils.setLayer(gameObject, GameFlow.TOOLBAR2_LAYER);
			return true;
		}
		
		public virtual void move(float x, float y) 
		{
			if(blocked)
			{
				return;
			}
			
		
			float transX = X_RATIO * (x - lastX) / screenSize.x;
			float transY = Y_RATIO * (y - lastY) / screenSize.y;

			// Screen Y maps onto world Z, so the object slides across the ground plane.
			transform.position = transform.position + new Vector3(transX, 0, transY);
			
			// With a 1000-pixel screen width, x must differ from startX by more than 20 pixels.
			if(Mathf.Abs((x - startX) / screenSize.x) > MIN_RATIO_MOVED) 
			{
				moved = true;
			}
			else if(Mathf.Abs((y - startY) / screenSize.y) > MIN_RATIO_MOVED) 
			{
				moved = true;
			}

			lastX = x;
			lastY = y;
		}
		
		public virtual bool endMove(Camera camera, Vector2 pos) 
		{
			float x = pos.x;
			float y = pos.y;
			
			// A blocked object treats the release as happening at the start point.
			if(blocked)
			{
				x = startX;
				y = startY;
			}
			
			float xFinalRatio = x / screenSize.x; 
			float yFinalRatio = y / screenSize.y;
			float transX = X_RATIO * xFinalRatio;
			float transY = Y_RATIO * yFinalRatio;
			
			Transform objectEnd = null;
			
			Ray ray = camera.ScreenPointToRay(new Vector2(x, y));
			RaycastHit hit;
			// Only colliders on the camera's own layer can be hit.
			int mask = 1 << camera.gameObject.layer;
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, mask))
			{
				objectEnd =  hit.transform;
			}
			
			// An object that never passed the threshold returns to its start local position.
			if(!moved)
			{
				transform.localPosition = startLocalPos;
			}

			return perform(objectEnd != null ? objectEnd.GetComponent<SceneLevelObject>() : null, xFinalRatio, yFinalRatio);
		}

		public bool hasMoved()
		{
			return moved;
		}

		public abstract bool perform(SceneLevelObject sceneObjectEnd, float xRatio, float yRatio);
	}
}
