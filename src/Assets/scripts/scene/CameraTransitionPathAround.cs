/*
 * Builds a camera path that orbits a center point. Start picks the end height and radius, chooses
 * at random which way round to travel, and then gets a CameraTransitionPath from the base class.
 * computePathAround fills that path with evenly spaced points and rotations that face back toward
 * the center.
 */
using model;
using UnityEngine;

namespace scene {
    public class CameraTransitionPathAround : CameraTransitionPathBuilder {
        public float startY;
        public float endY;
        public float startAngle;
        public float endAngle;
        public float startRadious;
        public float endRadious;
        public Vector3 center;

        /// <summary>
        /// Height and radius used in place of endY and endRadious on small levels; the angles and
        /// start values keep whatever they were set to.
        /// </summary>
        private float[] END_VALUES_NORMAL = new float[] { 25f, 11f };

        private void Start() {
            Level level = GameFlow.level;

            // If the level is small, use tuned values
            if (level.getCols() < 9 && level.getRows() < 7) {
                endY = END_VALUES_NORMAL[0];
                endRadious = END_VALUES_NORMAL[1];
            }

            CameraTransitionPath path = createPath();

            // The integer overload of Random.Range excludes its upper bound, so dir is 0 or 1, and
            // 1 swaps the two angles so the orbit runs the other way.
            int dir = Random.Range(0, 2);
            float actualStartAngle = dir == 0 ? startAngle : endAngle;
            float actualEndAngle = dir == 0 ? endAngle : startAngle;

            computePathAround(path, center, actualStartAngle, actualEndAngle, startRadious, endRadious, startY, endY, steps);
        }

        private void computePathAround(CameraTransitionPath path, Vector3 center, float startAngle, float endAngle, float startRadious, float endRadious, float startY, float endY, int steps) {
            Vector3[] positions = new Vector3[steps];
            Vector3[] rotations = new Vector3[steps];

            float iniAngleRad = startAngle * Mathf.PI / 180f;
            float endAngleRad = endAngle * Mathf.PI / 180f;
            for (int i = 0; i < steps; ++i) {
                // u goes from 0 at the first step to 1 at the last; with steps = 5 it takes the
                // values 0, 0.25, 0.5, 0.75 and 1.
                float u = i / (float)(steps - 1);

                float alpha = iniAngleRad + (endAngleRad - iniAngleRad) * u;
                float radious = startRadious + (endRadious - startRadious) * u;

                float z = center.z + Mathf.Sin(alpha) * radious;
                float x = center.x + Mathf.Cos(alpha) * radious;
                float y = startY + (endY - startY) * u;

                float ay = y - center.y;
                float ab = Utils.getDist(x - center.x, y - center.y, z - center.z);
                float sin = ay / ab;

                // Pitch in degrees, from the height offset over the full offset, so a camera above
                // the center gets a positive X rotation and tilts down toward it.
                float angleX = Mathf.Asin(sin)*180f/Mathf.PI;

                positions[i] = new Vector3(x, y, z);
                // For alpha = 0 the camera sits on the +X side of center, and a yaw of -90 turns
                // it to face -X, back at the center.
                rotations[i] = new Vector3(angleX, -90f - alpha / Mathf.PI * 180f, 0f);
            }

            path.positions = positions;
            path.rotations = rotations;
        }
    }
}
