/*
 * A decorator that draws a roof over a cell and carries an enabled flag, true from construction,
 * that other code reads or changes through isEnabled and setEnabled; roofs never count as the same
 * item.
 */
using UnityEngine;
namespace model
{
    /// <summary>
    /// This level object decorates the background of a cell with a roof.
    /// </summary>
    public sealed class LevelObjectRoof : LevelObjectDecorator
    {
        private bool enabled = true;

        public LevelObjectRoof() : base()
        {
        }

        public override sealed void initSpecificData()
        {
            setType(ELevelObjectType.ROOF);
        }

        public override sealed void update(InputData input)
        {
        }
        
        public override bool equalsItemType(LevelObject otherObject)
        {
            return false;
        }

        public bool isEnabled()
        {
            return enabled;
        }

        public void setEnabled(bool enabled)
        {
            this.enabled = enabled;
        }
    }
}
