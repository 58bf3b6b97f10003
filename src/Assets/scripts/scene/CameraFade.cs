/*
 * Drives a full-screen GUITexture overlay as a timed fade. On wake, and for each colour flash, the
 * overlay fades from half-opaque to clear; StartEnding fades it from clear to half-black. Each
 * FixedUpdate adds animationDelta to a step counter that runs toward MAX_STEP, and the step sets
 * the overlay alpha. The red, green and white flashes load their textures on wake and reuse the
 * fade-out path with animationDeltaHit as the speed.
 */
using UnityEngine;
using model;

namespace scene
{
    //fade the screen to black, red, white or green

    //this script needs to be placed on a cam
    //make sure that that cam has a guitexture
    //that guitexture can be almost any image
    //just make sure that its the size of the screen

    //scripting sizes that guitexture to the full screen and fades it into and out of visibility
    //and hides the guitexture when the fade in is complete
    public class CameraFade : MonoBehaviour
    {
        /// <summary>
        /// Step count of one full fade; for example, animationDeltaFade 20 passes it after 51 fixed
        /// updates, at step 1020.
        /// </summary>
        public static readonly float MAX_STEP = 1000;
        public int animationDeltaFade;
        public int animationDeltaHit;

        private int animationStep = 0;
        private int animationDelta = 0;
        public Texture black;
        private Texture red;
        private Texture white;
        private Texture green;
        private bool starting = false;
        private bool inTransition = false;
        private GUITexture gt;
        private Color color;

        void Awake()
        {
            red = Resources.Load("Textures/Red") as Texture;
            green = Resources.Load("Textures/Green") as Texture;
            white = Resources.Load("Textures/Gray2") as Texture;

            gt = GetComponent<GUITexture>();
            gt.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
            if (this.black != null)
            {
                gt.texture = this.black;
            }
            animationDelta = this.animationDeltaFade;
            // The alpha set here is overwritten every tick, so only the RGB of this colour
            // matters.
            color = new Color(0F, 0F, 0F, 0.5F);

            starting = true;
            inTransition = true;
        }

        public void StartEnding()
        {
            if (this.black != null)
            {
                gt.texture = this.black;
            }
            animationDelta = this.animationDeltaFade;
            color = new Color(0F, 0F, 0F, 0.5F);

            starting = false;
            inTransition = true;

            animationStep = 0;
        }

        public void StartRed()
        {
            if (this.red != null)
            {
                gt.texture = this.red;
            }
            color = new Color(1F, 0F, 0F, 0.5F);

            StartHit();
        }

        public void StartGreen()
        {
            if (this.green != null)
            {
                gt.texture = this.green;
            }
            color = new Color(0F, 1F, 0F, 0.5F);
            StartHit();
        }

        public void StartWhite()
        {
            if (this.white != null)
            {
                gt.texture = this.white;
            }
            color = new Color(1F, 1F, 1F, 0.5F);
            StartHit();
        }

        private void StartHit()
        {
            this.animationDelta = this.animationDeltaHit;
            starting = true;
            inTransition = true;

            animationStep = 0;
        }

        void FixedUpdate()
        {
            if (!inTransition)
            {
                return;
            }

            animationStep += this.animationDelta;
            // A transition ends only with a positive delta, and the scene method below still runs
            // once more with the step past MAX_STEP.
            if (animationDelta > 0 && animationStep > MAX_STEP)
            {
                inTransition = false;
            }

            if (starting)
            {
                StartingScene();
            }
            else
            {
                EndingScene();
            }
        }

        private void StartingScene()
        {
            gt.enabled = true;

            float per = animationStep / MAX_STEP;
            // Alpha runs from 0.5 at step 0 to 0 at MAX_STEP; for example, step 600 gives 0.2.
            color.a = (1F - per) / 2;
            gt.color = color;

            // The overlay is hidden once alpha reaches 0.05 or less, which is from step 900 on.
            if (gt.color.a <= 0.05F)
            {
                gt.color = Color.clear;
                gt.enabled = false;
            }
        }

        private void EndingScene()
        {
            gt.enabled = true;

            float per = animationStep / MAX_STEP;
            // Alpha climbs from 0 to about 0.5 and the overlay stays on screen after the
            // transition ends; for example, a final step of 1020 leaves 0.51.
            color.a = per / 2;
            gt.color = color;
        }
    }
}
