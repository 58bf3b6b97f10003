/*
 * An activatable spot that starts the ball's explosion when the ball touches it; it has no update
 * behaviour, needs no inside contact and never counts as the same item as anything.
 */
using UnityEngine;
namespace model
{
    /// <summary>
    /// This level object represents a spot bomb. 
    /// </summary>
    public sealed class LevelObjectSpotBomb : LevelObjectActivatable
    {
        public LevelObjectSpotBomb() : base()
        {
        }

        public override sealed void initSpecificData()
        {
            setType(ELevelObjectType.SPOT_BOMB);
        }

        public override sealed void update(InputData input)
        {
        }

        public override sealed LevelObject activate(LevelObjectBall ball)
        {
            ball.StartExplosion();
            return this;
        }

        public override sealed bool activeOnlyInside(LevelObjectBall ball)
        {
            return false;
        }

        public override bool equalsItemType(LevelObject otherObject)
        {
            return false;
        }
    }
}
