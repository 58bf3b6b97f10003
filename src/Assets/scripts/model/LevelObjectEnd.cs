/*
 * Models the movable ENEMY object, which needs positive energy and bounces back when it runs into
 * a block. Explosions elsewhere set its energy to zero before removing it.
 */
using System;
namespace model {

	public sealed class LevelObjectEnd : LevelObjectCollidable {

		private int energy;

		public LevelObjectEnd(int energy) {
			this.energy = energy;
			// The constructor rejects zero or negative energy.
			if (energy < 1) {
				throw new Exception("End with non positive energy!");
			}
		}

		public sealed override void initSpecificData() {
			setType(ELevelObjectType.ENEMY);
		}

		public sealed override void update(InputData input) {
		}

		public sealed override void colision(LevelObjectBall ball, bool blockColision, bool ballColision) {
			if (blockColision) {
				// Same reversal rule as the energy block: reverse when it was turning or is in the
				// middle of a cell. A ball collision has no effect here.
				if (getPreviousDirection() != EDirection.UNDEFINED && getPreviousDirection() != getDirection().getInverse() || isInMiddle()) {
					getPath().swapDirection(isInside());

					if (isInMiddle()) {
						setDirection(getDirection().getInverse());
					} else {
						setDirection(getPreviousDirection().getInverse());
					}

				}
			}
		}

		public sealed override bool computeCollisions(bool sameAxis) {
			return true;
		}

		public sealed override bool isMovable() {
			return true;
		}

		public int getEnergy() {
			return energy;
		}

		public void setEnergy(int energy) {
			this.energy = energy;
		}

		public override bool equalsItemType(LevelObject otherObject) {
			return false;
		}
	}

}
