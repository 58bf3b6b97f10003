/*
 * Plays a pointer-hand gesture in timed phases that move, rotate and shrink the object, using the
 * moving-hand script or the two-hands script according to pointerType. The step range is split by
 * the phase constants. On its first update, each phase sets its own flag, records phaseStartPos
 * and clears the previous phase's flag, so phase 1 is seen as new again on the next loop. After
 * the script runs, UpdateAnimation copies position, rotation and scale to the transform. Any other
 * pointer type leaves them unchanged.
 */
using UnityEngine;
using model;

namespace scene
{
    public class ObjectAnimatorMoveAndScale : ObjectAnimator
    {
        /// <summary>
        /// Two-hands phase boundaries in steps: phase 1 runs up to 250, phase 2 up to 500, phase 3
        /// up to 750, and phase 4 until MAX_STEP.
        /// </summary>
        private static readonly int TWO_HANDS_PHASE_1_MAX_STEP = 250;
        private static readonly int TWO_HANDS_PHASE_2_MAX_STEP = 500;
        private static readonly int TWO_HANDS_PHASE_3_MAX_STEP = 750;

        /// <summary>
        /// Offsets that are scaled by each phase's ratio. Phases 1 and 2 slide on X only, and
        /// phases 3 and 4 slide on X and Z.
        /// </summary>
        private static readonly Vector3 TWO_HANDS_PHASE_1_2_MOVE_RATIO = new Vector3(0.65f, 0.0f, 0.0f);
        private static readonly Vector3 TWO_HANDS_PHASE_3_4_MOVE_RATIO = new Vector3(0.25f, 0.0f, -0.25f);

        /// <summary>
        /// Moving-hand phase boundaries in steps: phase 1 runs up to 300, phase 2 up to 700, and
        /// phase 3 until MAX_STEP.
        /// </summary>
        private static readonly int MOVING_PHASE_1_MAX_STEP = 300;
        private static readonly int MOVING_PHASE_2_MAX_STEP = 700;

        /// <summary>
        /// Slide offsets for phases 1 and 3. The larger one is used when horizontal is set.
        /// </summary>
        private static readonly Vector3 MOVING_PHASE_1_3_MOVE_RATIO_HORI = new Vector3(0.75f, 0.0f, 0.0f);
        private static readonly Vector3 MOVING_PHASE_1_3_MOVE_RATIO_DIAG = new Vector3(0.25f, 0.0f, 0.0f);

        public Vector3 endPos;
        public Quaternion endRot;
        public EPointerType pointerType;
        public bool horizontal;

        /// <summary>
        /// Per-phase entry flags. Each flag stays set until the following phase begins and clears
        /// it.
        /// </summary>
        private bool phase1Started;
        private bool phase2Started;
        private bool phase3Started;
        private bool phase4Started;

        /// <summary>
        /// Position at the start of the current phase, used as the base for that phase's offset.
        /// </summary>
        private Vector3 phaseStartPos;

        public ObjectAnimatorMoveAndScale()
        {
        }

        protected override void UpdateAnimation()
        {
            float step = animationStep;

            //---

            if (pointerType == EPointerType.MOVING_HAND)
            {
                processStepMovingHand(step);
            }
            else if (pointerType == EPointerType.HAND)
            {
                processStepTwoHands(step);
            }

            transform.localPosition = currentPosition;
            transform.localRotation = currentRotation;
            transform.localScale = currentScale;
        }

        private void processStepMovingHand(float step)
        {
            // While pressed, the base scale is reduced by GameFlow.PRESSED_SCALE_RATIO in every
            // phase that writes the scale.
            float scaleRatio = isPressed() ? GameFlow.PRESSED_SCALE_RATIO : 1.0f;

            bool is1stPhase = step <= MOVING_PHASE_1_MAX_STEP;
            bool is3rdPhase = step > MOVING_PHASE_2_MAX_STEP;
            bool is2ndPhase = !is1stPhase && !is3rdPhase;

            if (is1stPhase)
            {
                // Entering phase 1 resets position and rotation to the start values, so each loop
                // begins from the same pose.
                if (!phase1Started)
                {
                    phase3Started = false;
                    phase1Started = true;

                    currentPosition = startPosition;
                    currentRotation = startRotation;

                    phaseStartPos = currentPosition;
                }

                // ratio goes from 0 to -1 over the phase, for example -0.707 at step 150. The
                // scale therefore drops by startScale * animationRatio, and the position ends
                // deltaPos beyond the phase start.
                float ratio = -Mathf.Sin((step * Mathf.PI / (2 * MOVING_PHASE_1_MAX_STEP)));

                currentScale = (startScale * scaleRatio) + (startScale * animationRatio * ratio);

                Vector3 deltaPos = horizontal ? MOVING_PHASE_1_3_MOVE_RATIO_HORI : MOVING_PHASE_1_3_MOVE_RATIO_DIAG;

                currentPosition = phaseStartPos - (deltaPos * ratio);
            }
            else if (is2ndPhase)
            {
                if (!phase2Started)
                {
                    phase1Started = false;
                    phase2Started = true;

                    phaseStartPos = currentPosition;
                }

                // Linear fraction from 0 at step 300 to 1 at step 700. Position and rotation blend
                // toward endPos and endRot, while the scale keeps the value it had at the end of
                // phase 1.
                float ratio = (step - MOVING_PHASE_1_MAX_STEP) / (MOVING_PHASE_2_MAX_STEP - MOVING_PHASE_1_MAX_STEP);

                currentPosition = phaseStartPos + ((endPos - phaseStartPos) * ratio);
                currentRotation = Quaternion.Lerp(startRotation, endRot, ratio);
            }
            else if (is3rdPhase)
            {
                if (!phase3Started)
                {
                    phase2Started = false;
                    phase3Started = true;

                    phaseStartPos = currentPosition;
                }

                // step2 runs from 0 to 1 across the last phase, and ratio rises from -1 to -0.5.
                // The scale grows back halfway, and the position moves back by (1 + ratio) * 0.5
                // of deltaPos, ending a quarter of deltaPos from the phase start.
                float step2 = (step - MOVING_PHASE_2_MAX_STEP) / (MAX_STEP - MOVING_PHASE_2_MAX_STEP);

                float ratio = -1 + (Mathf.Sin((step2 * Mathf.PI / 2)) * 0.5f);

                currentScale = (startScale * scaleRatio) + (startScale * animationRatio * ratio);

                Vector3 deltaPos = horizontal ? MOVING_PHASE_1_3_MOVE_RATIO_HORI : MOVING_PHASE_1_3_MOVE_RATIO_DIAG;

                currentPosition = phaseStartPos - (deltaPos * (1 + ratio) * 0.5f);
            }
        }

