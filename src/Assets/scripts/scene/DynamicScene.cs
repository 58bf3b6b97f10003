/*
 * Drags a GameObject along x and z with inertia and an elastic overshoot past set bounds. Input
 * code calls startScroll on press, scroll on each move and endScroll on release, whose result
 * tells a tap from a drag. These turn finger motion into per-frame deltas and track a fling speed
 * in scrollingX and scrollingZ. fixOverflow, when called, replaces the deltas with decaying
 * inertia or a pull back toward the bounds. Update adds the deltas to the logical positions and
 * writes a compressed version of them to the transform.
 */
using UnityEngine;

namespace scene
{
    public class DynamicScene : MonoBehaviour
    {
        /// <summary>
        /// Total absolute movement, in position units, up to which a gesture still counts as a tap
        /// in endScroll.
        /// </summary>
        private static readonly float MAX_SCROLL_DELTA_FOR_ACTIVATION = 0.1f;
        /// <summary>
        /// Share of the overshoot distance added to the return speed on each fixOverflow call.
        /// </summary>
        private static readonly float MAX_OVERFLOW_SCROLL_DELTA_RATIO = 0.08f;
        /// <summary>
        /// Overshoot limit as a share of scrollDeltaX; beyond it the shown position stops moving.
        /// </summary>
        private static readonly float MAX_OVERFLOW_SCROLL_RATIO = 0.4f;
        /// <summary>
        /// Factor by which overshoot past a bound is compressed on screen.
        /// </summary>
        private static readonly float MAX_OVERFLOW_SCROLL_SPEED = 0.5f;
        /// <summary>
        /// Cap on a single scroll step, as a share of scrollDeltaX.
        /// </summary>
        private static readonly float MAX_SCROLL_DELTA_RATIO = 0.05f;
        /// <summary>
        /// A fling keeps decaying rather than slowing to a new same-direction step while it exceeds
        /// this multiple of that step.
        /// </summary>
        private static readonly float SCROLL_COMPARE_RATIO = 2f;
        /// <summary>
        /// Per-call decay factor of the fling speed.
        /// </summary>
        private static readonly float SCROLL_REDUCTION_RATIO = 0.9f;
        /// <summary>
        /// Dead band under which a step or speed counts as zero.
        /// </summary>
        private static readonly float NEAR_ZERO = 0.01f;

        /// <summary>
        /// Enables the x axis. scrollDeltaX is the distance a drag across the full screen width
        /// would move before the per-step cap.
        /// </summary>
        public bool scrollX;
        public float scrollMinX;
        public float scrollMaxX;
        /// <summary>
        /// Logical position; it may pass the bounds, and Update derives the shown x from it.
        /// </summary>
        public float scrollPosX;
        public float scrollDeltaX;
        public bool scrollZ;
        public float scrollMinZ;
        public float scrollMaxZ;
        public float scrollPosZ;
        public float scrollDeltaZ;
        /// <summary>
        /// deltaX is the step Update adds each frame, set by scroll or fixOverflow. scrollingX is
        /// the tracked fling speed, screenW and lastX come from startScroll, and scrolledX sums
        /// movement for tap detection. The z fields mirror these.
        /// </summary>
        private float deltaX;
        private float scrollingX;
        private float screenW;
        private float lastX;
        private float scrolledX;
        private float deltaZ;
        private float scrollingZ;
        private float screenH;
        private float lastZ;
        private float scrolledZ;
        /// <summary>
        /// True between startScroll and endScroll; scroll does nothing while it is false.
        /// </summary>
        private bool startSet;

        private Vector3 pos;

        public DynamicScene()
        {

        }

        void Start()
        {

        }

