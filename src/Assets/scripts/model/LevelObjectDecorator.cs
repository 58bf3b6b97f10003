/*
 * Base class for purely visual objects: every collision, activation, matching, picking and
 * inventory hook is switched off. activate returns null here, while collidable objects return
 * themselves.
 */
namespace model {
	public abstract class LevelObjectDecorator : LevelObject {

		protected LevelObjectDecorator() {}

		public sealed override void colision(LevelObjectBall ball, bool blockColision, bool ballColision) {}

		public sealed override bool canCollide() {
			return false;
		}

		public sealed override bool computeCollisions(bool sameAxis) {
			return false;
		}

		public sealed override bool isMovable() {
			return false;
		}

		public sealed override bool canActivate() {
			return false;
		}

		public sealed override LevelObject activate(LevelObjectBall ball) {
			return null;
		}

		public sealed override bool activeOnlyInside(LevelObjectBall ball) {
			return false;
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
