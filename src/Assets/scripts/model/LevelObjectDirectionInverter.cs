/*
 * Models a pickable inventory item that reverses every ball's direction when the level starts with
 * it in the inventory. Picking it up works like a coin, and any two inverters count as the same
 * item type.
 */
namespace model {
	public sealed class LevelObjectDirectionInverter : LevelObjectMovable {

		public LevelObjectDirectionInverter() {
		}

		public sealed override void initSpecificData() {
			setType(ELevelObjectType.DIRECTION_INVERTER);
		}

		public sealed override LevelObject activate(LevelObjectBall ball) {
			getLevel().fireLevelPlaySound(this, GameSound.LEVEL_NEW_OBJECT_PICKED);
			getLevel().addNewObject(this);
			return this;
		}

		public sealed override bool activeOnlyInside(LevelObjectBall ball) {
			return false;
		}

		public sealed override void update(InputData input) {
		}

		public override bool equalsItemType(LevelObject otherObject) {
			if (otherObject == null || otherObject.getType() != getType()) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Each ball is reversed and flagged as inverted, and the item is reported as used only
		/// after all balls have been handled.
		/// </summary>
		public override void applyLevelInventoryOnStart(Level level) {
			level.fireLevelPlaySound(this, GameSound.LEVEL_DIRECTION_INVERTER_ACTIVATED);
			for (int a = 0; a < level.getLevelObjectsBalls().Count; a++) {
				LevelObjectBall ball = level.getLevelObjectsBalls()[a];
				ball.setDirection(ball.getDirection().getInverse());
				ball.setDirectionInverted(true);
			}
			level.inventoryObjectUsed(this);
		}

		public sealed override bool isPickable() {
			return true;
		}

		public sealed override bool isInventory() {
			return true;
		}
	}

}