        void Update()
        {
            // Nothing moves while any camera transition on this object is busy; the pending deltas
            // are kept for a later frame.
            CameraTransition[] cameraTransitions = GetComponents<CameraTransition>();
            for (int i = 0; i < cameraTransitions.Length; i++)
            {
                if (cameraTransitions[i].busy())
                {
                    return;
                }
            }

            // Steps within ±0.01 are snapped to 0 and stay 0 in later frames.
            if (deltaX < NEAR_ZERO && deltaX > -NEAR_ZERO)
            {
                deltaX = 0f;
            }
            // The same delta is added on every frame until scroll or fixOverflow replaces it.
            scrollPosX += deltaX;
            if (deltaZ < NEAR_ZERO && deltaZ > -NEAR_ZERO)
            {
                deltaZ = 0f;
            }
            scrollPosZ += deltaZ;

            // Only the shown position is bent; scrollPosX itself is untouched. Example with
            // scrollMaxX 10 and scrollDeltaX 5: the overshoot limit is 2, so a logical 11 shows at
            // 10.5, and any logical value past 12 shows at 11.
            float maxOverflowScrollDeltaPosX = MAX_OVERFLOW_SCROLL_RATIO * scrollDeltaX;
            float posX = scrollPosX;
            if (posX > scrollMaxX + maxOverflowScrollDeltaPosX)
            {
                posX = scrollMaxX + maxOverflowScrollDeltaPosX * MAX_OVERFLOW_SCROLL_SPEED;
            }
            else if (posX > scrollMaxX)
            {
                posX = scrollMaxX + (posX - scrollMaxX) * MAX_OVERFLOW_SCROLL_SPEED;
            }
            else if (posX < scrollMinX - maxOverflowScrollDeltaPosX)
            {
                posX = scrollMinX - maxOverflowScrollDeltaPosX * MAX_OVERFLOW_SCROLL_SPEED;
            }
            else if (posX < scrollMinX)
            {
                posX = scrollMinX + (posX - scrollMinX) * MAX_OVERFLOW_SCROLL_SPEED;
            }

            // Same shaping for z.
            float maxOverflowScrollDeltaPosZ = MAX_OVERFLOW_SCROLL_RATIO * scrollDeltaZ;
            float posZ = scrollPosZ;
            if (posZ > scrollMaxZ + maxOverflowScrollDeltaPosZ)
            {
                posZ = scrollMaxZ + maxOverflowScrollDeltaPosZ * MAX_OVERFLOW_SCROLL_SPEED;
            }
            else if (posZ > scrollMaxZ)
            {
                posZ = scrollMaxZ + (posZ - scrollMaxZ) * MAX_OVERFLOW_SCROLL_SPEED;
            }
            else if (posZ < scrollMinZ - maxOverflowScrollDeltaPosZ)
            {
                posZ = scrollMinZ - maxOverflowScrollDeltaPosZ * MAX_OVERFLOW_SCROLL_SPEED;
            }
            else if (posZ < scrollMinZ)
            {
                posZ = scrollMinZ + (posZ - scrollMinZ) * MAX_OVERFLOW_SCROLL_SPEED;
            }

            // Both x and z are written from the logical positions even for an axis whose flag is
            // off, so scrollPosX and scrollPosZ must hold the wanted coordinates; y is kept.
            pos = gameObject.transform.position;
            pos.x = posX;
            pos.z = posZ;
            gameObject.transform.position = pos;
        }

        void OnDestroy()
        {

        }

