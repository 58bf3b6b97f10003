/*
 * Builds a two-point camera path. It starts at a pose framed on the level's first ball and ends at
 * a fixed overview pose. Small levels get a lower, closer end pose, and an ad banner pushes the
 * end pose up and back.
 */
using model;
using UnityEngine;

namespace scene {
    public class CameraTransitionPathObjectZoomOut : CameraTransitionPathBuilder {
        private Vector3 endPosition = new Vector3(0f, 31f, -12.5f);
        private Vector3 endRotation = new Vector3(70f, 0f, 0f);

        private Vector3 endPositionNormal = new Vector3(0f, 28f, -12f);
        private Vector3 endRotationNormal = new Vector3(68f, 0f, 0f);

        /// <summary>
        /// Offsets added to the end position when a banner is shown; the Normal variant is the
        /// smaller one used on small levels.
        /// </summary>
        private Vector3 endPositionWithBannerDelta = new Vector3(0f, 3f, -3f);
        private Vector3 endPositionWithBannerDeltaNormal = new Vector3(0f, 1.5f, -2.4f);

        private void Start() {
            Level level = GameFlow.level;
            // Without a level there is no ball to start from, so Start returns before any path is
            // created.
            if (level == null) {
                return;
            }

            // If the level is small, use tuned values
            if (level.getCols() < 9 && level.getRows() < 7) {
                endPosition = endPositionNormal;
                endRotation = endRotationNormal;
                if (AdsManager.hasBanner()) {
                    endPosition += endPositionWithBannerDeltaNormal;
                }
            }
            else if (AdsManager.hasBanner()) {
                endPosition += endPositionWithBannerDelta;
            }

            LevelObjectBall ball = level.getLevelObjectsBalls()[0];

            Vector3 positionStart = new Vector3();
            Vector3 rotationStart = new Vector3();
            // This runs only after endPosition is settled, because endPosition is passed in. The
            // start pose is taken from ball index 0, so the level needs at least one ball.
            SceneUtils.fillCameraPositionAndRotation(ball, endPosition, out positionStart, out rotationStart, 0.5f);

            Vector3[] positions = new Vector3[steps];
            Vector3[] rotations = new Vector3[steps];
            // Indexes 0 and 1 are written, so steps must be at least 2.
            positions[0] = positionStart;
            rotations[0] = rotationStart;
            positions[1] = endPosition;
            rotations[1] = endRotation;

            CameraTransitionPath path = createPath();
            path.positions = positions;
            path.rotations = rotations;
        }
    }
}
