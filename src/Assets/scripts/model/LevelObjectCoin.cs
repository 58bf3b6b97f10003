/*
 * Models a pickable coin that, when the ball activates it, plays the gem and pickup sounds and
 * hands itself to the level as a newly collected object. Coins count as the same item type only
 * when their coinId values match.
 */
namespace model {

	public sealed class LevelObjectCoin : LevelObjectMovable {

		public static readonly float NEAR = 40;

		private int coinId;

		private int total;

		public LevelObjectCoin(int total) {
			this.total = total;
		}

		public sealed override void initSpecificData() {
			setType(ELevelObjectType.COIN);
		}

		public sealed override LevelObject activate(LevelObjectBall ball) {
			getLevel().fireLevelPlaySound(this, GameSound.LEVEL_GEMS);
			getLevel().fireLevelPlaySound(this, GameSound.LEVEL_NEW_OBJECT_PICKED);
			getLevel().addNewObject(this);
			return this;
		}

		public sealed override bool activeOnlyInside(LevelObjectBall ball) {
			return false;
		}

		public sealed override void update(InputData input) {
		}

		public override bool equalsItemType(LevelObject otherObject) {
			// A null object or one of another type never matches, so the cast below always
			// receives a coin.
			if (otherObject == null || otherObject.getType() != getType()) {
				return false;
			}
			LevelObjectCoin otherCoin = (LevelObjectCoin) otherObject;
			return otherCoin.getCoinId() == getCoinId();
		}

		public sealed override bool isPickable() {
			return true;
		}

		public void setCoinId(int coinId) {
			this.coinId = coinId;
		}

		public int getCoinId() {
			return coinId;
		}

		public sealed override bool isInventory() {
			return false;
		}
		
		public int getTotal() {
			return total;
		}
	}

}
