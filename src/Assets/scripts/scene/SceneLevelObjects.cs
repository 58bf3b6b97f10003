/*
 * Base for scenes that build level content from prefabs. instantiateSceneObjectCommun maps a model
 * object's type, and for shields and keys its subtype, to an assigned prefab and returns a new
 * instance. addLevelButtonInfo loads the level model and decorates its button with a gem tag, a
 * spinning coin marker in one corner and the level's inventory object in another. It returns the
 * number of gems it displayed.
 */
using model;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace scene
{
	public abstract class SceneLevelObjects : MonoBehaviour
	{
		protected static readonly float DYNAMIC_MAX_X = 4.4f;
		/// <summary>
		/// Side length of a level button in world units, used to place markers in its corners.
		/// </summary>
		protected static readonly float SPOT_SIZE = 1.2f;

		// stars
		protected static readonly float DOT_POS1 = 0.35f;
		protected static readonly float DOT_POS2 = 0.5f;
		protected static readonly float DOT_POS3 = 0.65f;
		protected static readonly float DOT_RATIO1 = 0.1f;
		protected static readonly float DOT_RATIO2 = 0.5f;
		protected static readonly float DOT_RATIO3 = 0.9f;

		protected static readonly float STARS_PARENT_REL_SIZE = 0.3f;
		protected static readonly float STARS_PARENT_REL_X_GAP = 0.085f;
		protected static readonly float STARS_PARENT_REL_BORDER_X = 0.025f;
		protected static readonly float STARS_PARENT_REL_BORDER_Y = -0.1f;
		protected static readonly float STAR_SIZE = 1.2f;
		protected static readonly float STAR_POS_Z = 0.55f;

		// coins
		protected static readonly float COIN_PARENT_REL_SIZE = 0.3f;
		protected static readonly float COIN_SIZE = 1.2f;
		protected static readonly float COIN_POS_Z = 0.55f;
		// objects
		protected static readonly float INVENTORY_OBJECT_PARENT_REL_SIZE = 0.3f;
		protected static readonly float INVENTORY_OBJECT_SIZE = 1.2f;
		protected static readonly float INVENTORY_OBJECT_POS_Z = 0.55f;

		public Transform tip;

		public Transform shieldFire;
		public Transform shieldIce;
		public Transform shieldLightning;
		public Transform shieldWater;
		public Transform shieldAll;

		public Transform keyGold;
		public Transform keySilver;
		public Transform keyBronze;

		public Transform dirInverterObj;
		public Transform spotEnablerObj;
		public Transform magnet;
		public Transform fan;

		public Transform coin1;
		public Transform coin3;

		/// <summary>
		/// Returns null for every other object type and for shield or key subtypes without a
		/// branch.
		/// </summary>
		protected Transform instantiateSceneObjectCommun (LevelObject levelObject)
		{
			Transform t = null;
			if (levelObject.getType () == ELevelObjectType.SHIELD) {
				LevelObjectShield shield = (LevelObjectShield)levelObject;
				if (shield.getEnergyType () == EEnergyType.FIRE) {
					t = Instantiate (shieldFire);
				} else if (shield.getEnergyType () == EEnergyType.ICE) {
					t = Instantiate (shieldIce);
				} else if (shield.getEnergyType () == EEnergyType.LIGHTNING) {
					t = Instantiate (shieldLightning);
				} else if (shield.getEnergyType () == EEnergyType.WATER) {
					t = Instantiate (shieldWater);
				} else if (shield.getEnergyType () == EEnergyType.UNDEFINED) {
					t = Instantiate (shieldAll);
				}
			} else if (levelObject.getType () == ELevelObjectType.KEY) {
				LevelObjectKey key = (LevelObjectKey)levelObject;
				if (key.getKeyType () == EKeyType.GOLD) {
					t = Instantiate (keyGold);
				} else if (key.getKeyType () == EKeyType.SILVER) {
					t = Instantiate (keySilver);
				} else if (key.getKeyType () == EKeyType.BRONZE) {
					t = Instantiate (keyBronze);
				}
			} else if (levelObject.getType () == ELevelObjectType.DIRECTION_INVERTER) {
				t = Instantiate (dirInverterObj);
			} else if (levelObject.getType () == ELevelObjectType.SPOT_ENABLER) {
				t = Instantiate (spotEnablerObj);
			} else if (levelObject.getType () == ELevelObjectType.MAGNET) {
				t = Instantiate (magnet);
			} else if (levelObject.getType () == ELevelObjectType.ROOF_VIEWER) {
				t = Instantiate (fan);
			}
			return t;
		}

		public int addLevelButtonInfo (int levelId, Transform btn, int layer)
		{
			int addedGems = 0;
			Vector3 pos = btn.position;
			// Buttons lie in the x/z plane, so the button's z serves as the vertical coordinate
			// y0.
			float x0 = pos.x + 0f;
			float y0 = pos.z - 0f;

			int packId = Levels.getPackId (levelId);
			Level l = LevelFactory.getLevel (GameFlow.inventory, GameFlow.gemShop, levelId, false);
			int coin = l.getCoin ();
			LevelObject invObj = l.getInventoryObject ();
			// Pack ids start at 1, so the gem price lookup uses packId - 1.
			int gems = l.isNeedGems () ? Inventory.GET_LEVEL_GEMS [packId - 1].getGems () : 0;

			// The gem tag shows only when the level's gem-shop entry has not been bought. That is
			// the only case counted in the returned total.
			if (gems > 0 && !GameFlow.gemShop.Contains (Inventory.GET_LEVEL_NAME + levelId)) {
				Vector3 pos2 = pos + new Vector3 (0f, 0.7f, -0.4f);
				Transform button2 = SceneUtils.addGemTag (pos2, btn, GameFlow.UNTAGGED, layer, gems);
				button2.localScale *= 0.75f;
				button2.name = "GemTag" + levelId;
				addedGems = gems;
			}
			if (coin > 0) {
				// pSize = 0.3 × 1.2 = 0.36. The marker centre sits 1.2/2 − 0.36/2 = 0.42 beyond
				// the button centre in both x and z, which is its top-right corner.
				float pSize = COIN_PARENT_REL_SIZE * SPOT_SIZE;
				float x2 = x0 + SPOT_SIZE / 2 - pSize / 2;
				float y2 = y0 + SPOT_SIZE / 2 - pSize / 2;
				// A single coin uses coin1, and any larger count uses coin3. The colliders on the
				// marker are turned off.
				Transform coinObj = Instantiate (coin == 1 ? coin1 : coin3);
				// The marker is positioned and tilted through a new holder, then reparented to the
				// button. Setting Transform.parent keeps its world position and rotation.
				Transform parent2 = new GameObject ().transform;
				parent2.position = new Vector3 (x2, COIN_POS_Z, y2);
				coinObj.name = "Gems" + levelId;
				coinObj.parent = parent2.transform;
				coinObj.localPosition = Vector3.zero;
				coinObj.localScale = new Vector3 (pSize * COIN_SIZE, pSize * COIN_SIZE, pSize * COIN_SIZE);
				if (coin == 1) {
					coinObj.GetComponent<MeshCollider> ().enabled = false;
					parent2.Rotate (new Vector3 (-10, 10, 0));
				} else {
					MeshCollider[] colliders = coinObj.GetComponentsInChildren<MeshCollider> ();
					foreach (MeshCollider mc in colliders) {
						mc.enabled = false;
					}
					parent2.Rotate (new Vector3 (45, 25, 0));
				}
				ObjectAnimatorRotate a = coinObj.gameObject.AddComponent<ObjectAnimatorRotate> ();
				// Range(0, 2) on ints returns 0 or 1, so each spin direction is equally likely.
				a.animationDelta = UnityEngine.Random.Range (0, 2) == 0 ? 5 : -5;
				a.rotateAxis = SceneAxis.Y;
				coinObj.parent = btn;
				SceneUtils.setLayer (coinObj.gameObject, layer);
			}
			if (invObj != null) {
				Transform inventoryObj = instantiateSceneObjectCommun (invObj);
				float pSize = SPOT_SIZE * INVENTORY_OBJECT_PARENT_REL_SIZE;
				// Mirror of the coin placement: x2 lies 0.42 left of the button centre, which puts
				// the object in the top-left corner.
				float x2 = x0 - SPOT_SIZE / 2 + pSize / 2;
				float y2 = y0 + SPOT_SIZE / 2 - pSize / 2;
				Transform parent2 = new GameObject ().transform;
				parent2.position = new Vector3 (x2, INVENTORY_OBJECT_POS_Z, y2);
				inventoryObj.name = "InventoryObject" + levelId;
				inventoryObj.parent = parent2.transform;
				inventoryObj.localPosition = Vector3.zero;
				inventoryObj.localScale = new Vector3 (pSize * INVENTORY_OBJECT_SIZE, pSize * INVENTORY_OBJECT_SIZE, pSize * INVENTORY_OBJECT_SIZE);
				MeshCollider collider = inventoryObj.GetComponent<MeshCollider> ();
				if (collider != null) {
					collider.enabled = false;
				}
				// The roof-viewer object gets neither the tilt nor the spin.
				if (invObj.getType () != ELevelObjectType.ROOF_VIEWER) {
					parent2.Rotate (new Vector3 (-10, -10, 0));
					ObjectAnimatorRotate a = inventoryObj.gameObject.AddComponent<ObjectAnimatorRotate> ();
					a.animationDelta = UnityEngine.Random.Range (0, 2) == 0 ? 5 : -5;
					a.rotateAxis = SceneAxis.Y;
				}
				inventoryObj.parent = btn;
				SceneUtils.setLayer (inventoryObj.gameObject, layer);
			}
			return addedGems;
		}
	}
}
