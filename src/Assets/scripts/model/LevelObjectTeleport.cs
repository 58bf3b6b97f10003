/*
 * A teleport linked to a partner teleport set through setOther. An enabled teleport moves the ball
 * to the partner's position and floor, at once when the teleport reports isInside, or otherwise by
 * parking the ball off the board and finishing the move in a later update. In every enabled case
 * it queues a LEVEL_HIT event and returns the partner.
 */
using System;
using UnityEngine;
namespace model
{
    /// <summary>
    /// This level object represents a teleport. 
    /// </summary>
    public sealed class LevelObjectTeleport : LevelObjectMovable
    {
        private LevelObjectTeleport other;
        private readonly bool enabled;
        /// <summary>
        /// 1-based index of a parked ball in the level's ball list; 0 means none is waiting.
        /// </summary>
        private int teleportedBallId;

        public LevelObjectTeleport(bool enabled)
        {
            this.enabled = enabled;
        }

        public override sealed LevelObject activate(LevelObjectBall ball)
        {
            // A disabled teleport returns itself and leaves the ball untouched.
            if (!enabled)
            {
                return this;
            }
            getLevel().fireLevelPlaySound(this, GameSound.LEVEL_TELEPORT);
            if (isInside())
            {
                ball.setPos(other.getX(), other.getY());
            }
            else
            {
                // Stored as IndexOf + 1 so the first ball gets 1 and 0 keeps meaning no ball.
                int ballId = getLevel().getLevelObjectsBalls().IndexOf(ball) + 1;
                setTeleportedBallId(ballId);
                // The ball is moved far off the board and deactivated until update places it.
                ball.setX(-1000);
                ball.setY(-1000);
                ball.setActive(false);
            }
            ball.setFloor(other.getFloor());
            EventsManager.addEvent(new LevelEvent(EEventType.LEVEL_HIT, ball));
            return other;
        }

        public override sealed void initSpecificData()
        {
            setType(ELevelObjectType.TELEPORT);
        }

        public override sealed void update(InputData input)
        {
            // Once this teleport reports isInside, the parked ball is put on the partner's
            // position, reactivated and the marker cleared.
            if (teleportedBallId > 0)
            {
                LevelObjectBall ball = getLevel().getLevelObjectsBalls()[teleportedBallId - 1];
                if (ball != null && isInside())
                {
                    ball.setPos(other.getX(), other.getY());
                    ball.setActive(true);
                    teleportedBallId = 0;
                }
            }
        }
        
        public LevelObjectTeleport getOther()
        {
            return other;
        }

        public void setOther(LevelObjectTeleport other)
        {
            this.other = other;
        }

        public bool isEnabled()
        {
            return enabled;
        }

        public int getTeleportedBallId()
        {
            return teleportedBallId;
        }

        public void setTeleportedBallId(int teleportedBallId)
        {
            this.teleportedBallId = teleportedBallId;
        }

        public override sealed bool activeOnlyInside(LevelObjectBall ball)
        {
            return false;
        }

        public override bool equalsItemType(LevelObject otherObject)
        {
            return false;
        }

        public override sealed bool isPickable()
        {
            return false;
        }

        public override sealed bool isInventory()
        {
            return false;
        }
    }
}
