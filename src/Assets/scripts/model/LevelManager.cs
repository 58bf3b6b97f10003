/*
 * Base for the per-frame level managers: each one works on the Level set through setLevel before
 * update is called.
 */
using UnityEngine;

namespace model
{
    // base class for all managers
    public abstract class LevelManager
    {
        private Level level;

        public abstract void update(InputData input);

        public Level getLevel()
        {
            return level;
        }

        public void setLevel(Level level)
        {
            this.level = level;
        }

    }
}
