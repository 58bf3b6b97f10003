/*
 * Models a placed bomb that explodes after a fixed number of updates and removes every ENEMY
 * object that the level reports within range 8. lifeCycles uses -1 for "not started yet" and -2
 * for "already exploded". The timer is sized from the level on the first update that has a level.
 */
using System;

using System.Collections.Generic;
namespace model {

	public sealed class LevelObjectBomb : LevelObjectMovable {

		private readonly int initialEnergy;

		private int lifeCycles = -1;

		private int maxLifeCycles;

		private LevelObjectSpotBomb spotBomb;

		public LevelObjectBomb(int initialEnergy) {
			this.initialEnergy = initialEnergy;
			// The constructor accepts only -1 and throws otherwise.
			if (initialEnergy != -1) {
				throw new Exception("LevelObjectBomb with energy != -1!");
			}
		}

		public sealed override void initSpecificData() {
			setType(ELevelObjectType.BOMB);
		}

		public sealed override LevelObject activate(LevelObjectBall ball) {
			return this;
		}

		public sealed override bool activeOnlyInside(LevelObjectBall ball) {
			return false;
		}

		public sealed override void update(InputData input) {
			// After the explosion, updates do nothing.
			if (lifeCycles == -2) {
				return;
			}
			Level level = getLevel();
			if (level != null) {
				if (lifeCycles == -1) {
					ELevelSizes sizes = level.getLevelSizes();
					// Division happens before the multiplication. Example: cellSize 50 and
					// speedNormal 6 give 50 / 6 = 8, times 3 = 24 updates.
					maxLifeCycles = sizes.getCellSize() / sizes.getSpeedNormal() * 3;
					lifeCycles = maxLifeCycles;
				}
				// The first update both sets and decrements the counter, so the bomb explodes on
				// the maxLifeCycles-th update.
				lifeCycles--;

				if (lifeCycles == 0) {
					// Marked exploded before removal, so later updates exit early.
					lifeCycles = -2;
					level.removeObject(this);

					List<LevelObject> arroundObjects = level.getObjectsArround(this, 8);

					if (arroundObjects != null) {
						for (int i = 0; i < arroundObjects.Count; i++) {
							LevelObject arroundObject = arroundObjects[i];
							// Same cleanup as a ball explosion: enemies are cast to
							// LevelObjectEnd, their energy is zeroed, and they are removed.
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

		public override bool equalsItemType(LevelObject otherObject) {
			return false;
		}

		public sealed override bool isPickable() {
			return false;
		}

		public int getLifeCycles() {
			return lifeCycles;
		}

		public int getMaxLifeCycles() {
			return maxLifeCycles;
		}

		public LevelObjectSpotBomb getSpotBomb() {
			return spotBomb;
		}

		public void setSpotBomb(LevelObjectSpotBomb spotBomb) {
			this.spotBomb = spotBomb;
		}

		public sealed override bool isInventory() {
			return false;
		}
	}

}
