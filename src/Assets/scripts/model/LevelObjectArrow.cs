/*
 * Models an arrow tile that sets a passing ball's direction from four direction slots, each UNSET,
 * INACTIVE or ACTIVE, with exactly one ACTIVE. The ACTIVE slot is cached in nextDirection.
 * activate sends the ball that way, then rotateSetDirections demotes that slot to INACTIVE and
 * promotes the next INACTIVE slot found by stepping getNormal in the chosen rotation sense, and
 * nextDirection is recomputed. UNSET slots are never visited by the rotation, so an arrow with no
 * INACTIVE slot keeps pointing the same way. Any INACTIVE slot makes the arrow rotating and
 * enables its rotation sound.
 */
using System;

namespace model {
	public sealed class LevelObjectArrow : LevelObjectMovable {

		/// <summary>
		/// UNSET slots take no part in rotation, INACTIVE slots are candidates to become the next
		/// direction, and ACTIVE marks the one current direction.
		/// </summary>
		public enum EDirectionSet {

			UNSET = 0,

			INACTIVE = 1,

			ACTIVE = 2,
		}

		private EDirectionSet directionUp;
		private EDirectionSet directionRight;
		private EDirectionSet directionDown;
		private EDirectionSet directionLeft;
		/// <summary>
		/// Sense passed to getNormal when looking for the next INACTIVE slot.
		/// </summary>
		private bool clockwise;

		/// <summary>
		/// Set in init when at least one slot is INACTIVE; activate plays the rotation sound only
		/// when this is true.
		/// </summary>
		private bool multipleDirections;

		/// <summary>
		/// Cached result of getNextDirection, so it must be refreshed after every slot change, as
		/// init and activate do.
		/// </summary>
		private EDirection nextDirection = EDirection.UNDEFINED;

		/// <summary>
		/// Fixed arrow: the other slots are UNSET, so the rotation lands back on the same slot each
		/// time.
		/// </summary>
		public LevelObjectArrow(EDirection direction) {
			init(direction == EDirection.UP ? EDirectionSet.ACTIVE : EDirectionSet.UNSET,
				direction == EDirection.RIGHT ? EDirectionSet.ACTIVE : EDirectionSet.UNSET,
				direction == EDirection.DOWN ? EDirectionSet.ACTIVE : EDirectionSet.UNSET,
				direction == EDirection.LEFT ? EDirectionSet.ACTIVE : EDirectionSet.UNSET, false);
		}

		/// <summary>
		/// Rotating arrow: the other three slots are INACTIVE, so successive activations cycle
		/// through all four directions.
		/// </summary>
		public LevelObjectArrow(EDirection direction, bool clockwise) {
			init(direction == EDirection.UP ? EDirectionSet.ACTIVE : EDirectionSet.INACTIVE,
				direction == EDirection.RIGHT ? EDirectionSet.ACTIVE : EDirectionSet.INACTIVE,
				direction == EDirection.DOWN ? EDirectionSet.ACTIVE : EDirectionSet.INACTIVE,
				direction == EDirection.LEFT ? EDirectionSet.ACTIVE : EDirectionSet.INACTIVE, clockwise);
		}

		/// <summary>
		/// Exactly one flag must be true; all false or two true makes init throw, and unflagged
		/// slots become UNSET, so the arrow is fixed.
		/// </summary>
		public LevelObjectArrow(bool directionUp, bool directionRight, bool directionDown, bool directionLeft,
			bool clockwise) {
			init(directionUp ? EDirectionSet.ACTIVE : EDirectionSet.UNSET,
				directionRight ? EDirectionSet.ACTIVE : EDirectionSet.UNSET,
				directionDown ? EDirectionSet.ACTIVE : EDirectionSet.UNSET,
				directionLeft ? EDirectionSet.ACTIVE : EDirectionSet.UNSET, clockwise);
		}

		public LevelObjectArrow(EDirectionSet directionUp, EDirectionSet directionRight, EDirectionSet directionDown, EDirectionSet directionLeft,
			bool clockwise) {
			init(directionUp, directionRight, directionDown, directionLeft, clockwise);
		}

		/// <summary>
		/// Stores the slots before validating them, then derives nextDirection and
		/// multipleDirections; the exception leaves the fields already overwritten.
		/// </summary>
		public void init(EDirectionSet directionUp, EDirectionSet directionRight, EDirectionSet directionDown,
			EDirectionSet directionLeft, bool clockwise) {
			this.directionUp = directionUp;
			this.directionRight = directionRight;
			this.directionDown = directionDown;
			this.directionLeft = directionLeft;
			this.clockwise = clockwise;
			int actives = 0;
			if (directionUp == EDirectionSet.ACTIVE) {
				actives++;
			}
			if (directionRight == EDirectionSet.ACTIVE) {
				actives++;
			}
			if (directionDown == EDirectionSet.ACTIVE) {
				actives++;
			}
			if (directionLeft == EDirectionSet.ACTIVE) {
				actives++;
			}
			// For example, UP and RIGHT both ACTIVE gives actives = 2 and throws, as does a set
			// with no ACTIVE slot.
			if (actives != 1) {
				throw new Exception("LevelObjectArrow with not only one directions ACTIVE!");
			}
			// Computed only after validation, so it is a real direction here, never UNDEFINED.
			nextDirection = getNextDirection();
			// Any single INACTIVE slot is enough; the else-if chain stops at the first one found.
			if (directionUp == EDirectionSet.INACTIVE) {
				multipleDirections = true;
			} else if (directionRight == EDirectionSet.INACTIVE) {
				multipleDirections = true;
			} else if (directionDown == EDirectionSet.INACTIVE) {
				multipleDirections = true;
			} else if (directionLeft == EDirectionSet.INACTIVE) {
				multipleDirections = true;
			}
		}

