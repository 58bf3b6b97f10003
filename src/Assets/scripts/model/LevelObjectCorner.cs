/*
 * Models a corner that turns a ball 90 degrees between two perpendicular openings. A ball that
 * arrives through one opening leaves through the other; any other ball keeps its direction.
 */
using System;
namespace model {

	public sealed class LevelObjectCorner : LevelObjectActivatable {

		private EDirection firstDirection = EDirection.UNDEFINED;

		private EDirection secondDirection = EDirection.UNDEFINED;

		/// <summary>
		/// The constructor rejects non-perpendicular pairs, then swaps the two directions if needed
		/// so that secondDirection is always firstDirection.getNormal(true).
		/// </summary>
		public LevelObjectCorner(EDirection firstDirection, EDirection secondDirection) {
			this.firstDirection = firstDirection;
			this.secondDirection = secondDirection;
			if (secondDirection != firstDirection.getNormal(true) && secondDirection != firstDirection.getNormal(false)) {
				throw new Exception("LevelObjectCorner with directions not clockwise!");
			}
			// The swap gives a corner the same field order whichever order its directions were
			// passed in.
			if (secondDirection != firstDirection.getNormal(true)) {
				this.firstDirection = secondDirection;
				this.secondDirection = firstDirection;
			}
		}

		public sealed override bool activeOnlyInside(LevelObjectBall ball) {
			return true;
		}

		public sealed override void initSpecificData() {
			setType(ELevelObjectType.CORNER);
		}

		public sealed override void update(InputData input) {
		}

		public sealed override LevelObject activate(LevelObjectBall ball) {
			EDirection newDirection = getNewDirection(ball);
			if (newDirection != EDirection.UNDEFINED) {
				ball.setDirection(newDirection);
			}
			return this;
		}

		/// <summary>
		/// A ball moving in a direction enters through the opening facing the opposite way, so the
		/// code looks for that opening and returns the other one. Example: openings DOWN and RIGHT;
		/// a ball moving UP matches DOWN and leaves RIGHT, and a ball moving LEFT matches RIGHT and
		/// leaves DOWN.
		/// </summary>
		private EDirection getNewDirection(LevelObjectBall ball) {
			EDirection newDirection = ball.getDirection();
			if (ball.getDirection() == EDirection.UP) {
				if (firstDirection == EDirection.DOWN) {
					newDirection = secondDirection;
				} else if (secondDirection == EDirection.DOWN) {
					newDirection = firstDirection;
				}
			} else if (ball.getDirection() == EDirection.RIGHT) {
				if (firstDirection == EDirection.LEFT) {
					newDirection = secondDirection;
				} else if (secondDirection == EDirection.LEFT) {
					newDirection = firstDirection;
				}
			} else if (ball.getDirection() == EDirection.DOWN) {
				if (firstDirection == EDirection.UP) {
					newDirection = secondDirection;
				} else if (secondDirection == EDirection.UP) {
					newDirection = firstDirection;
				}
			} else if (ball.getDirection() == EDirection.LEFT) {
				if (firstDirection == EDirection.RIGHT) {
					newDirection = secondDirection;
				} else if (secondDirection == EDirection.RIGHT) {
					newDirection = firstDirection;
				}
			}
			// Falls back to the ball's own direction, so activate then sets the ball's direction
			// to the value it already had.
			return newDirection;
		}

		public EDirection getFirstDirection() {
			return firstDirection;
		}

		public EDirection getSecondDirection() {
			return secondDirection;
		}

		public override bool equalsItemType(LevelObject otherObject) {
			return false;
		}
	}

}
