/*
 * Models a pickable placeholder with no type of its own, optionally tied to a spot and carrying a
 * tip. Activating it removes it and reports whether the spot's cell has been cleared.
 */
namespace model {

	using System.Collections.Generic;

	public sealed class LevelObjectEmpty : LevelObjectMovable {

		private LevelObjectSpot spot;

		private LevelTip tip;

		public LevelObjectEmpty() {}

		public LevelObjectEmpty(LevelObjectSpot spot) {
			this.spot = spot;
		}

		public sealed override void initSpecificData() {
			setType(ELevelObjectType.UNDEFINED);
		}

		public sealed override void update(InputData input) {}

		/// <summary>
		/// Returns null if any object other than the spot is still in the spot's cell; otherwise it
		/// returns itself, including when there is no spot or the cell list is null.
		/// </summary>
		public sealed override LevelObject activate(LevelObjectBall ball) {
			getLevel().removeObject(this);
			if (spot != null) {
				List<LevelObject> cellLevelObjects = getLevel().getCellLevelObjects(spot.getCol(), spot.getRow());

				if (cellLevelObjects != null) {
					foreach (LevelObject cellLevelObject in cellLevelObjects) {
						if (cellLevelObject != spot) {
							return null;
						}
					}
				}
			}
			return this;
		}

		public sealed override bool activeOnlyInside(LevelObjectBall ball) {
			return false;
		}

		public override bool equalsItemType(LevelObject otherObject) {
			return false;
		}

		public sealed override bool isPickable() {
			return true;
		}

		public sealed override bool isInventory() {
			return false;
		}

		public void setTip(LevelTip tip) {
			this.tip = tip;
		}

		public LevelTip getTip() {
			return tip;
		}
	}

}
