/*
 * Restarts a child effect object when the animation first runs and turns it off once the step
 * reaches MAX_STEP. On the first update it searches the direct children for the first one tagged
 * "Effect" and caches it. Later updates reuse that cached object.
 */
using UnityEngine;
using model;

namespace scene
{
    public class ObjectAnimatorEffect : ObjectAnimator
    {
        private bool ended = false;
        private GameObject effect = null;

        public ObjectAnimatorEffect()
        {
        }

        protected override void UpdateAnimation()
        {
            if (ended)
                return;

            //---

            int step = animationStep;

            //---

            if (effect == null)
            {
                for (int i = 0; i < transform.childCount; i++)
                {
                    Transform child = transform.GetChild(i);

                    if ("Effect".Equals(child.tag))
                    {
                        effect = child.gameObject;

                        break;
                    }
                }

                // Turning the object off and back on re-runs its enable logic, so an effect that
                // is already active restarts instead of staying as it was.
                effect.SetActive(false);
                effect.SetActive(true);
            }

            //---

            if (step >= MAX_STEP)
            {
                effect.SetActive(false);
            }
        }

        protected override void copyToAux(ObjectAnimator newObjectAnimator)
        {
        }
    }
}
