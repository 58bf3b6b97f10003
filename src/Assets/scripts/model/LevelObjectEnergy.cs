/*
 * Shared damage logic for hazards that cost the ball one point of energy unless a shield absorbs
 * the hit. A shield of the matching energy type is tried first, then a generic UNDEFINED shield. A
 * ball whose energy reaches zero is removed with a failure sound.
 */
using System.Collections.Generic;
namespace model {

	public abstract class LevelObjectEnergy : LevelObjectMovable {

		protected LevelObjectEnergy() {}

		public LevelObject activateEnergy(LevelObjectBall ball, EEnergyType energyType) {
			// An inactive hazard does nothing.
			if (!isActive()) {
				return this;
			}
			int energy = ball.getEnergy();
			LevelObject shieldObject = null;
			if (getLevel().getInventory() != null) {
				List<LevelObject> inventoryObjects = getLevel().getInventory().getCurrentObjects();
				// Falls back to a generic shield only when no active shield of this type is found.
				shieldObject = shieldWasActivated(inventoryObjects, energyType);
				if (shieldObject == null) {
					shieldObject = shieldWasActivated(inventoryObjects, EEnergyType.UNDEFINED);
				}
			}
			if (shieldObject != null) {
				getLevel().fireLevelPlaySound(this, GameSound.LEVEL_SHIELD_ACTIVATED);
				getLevel().inventoryObjectUsed(shieldObject);
			} else {
				// Example: energy 3 becomes 2, with a damage sound and a LEVEL_DAMAGE event.
				energy -= 1;
				getLevel().fireLevelPlaySound(this, GameSound.LEVEL_DAMAGE);
				EventsManager.addEvent(new LevelEvent(EEventType.LEVEL_DAMAGE, ball));
				
				if (energyType == EEnergyType.LIGHTNING) {
					// Lightning also makes the ball invisible for 3 * cellSize / speedNormal
					// updates, for example 3 * 60 / 6 = 30.
					ball.setInvisibleCount(3 * ball.getLevel().getCellSize() / ball.getLevel().getLevelSizes().getSpeedNormal());
				}
			}
			// Clamping keeps energy from going negative, so the zero check below also covers a
			// ball that already had no energy.
			if (energy < 0) {
				energy = 0;
			}
			if (energy == 0) {
				getLevel().fireLevelPlaySound(this, GameSound.LEVEL_BOMB_FAIL);
				ball.getLevel().removeObject(ball);
			}
			// The new energy is stored even after the ball has been removed.
			ball.setEnergy(energy);
			return this;
		}

		/// <summary>
		/// Takes the first active shield whose energy type matches and deactivates it right away,
		/// so one shield absorbs exactly one hit.
		/// </summary>
		private LevelObject shieldWasActivated(List<LevelObject> currentObjects, EEnergyType energyType) {
			for (int a = 0; a < currentObjects.Count; a++) {
				LevelObject currentObject = currentObjects[a];
				if (currentObject.getType() == ELevelObjectType.SHIELD) {
					LevelObjectShield shield = (LevelObjectShield) currentObject;
					if (shield.isActive() && energyType == shield.getEnergyType()) {
						shield.setActive(false);
						return shield;
					}
				}
			}
			return null;
		}
	}

}