        /// <summary>
        /// Replaces both deltas on each call: zero by default, a spring back when past a bound, or
        /// a decayed fling when inside the bounds.
        /// </summary>
        public void fixOverflow()
        {
            deltaX = 0f;
            deltaZ = 0f;

            if (scrollX)
            {
                if (scrollPosX > scrollMaxX)
                {
                    // Past the max bound, a speed already heading back is reset to 0, so the
                    // return speed follows the current overshoot instead of growing. An outward
                    // speed is reduced by 8% of the overshoot each call until it turns. Example
                    // with overshoot 2: speed -0.5 becomes -0.16, and speed 0.3 becomes 0.14.
                    bool invert = false;
                    if (scrollingX < 0f)
                    {
                        scrollingX = 0f;
                        invert = true;
                    }
                    scrollingX -= (scrollPosX - scrollMaxX) * MAX_OVERFLOW_SCROLL_DELTA_RATIO;
                    // After such a reset, a result inside the dead band is zeroed.
                    if (invert && scrollingX < NEAR_ZERO && scrollingX > -NEAR_ZERO)
                    {
                        scrollingX = 0f;
                    }
                    deltaX = scrollingX;
                }
                else if (scrollPosX < scrollMinX)
                {
                    // Mirror case below the min bound, pushing the speed upward.
                    bool invert = false;
                    if (scrollingX > 0f)
                    {
                        scrollingX = 0f;
                        invert = true;
                    }
                    scrollingX += (scrollMinX - scrollPosX) * MAX_OVERFLOW_SCROLL_DELTA_RATIO;
                    if (invert && scrollingX < NEAR_ZERO && scrollingX > -NEAR_ZERO)
                    {
                        scrollingX = 0f;
                    }
                    deltaX = scrollingX;
                }
                else if (scrollingX > NEAR_ZERO || scrollingX < -NEAR_ZERO)
                {
                    // Inside the bounds the fling decays by 10% per call, for example 1.0, 0.9,
                    // 0.81. Once it falls within ±0.01, deltaX stays 0.
                    scrollingX = scrollingX * SCROLL_REDUCTION_RATIO;
                    deltaX = scrollingX;
                }
            }

            if (scrollZ)
            {
                // Same logic for z.
                if (scrollPosZ > scrollMaxZ)
                {
                    bool invert = false;
                    if (scrollingZ < 0f)
                    {
                        scrollingZ = 0f;
                        invert = true;
                    }
                    scrollingZ -= (scrollPosZ - scrollMaxZ) * MAX_OVERFLOW_SCROLL_DELTA_RATIO;
                    if (invert && scrollingZ < NEAR_ZERO && scrollingZ > -NEAR_ZERO)
                    {
                        scrollingZ = 0f;
                    }
                    deltaZ = scrollingZ;
                }
                else if (scrollPosZ < scrollMinZ)
                {
                    bool invert = false;
                    if (scrollingZ > 0f)
                    {
                        scrollingZ = 0f;
                        invert = true;
                    }
                    scrollingZ += (scrollMinZ - scrollPosZ) * MAX_OVERFLOW_SCROLL_DELTA_RATIO;
                    if (invert && scrollingZ < NEAR_ZERO && scrollingZ > -NEAR_ZERO)
                    {
                        scrollingZ = 0f;
                    }
                    deltaZ = scrollingZ;
                }
                else if (scrollingZ > NEAR_ZERO || scrollingZ < -NEAR_ZERO)
                {
                    scrollingZ = scrollingZ * SCROLL_REDUCTION_RATIO;
                    deltaZ = scrollingZ;
                }
            }
        }

        /// <summary>
        /// Begins a gesture at screen point x, z. For each enabled axis it stores the screen size
        /// used to scale moves, the start coordinate, and a cleared tap counter.
        /// </summary>
        public void startScroll(float x, float z)
        {
            Vector2 screenArea = SceneUtils.getScreenArea();
            if (scrollX)
            {
                screenW = screenArea.x;
                lastX = x;
                scrolledX = 0f;
            }
            if (scrollZ)
            {
                screenH = screenArea.y;
                lastZ = z;
                scrolledZ = 0f;
            }
            startSet = true;
        }

