/*
 * Models an ice hazard that passes activation to the shared energy logic with the ICE type, so an
 * ice shield or a generic shield can absorb it. Any two ice objects count as the same item type.
 */
namespace model {

	public sealed class LevelObjectIce : LevelObjectEnergy {

		public LevelObjectIce() {
		}

		public sealed override void initSpecificData() {
			setType(ELevelObjectType.ICE);
		}

		public sealed override LevelObject activate(LevelObjectBall ball) {
			return activateEnergy(ball, EEnergyType.ICE);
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
