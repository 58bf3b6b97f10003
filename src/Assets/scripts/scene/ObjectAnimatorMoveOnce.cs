/*
 * Moves the object once along one axis, easing in over MAX_STEP steps. The distance is the start
 * scale on that axis times animationRatio. When it finishes, it stops and can destroy its parent,
 * or itself when it has no parent. copyToAux copies only moveAxis to another animator of this
 * type.
 */
using UnityEngine;
using model;

namespace scene
{
    public class ObjectAnimatorMoveOnce : ObjectAnimator
    {
        public SceneAxis moveAxis;
        public bool destroy;
        private bool ended;

        public ObjectAnimatorMoveOnce()
        {
        }

        protected override void UpdateAnimation()
        {
            if (ended)
                return;

            //---

            float step = animationStep;

            //---

            float value = 1 - Mathf.Cos(step / MAX_STEP * Mathf.PI / 2);

            // value = 1 - cos(t * pi / 2), where t = step / MAX_STEP. It starts slowly and reaches
            // 1 at MAX_STEP, for example about 0.29 halfway.
            if (moveAxis == SceneAxis.X)
            {
                currentPosition.x = startPosition.x + (startScale.x * animationRatio * value);
            }
            else if (moveAxis == SceneAxis.Y)
            {
                currentPosition.y = startPosition.y + (startScale.y * animationRatio * value);
            }
            else if (moveAxis == SceneAxis.Z)
            {
                currentPosition.z = startPosition.z + (startScale.z * animationRatio * value);
            }

            transform.localPosition = currentPosition;

            //---

            if (step >= MAX_STEP)
            {
                // ended makes every later update return at once, which leaves the final position
                // in place.
                ended = true;

                if (destroy)
                {
                    DestroyObject(transform.parent != null ? transform.parent.gameObject : transform.gameObject);
                }
            }
        }
        protected override void copyToAux(ObjectAnimator newObjectAnimator)
        {
            ((ObjectAnimatorMoveOnce)newObjectAnimator).moveAxis = moveAxis;
        }
    }
}
