/*
 * Moves the camera along a polyline of waypoints, each with a matching Euler rotation, easing out
 * so the camera slows toward the last point. StartAnimation measures each segment and the total
 * length and sets the end pose. ComputeAnimation turns the step into a remaining distance, finds
 * the segment it falls in by walking back from the end, and interpolates position and angles
 * within that segment. A camera named SkyCamera, if present, is turned by the same change in
 * rotation each tick.
 */
using UnityEngine;

namespace scene
{
    public class CameraTransitionPath : CameraTransition
    {
        public Vector3[] positions;

        public Vector3[] rotations;

        private static readonly float MIN_DISTANCE = 0.1F;

        private float maxDistance;

        private float[] distances;

        private GameObject skyBoxCamera;

        private Vector3 lastRotation;

        protected override void StartAnimation()
        {
            // Positions and rotations pair up by index, and at least two points are expected.
            if (this.positions.Length != this.rotations.Length)
            {
                throw new System.Exception("positions != rotations");
            }

            this.distances = new float[this.positions.Length - 1];

            //discover max distance
            for (int i = 1; i < this.positions.Length; i++)
            {
                float curr = Utils.getDist(this.positions[i].x - this.positions[i - 1].x, this.positions[i].y - this.positions[i - 1].y, this.positions[i].z - this.positions[i - 1].z);
                this.distances[i - 1] = curr;
                // maxDistance holds the full length of the path.
                this.maxDistance += curr;
            }

            this.endPosition = this.positions[this.positions.Length - 1];
            this.endRotation = this.rotations[this.rotations.Length - 1];

            this.skyBoxCamera = GameObject.Find("SkyCamera");
            this.lastRotation = this.rotations[0];

            this.ComputeAnimation();
        }

        protected override void UpdateAnimation()
        {
            this.ComputeAnimation();
        }

        protected virtual void ComputeAnimation()
        {
            float s = this.animationStep;
            // Sine easing: per is 0 at step 0 and 1 at MAX_STEP, so distanceNow falls from the
            // full length to 0, fastest at the start.
            float per = Mathf.Sin(s * Mathf.PI / 2 / MAX_STEP);
            float distanceNow = this.maxDistance * (1 - per);

            float distanceSum = 0;
            int index = 0;
            //go backward
            for (int i = this.distances.Length - 1; i >= 0; i--)
            {
                float dist = this.distances[i];
                // Stops at the first segment, counting from the end, that reaches distanceNow; for
                // example, with points (0,0,0), (10,0,0), (10,10,0) and distanceNow 5.86, it stops
                // at segment 1 with distanceSum 0.
                if (distanceSum + dist >= distanceNow)
                {
                    index = i;
                    break;
                }
                else
                {
                    distanceSum += dist;
                }
            }

            //compute the distance I want to go foward from index
            float dN = distanceNow - distanceSum;
            // dN is how far back from point index+1 the camera sits within this segment.
            float dNext = this.distances[index];

            index++;

            if (dNext > MIN_DISTANCE)
            {
                // Ratio 0 is point index (after the increment) and 1 is the point before it; in
                // the example, 5.86/10 gives (10, 4.14, 0).
                float ratio = dN / dNext;

                //compute position
                float x = this.positions[index].x - (this.positions[index].x - this.positions[index - 1].x) * ratio;
                float y = this.positions[index].y - (this.positions[index].y - this.positions[index - 1].y) * ratio;
                float z = this.positions[index].z - (this.positions[index].z - this.positions[index - 1].z) * ratio;

                this.currentPosition.x = x;
                this.currentPosition.y = y;
                this.currentPosition.z = z;

                //compute angle
                x = getAngle(this.rotations[index].x, this.rotations[index - 1].x, ratio);
                y = getAngle(this.rotations[index].y, this.rotations[index - 1].y, ratio);
                z = getAngle(this.rotations[index].z, this.rotations[index - 1].z, ratio);

                //rotate
                this.currentRotation.x = x;
                this.currentRotation.y = y;
                this.currentRotation.z = z;
            }
            else
            {
                // Segments of 0.1 or shorter are not interpolated; the camera sits at their later
                // point, which avoids dividing by a near-zero length.
                this.currentPosition.x = this.positions[index].x;
                this.currentPosition.y = this.positions[index].y;
                this.currentPosition.z = this.positions[index].z;

                this.currentRotation.x = this.rotations[index].x;
                this.currentRotation.y = this.rotations[index].y;
                this.currentRotation.z = this.rotations[index].z;
            }


            transform.position = this.currentPosition;
            transform.rotation = Quaternion.Euler(this.currentRotation);

            if (this.skyBoxCamera != null)
            {
                // Turns the sky camera by this tick's change in Euler angles so the sky follows
                // the camera.
                this.skyBoxCamera.transform.Rotate(this.currentRotation - this.lastRotation);
                this.lastRotation = this.currentRotation;
            }
        }

        private static float getAngle(float nextAngle, float previousAngle, float ratio)
        {
            float diff = nextAngle - previousAngle;
            // Shifts one angle by 360 so the blend takes the shorter way round; for example, next
            // 350 with previous 10 makes previous 370, and ratio 0.25 then gives 355.
            if (diff > 180)
            {
                previousAngle += 360F;
            }
            else if (diff < -180)
            {
                nextAngle += 360F;
            }

            float result = nextAngle - (nextAngle - previousAngle) * ratio;
            // Results pushed past ±360 by the shift are brought back by one turn.
            if (result > 360)
            {
                return result - 360F;
            }
            else if (result < -360)
            {
                return result + 360F;
            }
            else
            {
                return result;
            }
        }

    }

}
