/*
 * Eases the object's local position from its start position to lastPos over MAX_STEP steps. At the
 * end it snaps to lastPos and can change the layer, destroy the parent or the object itself, and
 * destroy the halo's object. The offset is taken on the first update. When updateHalo is set, the
 * object's ObjectHalo is refreshed against the object named "MainCamera" after every move. reset
 * clears the flags and the step and calls Start so the move can run again.
 */
using UnityEngine;
using model;

namespace scene
{
    public class ObjectAnimatorMoveTo : ObjectAnimator
    {
        public Vector3 lastPos;

        public bool destroy;
        public bool updateHalo;
        public bool fastStart;

        public int newLayer;

        private GameObject targetCamera;
        private ObjectHalo halo;
        private Vector3 deltaPos;
        private bool ended = false;
        private bool started = false;

        public ObjectAnimatorMoveTo()
        {
        }

        protected override void UpdateAnimation()
        {
            if (ended)
                return;

            //---

            if (!started)
            {
                started = true;

                // deltaPos is fixed here, so changing lastPos after the first update has no effect
                // until reset is called.
                deltaPos = lastPos - startPosition;

                if (updateHalo)
                {
                    halo = GetComponent<ObjectHalo>();

                    targetCamera = GameObject.Find("MainCamera");
                }
            }

            //---

            float step = animationStep;

            //---

            float value = step / MAX_STEP * Mathf.PI / 2;

            // fastStart uses sine, which starts fast and ends slow. Otherwise 1 - cosine is used,
            // which starts slow and ends fast. Both curves go from 0 to 1; halfway they give about
            // 0.707 and 0.293.
            float deltaRatio = fastStart ? Mathf.Sin(value) : (1 - Mathf.Cos(value));

            currentPosition = startPosition + (deltaPos * deltaRatio);

            //---

            if (step >= MAX_STEP)
            {
                ended = true;

                currentPosition = lastPos;

                //---

                if (newLayer > 0)
                {
                    // Only a positive newLayer is applied, so 0 leaves the layer as it is.
                    SceneUtils.setLayer(gameObject, newLayer);
                }

                //---

                if (destroy)
                {
                    if (transform.parent != null)
                    {
                        DestroyObject(transform.parent.gameObject);
                    }
                    else
                    {
                        DestroyObject(transform.gameObject);
                    }

                    //---

                    if (updateHalo && halo != null)
                    {
                        // The halo object is destroyed only on the destroy path, using the halo
                        // looked up on the first update.
                        Transform child = halo.getHaloObj();

                        if (child != null)
                        {
                            DestroyObject(child.gameObject);
                        }
                    }
                }
            }

            // Written on the final step as well, so the snap to lastPos reaches the transform.
            transform.localPosition = currentPosition;

            if (updateHalo && halo != null)
            {
                halo.ForceUpdate(targetCamera);
            }
        }

        /// <summary>
        /// Clears the run state and calls Start again. lastPos and the other public settings are
        /// kept.
        /// </summary>
        public void reset()
        {
            ended = false;
            started = false;
            animationStep = 0;

            Start();
        }

        protected override void copyToAux(ObjectAnimator newObjectAnimator)
        {
        }
    }
}
