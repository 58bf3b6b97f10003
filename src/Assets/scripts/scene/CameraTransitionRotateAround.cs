/*
 * Swings the camera around the Z axis from startAngle back to angle 0. It keeps its distance from
 * the origin in the XY plane and its z, and it looks at the origin each step.
 */
using UnityEngine;

namespace scene {
    public class CameraTransitionRotateAround : CameraTransition {
        public SceneAxis rotateAxis;
        public float startAngle;
        public bool autoCenter;

        protected override void StartAnimation() {
            currentPosition = transform.position;
            ComputeAnimation();
        }

        protected override void UpdateAnimation() {
            ComputeAnimation();
        }

        private void ComputeAnimation() {
            // The radius is measured in the XY plane only. Each step puts x and y back on this
            // same circle, so the radius never changes.
            float dist = Utils.getDist(currentPosition.x, currentPosition.y, 0);

            float iAnim = animationStep;
            float uAnim = iAnim / MAX_STEP;
            // The angle falls linearly to 0. With startAngle = 90 the camera starts at (dist, 0)
            // and ends at (0, dist).
            float angle = startAngle * (1f - uAnim);
            float sin = Mathf.Sin(angle * Mathf.PI / 180f);
            float cos = Mathf.Cos(angle * Mathf.PI / 180f);

            currentPosition.x = dist * sin;
            currentPosition.y = dist * cos;

            transform.position = currentPosition;
            transform.LookAt(Vector3.zero, Vector3.forward);
        }
    }
}
