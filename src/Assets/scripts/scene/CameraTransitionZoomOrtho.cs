/*
 * Adds an orthographic size change that runs alongside the zoom movement. The size is interpolated
 * linearly, without the ease-out used for position.
 */
using UnityEngine;

namespace scene {
    public class CameraTransitionZoomOrtho : CameraTransitionZoom {
        public float endSize;
        private float startSize;

        protected override void StartAnimation() {
            // The size must be read before base.StartAnimation, because that call already runs the
            // overridden ComputeAnimation, which uses startSize.
            startSize = this.GetComponent<Camera>().orthographicSize;
            base.StartAnimation();
        }

        protected override void UpdateAnimation() {
            ComputeAnimation();
        }

        protected override void ComputeAnimation() {
            base.ComputeAnimation();

            float iAnim = animationStep;
            float uAnim = iAnim / MAX_STEP;

            // With startSize 5 and endSize 10, the size at half of MAX_STEP is 7.5.
            float size = startSize + uAnim * (endSize - startSize);
            this.GetComponent<Camera>().orthographicSize = size;
        }
    }
}
