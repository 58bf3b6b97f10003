/*
 * Creates a halo copy of the halo prefab next to its object and keeps it placed relative to the
 * camera. Awake builds the copy at 80% of the object's local scale, gives it the object's layer
 * and a pulsing ObjectAnimatorScale, and parents it to the object or to the object's parent.
 * updateHalo places the copy behind the object as seen from the camera, or under it on toolbar and
 * in-level layers. Update reruns updateHalo while the main camera is busy, and Start, ForceUpdate,
 * hide and show first run Awake if it has not finished.
 */
using UnityEngine;

namespace scene
{
    public class ObjectHalo : MonoBehaviour
    {
        public Transform halo;
        Transform haloObj;
        Vector3 scale;
        float scaleY;
        int updateHaloCount;
        Transform parent;
        bool awaked;
        bool isObject;
        bool inLevel;

        public void Awake()
        {
            if (halo == null)
                return;

            inLevel = GameFlow.levelId > 0;

            Vector3 scaleObj = transform.localScale;
            // The halo keeps scale at 0.8 of the object's local scale, and scaleY is the offset
            // toward the camera direction; e.g. localScale (1, 2, 1) gives scale (0.8, 1.6, 0.8)
            // and scaleY 0.2.
            scaleY = scaleObj.y * 0.1f;
            scale = scaleObj * 0.8f;

            if (haloObj != null)
            {
                Destroy(haloObj.gameObject);
            }

            haloObj = Instantiate(halo);
            haloObj.localScale = new Vector3(haloObj.localScale.x * scale.x, haloObj.localScale.y * scale.y, haloObj.localScale.z * scale.z);
            haloObj.gameObject.layer = gameObject.layer;
            ObjectAnimatorJump anim = transform.GetComponent<ObjectAnimatorJump>();

            // With a jump animator the halo becomes a child of the object and moves with it;
            // otherwise it gets the name "<object>Halo" and becomes a sibling, because both layer
            // branches choose the object's parent.
            if (anim != null)
            {
                haloObj.parent = transform;
                parent = transform;
            }
            else
            {
                haloObj.name = transform.name + "Halo";
                if (gameObject.layer == GameFlow.LEVEL_LAYER)
                {
                    haloObj.parent = transform.parent;
                    parent = transform.parent;
                }
                else
                {
                    haloObj.parent = transform.parent;
                    parent = transform.parent;
                }
            }
            
            ObjectAnimatorScale animator = haloObj.gameObject.AddComponent<ObjectAnimatorScale>();
            animator.animationDelta = 10;
            animator.animationRatio = 0.035f;
            animator.scaleAxis1 = SceneAxis.X;
            animator.scaleAxis2 = SceneAxis.Y;

            // The first placement uses the object found by the name "MainCamera"; later updates
            // use the InputManager's camera.
            updateHalo(GameObject.Find("MainCamera").transform);
            awaked = true;
        }

        public void setHaloMaterial(Transform haloMaterial)
        {
            haloObj.GetComponent<MeshRenderer>().material = haloMaterial.GetComponent<MeshRenderer>().sharedMaterial;
        }

        public void Start()
        {
            if (!awaked)
                Awake();
        }

        void Update()
        {
            InputManager inputManager = GameManager.getGameManager().getInputManager();
            // While the camera is busy the halo is re-placed every frame, and setting
            // updateHaloCount to 2 keeps it updating for two more frames after the camera stops.
            if (inputManager.isMainCameraBusy())
            {
                updateHaloCount = 2;
                updateHalo(inputManager.getMainCamera().transform);
            }
            else if (updateHaloCount > 0)
            {
                updateHaloCount--;
                updateHalo(inputManager.getMainCamera().transform);
            }
        }

        public void ForceUpdate(GameObject camera)
        {
            if (!awaked)
                Awake();

            updateHalo(camera.transform);
        }

        void updateHalo(Transform mainCamera)
        {
            if (haloObj == null)
                return;

            if (gameObject.layer == GameFlow.TOOLBAR_LAYER || gameObject.layer == GameFlow.TOOLBAR2_LAYER)
            {
                Vector3 newPos = new Vector3(transform.position.x, transform.position.y - 1, transform.position.z);
                haloObj.position = newPos;
                return;
            }
            else if (gameObject.layer == GameFlow.LEVEL_LAYER && inLevel)
            {
                Vector3 newPos = new Vector3(transform.position.x, -1.85f, transform.position.z);
                haloObj.position = newPos;
                return;
            }
            
            // Elsewhere the halo is pushed away from the camera along the camera-to-object line;
            // e.g. with the object at (0,0,0) and the camera at (0,0,-10), vec is (0,0,1) and the
            // halo sits at (0,0,scaleY), just behind the object and turned toward the camera.
            Vector3 objPos = transform.position;
            Vector3 camPos = mainCamera.transform.position;
            Vector3 vec = objPos - camPos;
            vec.Normalize();
            Vector3 result = objPos + vec * (isObject ? 0.7f : scaleY);

            // The halo is detached while its world pose is set and then reattached; assigning
            // Transform.parent keeps the world position and rotation computed here.
            if (parent != null)
            {
                haloObj.parent = null;
            }

            haloObj.position = result;
            haloObj.transform.LookAt(mainCamera);

            if (parent != null)
            {
                haloObj.parent = parent;
            }
        }

        public void hide()
        {
            if (!awaked)
                Awake();
                
            haloObj.GetComponent<MeshRenderer>().enabled = false;
            haloObj.gameObject.SetActive(false);
        }

        public void show()
        {
            if (!awaked)
                Awake();
            haloObj.GetComponent<MeshRenderer>().enabled = true;
            haloObj.gameObject.SetActive(true);
        }

        public void setLayer(int layer)
        {
            if (haloObj != null)
                haloObj.gameObject.layer = layer;
        }

        /// <summary>
        /// From now on updateHalo uses a fixed 0.7 offset instead of scaleY.
        /// </summary>
        public void setIsObject()
        {
            isObject = true;
        }

        public Transform getHaloObj()
        {
            return haloObj;
        }
    }
}
