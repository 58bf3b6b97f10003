/*
 * Moves the camera in a straight line from startPosition to endPosition with ease-out timing.
 * ComputeAnimation is virtual so a subclass can add its own per-step work after the movement.
 */
using UnityEngine;

namespace scene {
    public class CameraTransitionZoom : CameraTransition {
        private static readonly float MIN_DISTANCE = 0.1f;

        private float maxDistance;

        protected override void StartAnimation() {
            // Fixed when the animation starts, so every later step scales against the same
            // start-to-end length.
            maxDistance = Utils.getDist(endPosition.x - startPosition.x, endPosition.y - startPosition.y, endPosition.z - startPosition.z);
            ComputeAnimation();
        }

        protected override void UpdateAnimation() {
            ComputeAnimation();
        }

        protected virtual void ComputeAnimation() {
            float iAnim = animationStep;
            // A quarter sine wave makes the motion ease out. At half of MAX_STEP, u is sin(π/4),
            // about 0.707, so the camera is already about 71% of the way there.
            float uAnim = Mathf.Sin(iAnim * Mathf.PI / 2f / MAX_STEP);
            float dist = maxDistance * (1f - uAnim);

            float distCurrent = Utils.getDist(endPosition.x - transform.position.x, endPosition.y - transform.position.y, endPosition.z - transform.position.z);
            // Within 0.1 units of the target the camera snaps exactly onto endPosition instead of
            // interpolating.
            if (distCurrent > MIN_DISTANCE) {
                float calc = dist / maxDistance;

                float newX = endPosition.x - (endPosition.x - startPosition.x) * calc;
                float newY = endPosition.y - (endPosition.y - startPosition.y) * calc;
                float newZ = endPosition.z - (endPosition.z - startPosition.z) * calc;

                currentPosition.x = newX;
                currentPosition.y = newY;
                currentPosition.z = newZ;
            }
            else {
                currentPosition.x = endPosition.x;
                currentPosition.y = endPosition.y;
                currentPosition.z = endPosition.z;
            }

            transform.position = currentPosition;
        }
    }
}
