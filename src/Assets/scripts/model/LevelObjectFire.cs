/*
 * Models a fire hazard that passes activation to the shared energy logic with the FIRE type, so a
 * fire shield or a generic shield can absorb it. Any two fire objects count as the same item type.
 */
namespace model {

	public sealed class LevelObjectFire : LevelObjectEnergy {

		public LevelObjectFire() {
		}

		public sealed override void initSpecificData() {
			setType(ELevelObjectType.FIRE);
		}

		public sealed override LevelObject activate(LevelObjectBall ball) {
			return activateEnergy(ball, EEnergyType.FIRE);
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

		public sealed override bool isPickable() {
			return false;
		}

		public sealed override bool isInventory() {
			return false;
		}
	}

}
