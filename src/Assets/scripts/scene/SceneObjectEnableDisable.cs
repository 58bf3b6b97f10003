/*
 * Shows a list of transforms one at a time by switching each between the toolbar layer and the
 * hidden layer. Objects are added with addSceneObj, start() begins the cycle, and FixedUpdate
 * walks the list from last to first, wrapping around. reset destroys all added objects and stops
 * the cycle.
 */
using UnityEngine;
using System.Collections.Generic;

namespace scene
{
	public class SceneObjectEnableDisable : MonoBehaviour
	{
		private List<Transform> sceneObjs = new List<Transform>();
		
		private bool started = false;
		private int step = 0;
		
		private int currentObjId = 0;
		/// <summary>
		/// Mirrors the list size; reset clears both together.
		/// </summary>
		private int sceneObjsCount = 0;
		private bool showNext = false;

		public void addSceneObj(Transform sceneObj)
		{
			sceneObjs.Add(sceneObj);
			sceneObjsCount++;
		}
		
		public void reset()
		{
			foreach(Transform sceneObj in sceneObjs)
			{
				Destroy(sceneObj.gameObject);
			}
			sceneObjs.Clear();
			
			started = false;
			step = 0;
			currentObjId = 0;
			sceneObjsCount = 0;
		}
		
		public void start()
		{
			started = true;
			step = 0;
			currentObjId = 0;
		}
	
		public void FixedUpdate()
		{
			if(!started)
			{
				return;
			}
	
			if(sceneObjsCount < 1)
			{
				return;
			}

			// currentObjId is 1-based and 0 means nothing is shown yet, so the cycle begins with
			// the last object added.
			if(currentObjId < 1)
			{
				currentObjId = sceneObjs.Count;
				enableDisable(sceneObjs[currentObjId - 1], true);
			}

			// step grows by 10 each fixed update and switches after passing 1000, about 100 fixed
			// updates per object.
			step += 10;
			if(step > 1000)
			{
				step = 10;
				enableDisable(sceneObjs[currentObjId - 1], false);
				currentObjId--;
				if(currentObjId < 1)
				{
					currentObjId = sceneObjs.Count;
				}
				// The next object appears on the following fixed update, leaving one step with
				// nothing visible.
				showNext = true;
			}
			else if(showNext)
			{
				showNext = false;
				enableDisable(sceneObjs[currentObjId - 1], true);
			}
		}
		
		private void enableDisable(Transform sceneObj, bool enable)
		{
			SceneUtils.setLayer(sceneObj.gameObject, enable ? GameFlow.TOOLBAR_LAYER : GameFlow.HIDDEN_LAYER);
		}
	}
}
