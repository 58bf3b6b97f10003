/*
 * Models a movable block with an energy counter: each ball hit takes one point, and the block
 * disappears when the counter reaches zero.
 */
namespace model {

	public sealed class LevelObjectBlockEnergy : LevelObjectCollidable {

		private int energy;

		public LevelObjectBlockEnergy(int energy) {
			this.energy = energy;
		}

		public sealed override void initSpecificData() {
			setType(ELevelObjectType.BLOCK_ENERGY);
		}

		public sealed override void update(InputData input) {
		}

		public sealed override void colision(LevelObjectBall ball, bool blockColision, bool ballColision) {
			if (blockColision) {
				// && binds tighter than ||, so the path is reversed when the block was turning
				// (previous direction known and not the opposite of the current one) or when it is
				// in the middle of a cell.
				if (getPreviousDirection() != EDirection.UNDEFINED && getPreviousDirection() != getDirection().getInverse() || isInMiddle()) {
					getPath().swapDirection(isInside());

					if (isInMiddle()) {
						setDirection(getDirection().getInverse());
					} else {
						setDirection(getPreviousDirection().getInverse());
					}
				}
			} else if (ballColision) {
				// Energy never goes below zero. Example: energy 2 plays the reduced sound on the
				// first hit and is removed on the second; a block starting at 0 is removed on its
				// first hit.
				if (energy > 0) {
					energy--;
				}
				if (energy >= 1) {
					getLevel().fireLevelPlaySound(this, GameSound.LEVEL_BLOCK_ENERGY_REDUCED);
				} else {
					getLevel().fireLevelPlaySound(this, GameSound.LEVEL_BLOCK_ENERGY_DISAPEAR);
					getLevel().removeObject(this);
				}
			}
		}

		/// <summary>
		/// Collides only with movement along its own axis.
		/// </summary>
		public sealed override bool computeCollisions(bool sameAxis) {
			return sameAxis;
		}

		public sealed override bool isMovable() {
			return true;
		}

		public override bool equalsItemType(LevelObject otherObject) {
			return false;
		}

		public int getEnergy() {
			return energy;
		}
	}

}
