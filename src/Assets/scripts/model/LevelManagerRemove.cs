/*
 * Each frame asks the level to remove objects and check whether the level has ended.
 */
using UnityEngine;

namespace model
{
    public sealed class LevelManagerRemove : LevelManager
    {
        public LevelManagerRemove()
        {

        }

        public sealed override void update(InputData input)
        {

            getLevel().removeObjectsAndCheckEndState();

        }
    }
}
