/*
 * Models a fixed wall that blocks movement on either axis, cannot be moved and does nothing when
 * hit.
 */
namespace model {
	public sealed class LevelObjectBlock : LevelObjectCollidable {

		public LevelObjectBlock() {}

		public sealed override void initSpecificData() {
			setType(ELevelObjectType.BLOCK);
		}
		
		public sealed override void update(InputData input) {
		}

		public sealed override void colision(LevelObjectBall ball, bool blockColision, bool ballColision) {
		}

		/// <summary>
		/// Collides whether or not the mover is on the same axis.
		/// </summary>
		public sealed override bool computeCollisions(bool sameAxis) {
			return true;
		}

		public sealed override bool isMovable() {
			return false;
		}

		public override bool equalsItemType(LevelObject otherObject) {
			return false;
		}
	}

}