        public void scroll(float x, float z)
        {
            if (startSet)
            {
                // A screen size above 0 is required, which guards the division below.
                if (scrollX && screenW > 0f)
                {
                    // Finger motion is converted to position units and inverted, so moving the
                    // finger toward smaller x raises scrollPosX. Example with scrollDeltaX 10 and
                    // screenW 1000: a 20-pixel move gives 0.2, and an 80-pixel move gives 0.8,
                    // capped to 0.5.
                    deltaX = scrollDeltaX * (lastX - x) / screenW;
                    float maxScrollDeltaX = MAX_SCROLL_DELTA_RATIO * scrollDeltaX;
                    if (deltaX > maxScrollDeltaX)
                    {
                        deltaX = maxScrollDeltaX;
                    }
                    else if (deltaX < -maxScrollDeltaX)
                    {
                        deltaX = -maxScrollDeltaX;
                    }
                    lastX = x;
                    scrolledX += Mathf.Abs(deltaX);
                    // Once total movement passes 0.1 it is pinned at 1.1, which only matters for
                    // the comparison in endScroll.
                    if (scrolledX > MAX_SCROLL_DELTA_FOR_ACTIVATION)
                    {
                        scrolledX = MAX_SCROLL_DELTA_FOR_ACTIVATION + 1f;
                    }
                    // A fling more than twice a same-direction step decays by 10% instead of
                    // dropping to the slower finger speed; otherwise the step becomes the new
                    // speed. Steps within ±0.01 leave the speed unchanged. Examples: speed 0.5
                    // with step 0.1 gives 0.45, and speed 0.15 with step 0.1 gives 0.1.
                    if (deltaX > NEAR_ZERO)
                    {
                        if (scrollingX > deltaX * SCROLL_COMPARE_RATIO)
                        {
                            scrollingX = scrollingX * SCROLL_REDUCTION_RATIO;
                        }
                        else
                        {
                            scrollingX = deltaX;
                        }
                    }
                    else if (deltaX < -NEAR_ZERO)
                    {
                        if (scrollingX < deltaX * SCROLL_COMPARE_RATIO)
                        {
                            scrollingX = scrollingX * SCROLL_REDUCTION_RATIO;
                        }
                        else
                        {
                            scrollingX = deltaX;
                        }
                    }
                }

                if (scrollZ && screenH > 0f)
                {
                    // Same conversion for z, scaled by screen height.
                    deltaZ = scrollDeltaZ * (lastZ - z) / screenH;
                    float maxScrollDeltaZ = MAX_SCROLL_DELTA_RATIO * scrollDeltaZ;
                    if (deltaZ > maxScrollDeltaZ)
                    {
                        deltaZ = maxScrollDeltaZ;
                    }
                    else if (deltaZ < -maxScrollDeltaZ)
                    {
                        deltaZ = -maxScrollDeltaZ;
                    }
                    lastZ = z;
                    scrolledZ += Mathf.Abs(deltaZ);
                    if (scrolledZ > MAX_SCROLL_DELTA_FOR_ACTIVATION)
                    {
                        scrolledZ = MAX_SCROLL_DELTA_FOR_ACTIVATION + 1f;
                    }
                    if (deltaZ > NEAR_ZERO)
                    {
                        if (scrollingZ > deltaZ * SCROLL_COMPARE_RATIO)
                        {
                            scrollingZ = scrollingZ * SCROLL_REDUCTION_RATIO;
                        }
                        else
                        {
                            scrollingZ = deltaZ;
                        }
                    }
                    else if (deltaZ < -NEAR_ZERO)
                    {
                        if (scrollingZ < deltaZ * SCROLL_COMPARE_RATIO)
                        {
                            scrollingZ = scrollingZ * SCROLL_REDUCTION_RATIO;
                        }
                        else
                        {
                            scrollingZ = deltaZ;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the final move, ends the gesture and returns true when no enabled axis moved
        /// more than 0.1 in total, so callers can treat the gesture as a tap.
        /// </summary>
        public bool endScroll(float x, float z)
        {
            scroll(x, z);
            startSet = false;

            if (scrollX && scrolledX > MAX_SCROLL_DELTA_FOR_ACTIVATION)
            {
                return false;
            }
            if (scrollZ && scrolledZ > MAX_SCROLL_DELTA_FOR_ACTIVATION)
            {
                return false;
            }

            return true;
        }
    }
}
