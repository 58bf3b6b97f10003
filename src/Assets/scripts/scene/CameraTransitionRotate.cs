/*
 * Sends both the start hook and the per-step hook through one computation, which turns
 * animationStep into a fraction of MAX_STEP.
 */
using UnityEngine;

namespace scene {
    public class CameraTransitionRotate : CameraTransition {
        public SceneAxis rotateAxis;
        public float startAngle;

        protected override void StartAnimation() {
            ComputeAnimation();
        }

        protected override void UpdateAnimation() {
            ComputeAnimation();
        }

        private void ComputeAnimation() {
            float iAnim = animationStep;
            float uAnim = iAnim / MAX_STEP;
        }
    }
}
