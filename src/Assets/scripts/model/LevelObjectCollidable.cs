/*
 * Base class for solid objects: they can collide but are never activated, activate returns the
 * object itself, and they are never matchable, pickable or inventory. Subclasses supply the
 * collision reaction, the axis rule and movability.
 */
namespace model {

	public abstract class LevelObjectCollidable : LevelObject {

		protected LevelObjectCollidable() {}

		public sealed override bool canCollide() {
			return true;
		}

		public sealed override bool canActivate() {
			return false;
		}

		public sealed override bool activeOnlyInside(LevelObjectBall ball) {
			return false;
		}

		public sealed override LevelObject activate(LevelObjectBall ball) {
			return this;
		}

		public sealed override bool isMatchable() {
			return false;
		}

		public sealed override bool isPickable() {
			return false;
		}

		public sealed override bool isInventory() {
			return false;
		}
	}

}
