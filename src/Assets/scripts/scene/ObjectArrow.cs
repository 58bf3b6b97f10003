/*
 * Declares an arrow object on the ObjectBlocking base. Its constructor, Awake, FixedUpdate,
 * UpdateData and Disabled are all empty, so it adds no behaviour of its own.
 */
using UnityEngine;
using model;

namespace scene
{
    public class ObjectArrow : ObjectBlocking
    {
        //---

        public ObjectArrow()
        {
        }

        //---

        public void Awake()
        {
        }

        private void FixedUpdate()
        {
        }

        public override void UpdateData()
        {
        }

        public override void Disabled()
        {
        }
    }
}
