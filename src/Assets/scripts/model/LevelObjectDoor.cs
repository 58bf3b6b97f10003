/*
 * Models a movable door that blocks movement on its own axis until an active key of the same type
 * is found in the level inventory. The first matching key is consumed and the door removed.
 */
using System.Collections.Generic;
namespace model {

	public sealed class LevelObjectDoor : LevelObjectCollidable {

		private EKeyType keyType;

		public LevelObjectDoor(EKeyType keyType) {
			this.keyType = keyType;
		}

		public sealed override void initSpecificData() {
			setType(ELevelObjectType.DOOR);
		}

		public sealed override void update(InputData input) {
		}

		public sealed override void colision(LevelObjectBall ball, bool blockColision, bool ballColision) {}

		public sealed override bool computeCollisions(bool sameAxis) {
			// Cross-axis movement never collides with the door.
			if (!sameAxis) {
				return false;
			}
			if (getLevel().getInventory() != null) {
				getLevel().getInventory().getCurrentObjects();
				List<LevelObject> inventoryObjects = getLevel().getInventory().getCurrentObjects();
				for (int a = 0; a < inventoryObjects.Count; a++) {
					LevelObject inventoryObject = inventoryObjects[a];
					if (inventoryObject.getType() == ELevelObjectType.KEY) {
						LevelObjectKey key = (LevelObjectKey) inventoryObject;
						// Only an active key of matching type opens the door; the key is
						// deactivated and reported used, so it cannot open a second door.
						if (key.getKeyType() == getKeyType() && key.isActive()) {
							getLevel().fireLevelPlaySound(this, GameSound.LEVEL_DOOR);
							key.setActive(false);
							getLevel().removeObject(this);
							getLevel().inventoryObjectUsed(key);
							// Returning false lets the mover pass the door in the same step that
							// removes it.
							return false;
						}
					}
				}
			}
			// No inventory or no usable key means the door blocks.
			return true;
		}

		public sealed override bool isMovable() {
			return true;
		}

		public EKeyType getKeyType() {
			return keyType;
		}

		public void setKeyType(EKeyType keyType) {
			this.keyType = keyType;
		}

		public override bool equalsItemType(LevelObject otherObject) {
			return false;
		}
	}

}