        private void processStepTwoHands(float step)
        {
            float scaleRatio = isPressed() ? GameFlow.PRESSED_SCALE_RATIO : 1.0f;

            // Phases are chosen by step. For example, step 600 is past 250 and 500 but not past
            // 750, so it falls in phase 3.
            bool is1stPhase = step <= TWO_HANDS_PHASE_1_MAX_STEP;
            bool is2ndPhase = !is1stPhase && step <= TWO_HANDS_PHASE_2_MAX_STEP;
            bool is3rdPhase = !is1stPhase && !is2ndPhase && step <= TWO_HANDS_PHASE_3_MAX_STEP;
            bool is4thPhase = !is1stPhase && !is2ndPhase && !is3rdPhase;

            if (is1stPhase)
            {
                // As with the moving hand, phase 1 restarts from the start pose.
                if (!phase1Started)
                {
                    phase4Started = false;
                    phase1Started = true;

                    currentPosition = startPosition;
                    currentRotation = startRotation;

                    phaseStartPos = currentPosition;
                }

                // ratio goes from 0 to -1, so the object shrinks by startScale * animationRatio
                // and slides 0.65 along +X.
                float ratio = -Mathf.Sin((step * Mathf.PI / (2 * TWO_HANDS_PHASE_1_MAX_STEP)));

                currentScale = (startScale * scaleRatio) + (startScale * animationRatio * ratio);

                Vector3 deltaPos = TWO_HANDS_PHASE_1_2_MOVE_RATIO;

                currentPosition = phaseStartPos - (deltaPos * ratio);
            }
            else if (is2ndPhase)
            {
                if (!phase2Started)
                {
                    phase1Started = false;
                    phase2Started = true;

                    phaseStartPos = currentPosition;
                }

                // ratio rises from -1 to 0, so the scale returns to its base and the position
                // slides back along X. It ends 0.65 below this phase's start, which is where phase
                // 1 began.
                float step2 = (step - TWO_HANDS_PHASE_1_MAX_STEP) / (TWO_HANDS_PHASE_2_MAX_STEP - TWO_HANDS_PHASE_1_MAX_STEP);

                float ratio = -1 + (Mathf.Sin((step2 * Mathf.PI / 2)));

                currentScale = (startScale * scaleRatio) + (startScale * animationRatio * ratio);

                Vector3 deltaPos = TWO_HANDS_PHASE_1_2_MOVE_RATIO;

                currentPosition = phaseStartPos - (deltaPos * (1 + ratio));
            }
            else if (is3rdPhase)
            {
                if (!phase3Started)
                {
                    phase2Started = false;
                    phase3Started = true;

                    // Phase 3 jumps straight to endPos and endRot instead of blending toward them.
                    currentPosition = endPos;
                    currentRotation = endRot;

                    phaseStartPos = currentPosition;
                }

                float step3 = (step - TWO_HANDS_PHASE_2_MAX_STEP) /  (TWO_HANDS_PHASE_3_MAX_STEP - TWO_HANDS_PHASE_2_MAX_STEP);

                // ratio falls from 0 to -0.75, which shrinks the scale again. The offset factor (1
                // + ratio) * 0.25 falls from 0.25 to 0.0625, so the object starts a quarter of the
                // X/Z ratio away from endPos and closes in.
                float ratio = -Mathf.Sin((step3 * Mathf.PI / 2)) * 0.75f;

                currentScale = (startScale * scaleRatio) + (startScale * animationRatio * ratio);

                currentPosition = phaseStartPos - (TWO_HANDS_PHASE_3_4_MOVE_RATIO * (1 + ratio) * 0.25f);
            }
            else if (is4thPhase)
            {
                if (!phase4Started)
                {
                    phase3Started = false;
                    phase4Started = true;

                    phaseStartPos = currentPosition;
                }

                float step4 = (step - TWO_HANDS_PHASE_3_MAX_STEP) / (MAX_STEP - TWO_HANDS_PHASE_3_MAX_STEP);

                // ratio runs from -1 to -0.25, so the offset factor (1 + ratio) * 0.25 grows from
                // 0 to 0.1875 of the X/Z ratio, measured from where phase 3 left the object.
                float ratio = -1 + (Mathf.Sin((step4 * Mathf.PI / 2)) * 0.75f);

                currentScale = (startScale * scaleRatio) + (startScale * animationRatio * ratio);

                currentPosition = phaseStartPos - (TWO_HANDS_PHASE_3_4_MOVE_RATIO * (1 + ratio) * 0.25f);
            }
        }

        protected override void copyToAux(ObjectAnimator newObjectAnimator)
        {
        }
    }
}
