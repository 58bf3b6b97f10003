/*
 * Base for path builders: createPath adds a new CameraTransitionPath to the "DynamicCamera"
 * object, copies animationDelta into it and registers this object's Camera with GameManager;
 * subclasses then fill in its positions and rotations.
 */
using UnityEngine;

namespace scene {
    public class CameraTransitionPathBuilder : MonoBehaviour {
        public int steps;
        public int animationDelta;

        protected CameraTransitionPath createPath() {
            GameObject dynamicCamera = GameObject.Find("DynamicCamera");
            CameraTransitionPath path = dynamicCamera.AddComponent<CameraTransitionPath>();
            path.animationDelta = animationDelta;

            GameManager.getGameManager().setCamera(this.GetComponent<Camera>(), this.name);
            return path;
        }
    }
}
