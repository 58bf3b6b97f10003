/*
 * Lets a toolbar item be dragged onto a level spot. perform asks the level to place the item's
 * model object into the spot under the pointer. endMove then takes the base result: it restores
 * the item's start transform, or hands the item to the level manager and plays a sound.
 */
using model;
using UnityEngine;
using UnityEngine.EventSystems;

namespace scene
{
	public class SceneLevelMovableObject : SceneMovableObject
	{
		public override bool endMove (Camera camera, Vector2 pos)
		{
			bool ret = base.endMove (camera, pos);
			// moved comes from the base class. An item that was only tapped goes back to its local
			// start position and plays no sound.
			if (moved) {
				// A successful drop puts the dragged transform back to its start position and
				// scale. A failed drop lets the level manager reset it instead.
				if (ret) {
					transform.position = startPos;
					transform.localScale = startScale;
				} else {

					SceneLevelManager manager = GameObject.Find ("MainObject").GetComponent<SceneLevelManager> ();
					manager.resetObjectPositionAndScale (transform, startLocalPos, startScale);
					GameManager.getGameManager ().PlaySound (GameSound.LEVEL_TOOLBAR_ITEM_MOVING_1);
				}
			} else {
				transform.localPosition = startLocalPos;
			}
			return ret;
		}

		public override bool perform (SceneLevelObject sceneObjectEnd, float xRatio, float yRatio)
		{
			if (!moved) {
				transform.localScale = startScale;
				SceneUtils.setLayer (gameObject, GameFlow.TOOLBAR_LAYER);
			}
			if (sceneObjectEnd != null) {
				LevelObject levelObject = sceneObjectEnd.getLevelObject ();
				if (levelObject.getType () == ELevelObjectType.SPOT) {
					SceneLevelObject so = GetComponent<SceneLevelObject> ();
					if (GameFlow.level.addObjectFromToolbar ((LevelObjectSpot)levelObject, so.getLevelObject ())) {
						return true;
					}
				}
			}
			return false;
		}

	}
}