		/// <summary>
		/// Bit mask of which of the three slots after the current one, in rotation order, are
		/// INACTIVE: 1 for the first, 2 for the second, 4 for the third. If only the first and
		/// third are INACTIVE, the result is 1 + 4 = 5.
		/// </summary>
		private int getInactivesState() {
			int state = 0;
			EDirection dir = nextDirection.getNormal(clockwise);
			EDirectionSet dirSet = getDirectionSet(dir);
			if (dirSet == EDirectionSet.INACTIVE) {
				state++;
			}
			dir = dir.getNormal(clockwise);
			dirSet = getDirectionSet(dir);
			if (dirSet == EDirectionSet.INACTIVE) {
				state += 2;
			}
			dir = dir.getNormal(clockwise);
			dirSet = getDirectionSet(dir);
			if (dirSet == EDirectionSet.INACTIVE) {
				state += 4;
			}
			return state;
		}

		/// <summary>
		/// The arrow acts only inside the cell when it turns the ball onto the other axis; when the
		/// arrow lies on the ball's own axis, this returns false.
		/// </summary>
		public sealed override bool activeOnlyInside(LevelObjectBall ball) {
			return nextDirection != null && !nextDirection.sameAxis(ball.getDirection());
		}

		public sealed override void initSpecificData() {
			setType(ELevelObjectType.ARROW);
		}

		public sealed override void update(InputData input) {}

		public sealed override LevelObject activate(LevelObjectBall ball) {
			// The direction is read before rotating, so the ball takes the current direction and
			// the rotation only affects the next ball.
			EDirection newDirection = nextDirection;
			if (newDirection != EDirection.UNDEFINED) {
				if(multipleDirections)
					getLevel().fireLevelPlaySound(this,GameSound.LEVEL_ARROW_ROTATING);
				ball.setDirection(newDirection);
			}
			// Rotate first, then refresh the cache, so nextDirection always matches the ACTIVE
			// slot.
			rotateSetDirections();
			nextDirection = getNextDirection();
			return this;
		}

		/// <summary>
		/// Checks slots in the order UP, RIGHT, DOWN, LEFT and returns UNDEFINED when none is
		/// ACTIVE.
		/// </summary>
		public EDirection getNextDirection() {

			if (directionUp == EDirectionSet.ACTIVE) {
				return EDirection.UP;
			}
			if (directionRight == EDirectionSet.ACTIVE) {
				return EDirection.RIGHT;
			}
			if (directionDown == EDirectionSet.ACTIVE) {
				return EDirection.DOWN;
			}
			if (directionLeft == EDirectionSet.ACTIVE) {
				return EDirection.LEFT;
			}
			return EDirection.UNDEFINED;
		}

		private void rotateSetDirections() {
			EDirection dir = getNextDirection();
			// Demoting the current slot first guarantees there is at least one INACTIVE slot, so
			// the loop stops at the latest when stepping comes back to it; that is how a fixed
			// arrow keeps its direction.
			setDirectionSet(dir, EDirectionSet.INACTIVE);
			while (true) {
				dir = dir.getNormal(clockwise);
				if (getDirectionSet(dir) == EDirectionSet.INACTIVE) {
					setDirectionSet(dir, EDirectionSet.ACTIVE);
					break;
				}
			}
		}

		private void setDirectionSet(EDirection direction, EDirectionSet directionSet) {
			if (direction == EDirection.UP) {
				setDirectionUp(directionSet);
			} else if (direction == EDirection.RIGHT) {
				setDirectionRight(directionSet);
			} else if (direction == EDirection.DOWN) {
				setDirectionDown(directionSet);
			} else if (direction == EDirection.LEFT) {
				setDirectionLeft(directionSet);
			}
		}

		/// <summary>
		/// Any direction other than the four named ones reads as UNSET, so it is never treated as
		/// an INACTIVE candidate.
		/// </summary>
		private EDirectionSet getDirectionSet(EDirection direction) {
			if (direction == EDirection.UP) {
				return getDirectionUp();
			}
			if (direction == EDirection.RIGHT) {
				return getDirectionRight();
			}
			if (direction == EDirection.DOWN) {
				return getDirectionDown();
			}
			if (direction == EDirection.LEFT) {
				return getDirectionLeft();
			}
			return EDirectionSet.UNSET;
		}

		public EDirectionSet getDirectionUp() {
			return directionUp;
		}

		private void setDirectionUp(EDirectionSet directionUp) {
			this.directionUp = directionUp;
		}

		public EDirectionSet getDirectionRight() {
			return directionRight;
		}

		private void setDirectionRight(EDirectionSet directionRight) {
			this.directionRight = directionRight;
		}

		public EDirectionSet getDirectionDown() {
			return directionDown;
		}

		private void setDirectionDown(EDirectionSet directionDown) {
			this.directionDown = directionDown;
		}

		public EDirectionSet getDirectionLeft() {
			return directionLeft;
		}

		private void setDirectionLeft(EDirectionSet directionLeft) {
			this.directionLeft = directionLeft;
		}

		public bool isClockwise() {
			return clockwise;
		}

		/// <summary>
		/// Arrows never count as the same item type as another object.
		/// </summary>
		public override bool equalsItemType(LevelObject otherObject) {
			return false;
		}

		public sealed override bool isPickable() {
			return false;
		}

		public sealed override bool isInventory() {
			return false;
		}
		
		public bool hasMultipleDirections() {
			return multipleDirections;
		}
	}

}
