/*
 * Carries a game event that names the level object involved and, optionally, the ball behind it;
 * managers post these to EventsManager on activation and collision.
 */
using UnityEngine;

namespace model
{
    // used for inter level objects comunication
    public sealed class LevelEvent : GameEvent
    {
        private readonly LevelObject source;
        private readonly LevelObjectBall ball;


        public LevelEvent(EEventType type, LevelObject source)
           : this(type, source, null)
        {
        }

        public LevelEvent(EEventType type, LevelObject source, LevelObjectBall ball)
            : base(type)
        {
            this.source = source;
            this.ball = ball;
        }
        
        public LevelObject getSource()
        {
            return source;
        }
        public LevelObjectBall getBall()
        {
            return ball;
        }
        

        /// <summary>
        /// Two events match only when their types are equal. A LevelEvent also needs the same
        /// source instance, compared by reference, and the ball is ignored. A non-LevelEvent of the
        /// same type matches only when the type is SKIP.
        /// </summary>
        public override bool equals(GameEvent other)
        {
            if (other != null && other.getType() == getType())
            {
                if (other is LevelEvent)
                {
                    LevelEvent levelEvent = (LevelEvent)other;
                    return levelEvent.getSource() == getSource();
                }
                else if (getType() == EEventType.SKIP)
                {
                    return true;
                }


            }
            return false;
        }

    }
}
