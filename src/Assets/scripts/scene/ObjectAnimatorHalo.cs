/*
 * Blinks between two halo components on the same object and settles on the available halo once the
 * step reaches MAX_STEP. The halo components are fetched once and indexed by the Colors halo
 * indices. Each blink cycle lasts 200 steps.
 */
using UnityEngine;
using model;

namespace scene
{
    public class ObjectAnimatorHalo : ObjectAnimator
    {
        private bool ended = false;
        private ObjectHalo[] halos = null;

        public ObjectAnimatorHalo()
        {
        }

        protected override void UpdateAnimation()
        {
            if (ended)
                return;

            //---

            int step = animationStep;

            // Steps 0 to 99 of each 200-step cycle show the selected halo and steps 100 to 199
            // show the available one. For example, step 250 gives subStep 50, which shows the
            // selected halo.
            int subStep = step % 200;

            //---

            if (halos == null)
            {
                halos = transform.GetComponents<ObjectHalo>();
            }

            if (step >= MAX_STEP)
            {
                halos[Colors.AVAILABLE_HALO_INDEX].show();
                halos[Colors.SELECTED_HALO_INDEX].hide();

                // After this, the early return keeps the final halo state fixed on every later
                // update.
                ended = true;
            }
            else if (subStep < 100)
            {
                halos[Colors.AVAILABLE_HALO_INDEX].hide();
                halos[Colors.SELECTED_HALO_INDEX].show();
            }
            else
            {
                halos[Colors.AVAILABLE_HALO_INDEX].show();
                halos[Colors.SELECTED_HALO_INDEX].hide();
            }
        }
        protected override void copyToAux(ObjectAnimator newObjectAnimator)
        {
        }
    }
}
