using UnityEngine;

namespace scene {
    public class CameraTransitionPathBuilder : MonoBehaviour {
        public int steps;
        public int animationDelta;

        protected CameraTransitionPath createPath() {
            GameObject cameraCTP = GameObject.Find("DynamicCamera");
            CameraTransitionPath path = cameraCTP.AddComponent<CameraTransitionPath>();
            path.animationDelta = animationDelta;

            GameManager.getGameManager().setCamera(this.GetComponent<Camera>(), this.name);
            return path;
        }
    }
}
