/*
 * Models the player's ball, which carries energy, the objects it last touched or activated, a
 * direction-inverted flag and a timed end sequence. StartExplosion or StartFail stops the ball and
 * starts a countdown in endLifeCycles with status 1. update counts it down and, when it reaches
 * zero, marks the status 2, triggers the end animation, notifies listeners and removes the ball.
 * An explosion also removes every ENEMY object that the level reports within range 8.
 */
using System;
using System.Collections.Generic;

namespace model {

	public sealed class LevelObjectBall : LevelObjectMovable {

		public static readonly int MAX_ENERGY = 1000;

		public static readonly int DEFAULT_ENERGY = 1000;

		private int energy;

		private LevelObject latestObject;

		private LevelObject latestActivatedObject;

		private int endMaxCycles;
		private int endLifeCycles;
		private int explosionStatus;
		private int failStatus;

		private bool directionInverted;



		public LevelObjectBall(int energy) {
			this.energy = energy;
			// The constructor accepts only an energy of exactly 3 and throws for any other value.
			if (energy != 3) {
				throw new Exception("Ball with non energy != 3!");
			}
		}

		public sealed override void initSpecificData() {
			setType(ELevelObjectType.BALL);
		}

		public sealed override void update(InputData input) {
			decreaseInvisibleCount();
			// endLifeCycles is zero until an end sequence starts, so ordinary updates skip the
			// countdown.
			if (endLifeCycles > 0) {
				endLifeCycles--;
				if (endLifeCycles == 0) {
					Level level = getLevel();
					// Explosion wins if both sequences were started; status 2 tells listeners that
					// the sequence has finished.
					if (explosionStatus > 0) {
						explosionStatus = 2;
					} else if (failStatus > 0) {
						failStatus = 2;
					}
					level.setEndAnimation(true);
					level.fireBallStatusChanged(this);
					level.removeObject(this);
					if (explosionStatus > 0) {
						level.fireLevelPlaySound(this, GameSound.LEVEL_BOMB_EXPLOSION);
						List<LevelObject> arroundObjects = level.getObjectsArround(this, 8);

						if (arroundObjects != null) {
							for (int i = 0; i < arroundObjects.Count; i++) {
								LevelObject arroundObject = arroundObjects[i];
								// ENEMY objects are cast to LevelObjectEnd, so this relies on that
								// being the class behind the ENEMY type; their energy is zeroed
								// before removal.
								if (arroundObject != null && arroundObject.getType() == ELevelObjectType.ENEMY) {
									LevelObjectEnd end = (LevelObjectEnd) arroundObject;
									end.setEnergy(0);
									level.removeObject(end);
								}
							}
						}
					}
				}
			}
		}

		public sealed override LevelObject activate(LevelObjectBall ball) {
			return this;
		}

		public LevelObject getLatestActivatedObject() {
			return latestActivatedObject;
		}

		public void setLatestActivatedObject(LevelObject latestActivatedObject) {
			this.latestActivatedObject = latestActivatedObject;
		}

		public LevelObject getLatestObject() {
			return latestObject;
		}

		public void setLatestObject(LevelObject latestObject) {
			this.latestObject = latestObject;
		}

		public sealed override bool activeOnlyInside(LevelObjectBall ball) {
			return false;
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

		public sealed override bool isPickable() {
			return false;
		}

		public sealed override bool isInventory() {
			return false;
		}

		/// <summary>
		/// Example: cellSize 60 and speedNormal 6 give endMaxCycles = 180 / 6 = 30 and
		/// endLifeCycles 31, so the ball ends on the 31st update. The multiplication comes before
		/// the integer division.
		/// </summary>
		public void StartExplosion() {
			Level level = getLevel();
			// Without a level, no countdown starts and only the direction is cleared.
			if (level != null) {
				level.fireLevelPlaySound(this, GameSound.LEVEL_BOMB_START_FIRE);
				ELevelSizes sizes = level.getLevelSizes();
				endMaxCycles = 3 * sizes.getCellSize() / sizes.getSpeedNormal();
				endLifeCycles = endMaxCycles + 1;
				explosionStatus = 1;
				level.fireBallStatusChanged(this);
			}
			setDirection(EDirection.UNDEFINED);
		}

		public void StartFail() {
			Level level = getLevel();
			if (level != null) {
				ELevelSizes sizes = level.getLevelSizes();
				// Same timing scheme as an explosion but two cells long, with no sound at the
				// start.
				endMaxCycles = 2 * sizes.getCellSize() / sizes.getSpeedNormal();
				endLifeCycles = endMaxCycles + 1;
				failStatus = 1;
				level.fireBallStatusChanged(this);
			}
			setDirection(EDirection.UNDEFINED);
		}

		public int getExplosionStatus() {
			return explosionStatus;
		}

		public int getFailStatus() {
			return failStatus;
		}

		public bool getDirectionInverted() {
			return directionInverted;
		}

		public void setDirectionInverted(bool directionInverted) {
			this.directionInverted = directionInverted;
		}
	}

}
