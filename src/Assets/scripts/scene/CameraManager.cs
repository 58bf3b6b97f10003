/*
 * Letterboxes or pillarboxes the camera viewport so the visible area stays between 4:3 and 16:9,
 * rechecking the screen size every eleventh frame. It also registers the camera with the
 * GameManager by name on start and clears that entry on destroy.
 */
using UnityEngine;

namespace scene
{
    public class CameraManager : MonoBehaviour
    {
        private static readonly float MAX_ASPECT_RATIO = 16F / 9F;
        private static readonly float BASE_ASPECT_RATIO = 16F / 10F;
        private static readonly float MIN_ASPECT_RATIO = 4F / 3F;

        private int currentWidth;
        private int currentHeight;

        /// <summary>
        /// Countdown from testScreenSizeMax; the screen size is checked only when it reaches 0, so
        /// the very first call checks at once.
        /// </summary>
        private int testScreenSize;
        private readonly int testScreenSizeMax = 10;

        void Start()
        {
            GameManager.getGameManager().setCamera(GetComponent<Camera>(), this.name);
            computeAspectRatio();
        }

        void Update()
        {
            computeAspectRatio();
        }

        void OnDestroy()
        {
            GameManager.getGameManager().setCamera(null, this.name);
        }

        private void computeAspectRatio()
        {
            if (this.testScreenSize > 0)
            {
                this.testScreenSize--;
                return;
            }

            this.testScreenSize = this.testScreenSizeMax;

            int screenWidth = Screen.width;
            int screenHeight = Screen.height;

            if (screenWidth == this.currentWidth && screenHeight == this.currentHeight)
            {
                return;
            }

            this.currentWidth = screenWidth;
            this.currentHeight = screenHeight;

            Camera cam = GetComponent<Camera>();
            Rect rect = cam.rect;
            float aspectRatio = (float)screenWidth / (float)screenHeight;

            if (aspectRatio > MAX_ASPECT_RATIO)
            {
                // Too wide: the width shrinks and the view is centred; for example, a 2:1 screen
                // gives width 0.889 and x 0.056.
                float newSize = (1F / (aspectRatio / MAX_ASPECT_RATIO));

                rect.width = newSize;
                rect.height = 1F;
                rect.x = (1F - newSize) / 2;
                rect.y = 0F;
            }
            else if (aspectRatio < MIN_ASPECT_RATIO)
            {
                // Too tall: the height shrinks and the view is centred; for example, 5:4 gives
                // height 0.9375 and y 0.031.
                float newSize = (aspectRatio / MIN_ASPECT_RATIO);

                rect.width = 1F;
                rect.height = newSize;
                rect.x = 0F;
                rect.y = (1F - newSize) / 2;
            }
            else
            {
                rect.width = 1F;
                rect.height = 1F;
                rect.x = 0F;
                rect.y = 0F;
            }

            cam.rect = rect;
            // The projection aspect is fixed at 16:10 whatever shape the viewport has.
            cam.aspect = BASE_ASPECT_RATIO;
        }

        /// <summary>
        /// Returns the screen aspect clamped to the 4:3 to 16:9 range that the viewport allows.
        /// </summary>
        public static float getAspectRatio()
        {
            int screenWidth = Screen.width;
            int screenHeight = Screen.height;

            float aspectRatio = (float)screenWidth / (float)screenHeight;
            if (aspectRatio > MAX_ASPECT_RATIO)
            {
                return MAX_ASPECT_RATIO;
            }
            else if (aspectRatio < MIN_ASPECT_RATIO)
            {
                return MIN_ASPECT_RATIO;
            }

            return aspectRatio;
        }
    }

}
