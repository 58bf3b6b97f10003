/*
 * A blocking hand that blinks between two materials loaded in Awake and, when it is disabled,
 * disables a linked second hand.
 */
using UnityEngine;

namespace scene
{
    public class ObjectHand : ObjectBlocking
    {
        ObjectHand otherHand;
        Material mat1;
        Material mat2;
        int count;

        public void Awake()
        {
            mat1 = Resources.Load("Materials/Hand1") as Material;
            mat2 = Resources.Load("Materials/Hand2") as Material;
        }

        public void setOtherHand(ObjectHand otherHand)
        {
            this.otherHand = otherHand;
        }

        void FixedUpdate()
        {
            // The material flips every 50 fixed steps, to mat2 at step 50 and back to mat1 at step
            // 100, where the counter restarts.
            count++;
            if (count == 50)
            {
                GetComponent<MeshRenderer>().material = mat2;
            }
            else if (count == 100)
            {
                GetComponent<MeshRenderer>().material = mat1;
                count = 0;
            }
        }

        public override void UpdateData()
        { }

        public override void Disabled()
        {
            if (otherHand != null)
            {
                otherHand.setEnabled(false);
                // Removes the "EventListener" tag that ObjectBlocking.Start sets for event-driven
                // objects.
                otherHand.gameObject.tag = "Untagged";
            }
        }
    }
}
