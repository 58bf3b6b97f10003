/*
 * Models one end of a linked elevator pair. Activating an enabled elevator moves the ball to the
 * floor of the linked elevator and returns that elevator as the object the ball now stands on.
 */
namespace model {
	public sealed class LevelObjectElevator : LevelObjectActivatable {

		private LevelObjectElevator other;

		private readonly bool enabled;

		public LevelObjectElevator(bool enabled) {
			this.enabled = enabled;
		}

		public sealed override LevelObject activate(LevelObjectBall ball) {
			// A disabled elevator does nothing and returns itself.
			if (!enabled) {
				return this;
			}
			// Requires setOther to have been called; other is read without a null check.
			ball.setFloor(other.getFloor());
			return other;
		}

		public sealed override bool activeOnlyInside(LevelObjectBall ball) {
			return true;
		}

		public sealed override void initSpecificData() {
			setType(ELevelObjectType.ELEVATOR);
		}

		public sealed override void update(InputData input) {
		}

		public LevelObjectElevator getOther() {
			return other;
		}

		public void setOther(LevelObjectElevator other) {
			this.other = other;
		}

		public bool isEnabled() {
			return enabled;
		}

		public override bool equalsItemType(LevelObject otherObject) {
			return false;
		}
	}

}
