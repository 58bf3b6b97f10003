/*
 * Runs each object's own update with the frame's input: toolbar items first, only when a toolbar
 * exists, then each level object in list order.
 */
using UnityEngine;
using System.Collections.Generic;

namespace model
{
    public sealed class LevelManagerObjects : LevelManager
    {
        public LevelManagerObjects()
        {

        }

        public sealed override void update(InputData input)
        {
            Toolbar toolbar = getLevel().getToolbar();
            if (toolbar != null)
            {
                List<LevelObject> toolbarItems = toolbar.getItems();
                for (int i = 0; i < toolbarItems.Count; i++)
                {
                    LevelObject levelObject = toolbarItems[i];
                    levelObject.update(input);
                }
            }

            // Count is read on every pass rather than cached before the loop.
            List<LevelObject> levelObjects = getLevel().getLevelObjects();
            for (int i = 0; i < levelObjects.Count; i++)
            {
                LevelObject levelObject = levelObjects[i];
                levelObject.update(input);
            }
        }


    }
}
