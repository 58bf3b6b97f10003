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
                List<LevelObject> values3 = toolbar.getItems();
                for (int i = 0; i < values3.Count; i++)
                {
                    LevelObject levelObject = values3[i];
                    levelObject.update(input);
                }
            }

            List<LevelObject> values = getLevel().getLevelObjects();
            for (int i2 = 0; i2 < values.Count; i2++)
            {
                LevelObject levelObject2 = values[i2];
                levelObject2.update(input);
            }
        }


    }
}
