/*
 * Ends the transition straight away: both the start hook and every update clear inTransition
 * without moving the camera.
 */
using UnityEngine;

namespace scene {
    public class CameraTransitionStatic : CameraTransition {
        protected override void StartAnimation() {
            ComputeAnimation();
        }

        protected override void UpdateAnimation() {
            ComputeAnimation();
        }

        private void ComputeAnimation() {
            inTransition = false;
        }
    }
}
