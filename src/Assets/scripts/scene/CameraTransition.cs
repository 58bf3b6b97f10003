/*
 * Base for scripted camera moves. On Start it records the starting pose, lets the subclass set up,
 * and posts a started event. Each FixedUpdate advances a step counter by animationDelta toward
 * ±MAX_STEP and asks the subclass to place the camera until that bound is passed. It then snaps to
 * endPosition and endRotation and posts an ended event. busy reports whether the move is still
 * running.
 */
using UnityEngine;
using model;

namespace scene
{
    public abstract class CameraTransition : MonoBehaviour
    {
        public string cameraName;

        protected static readonly float MAX_STEP = 1000;
        public Vector3 endPosition = default(Vector3);
        public Vector3 endRotation = default(Vector3);
        protected int animationStep = 0;
        public int animationDelta;
        protected Vector3 startPosition;
        protected Vector3 startRotation;
        protected Vector3 currentPosition = default(Vector3);
        protected Vector3 currentRotation = default(Vector3);
        protected bool inTransition = false;

        private void Awake()
        {
            // Only objects whose name ends in Camera keep this enabled; while disabled, it gets no
            // Start or FixedUpdate calls.
            if (!this.gameObject.name.EndsWith("Camera"))
            {
                this.enabled = false;
            }
        }

        public void Start()
        {
            this.inTransition = true;
            // The starting pose is stored before StartAnimation so that subclasses can read it.
            this.startPosition = transform.position;
            this.startRotation = transform.localEulerAngles;
            this.StartAnimation();

            EventsManager.addEvent(new SceneEvent(EEventType.CAMERA_TRASITION_STARTED, gameObject.gameObject));
        }

        void Update()
        {
        }


        void FixedUpdate()
        {
            if (!this.inTransition)
            {
                return;
            }
            // Counts up for a positive delta and down for a negative one; a delta of 0 keeps the
            // move running.
            animationStep += animationDelta;

            if (animationDelta > 0)
            {
                if (animationStep > MAX_STEP)
                {
                    this.inTransition = false;
                }
            }
            else
            {
                if (animationStep < -MAX_STEP)
                {
                    this.inTransition = false;
                }
            }


            // On the tick the bound is passed, the pose is snapped rather than computed, and the
            // ended event is posted once, since inTransition is now false.
            if (!this.inTransition)
            {
                //set final position
                transform.position = this.endPosition;
                transform.localEulerAngles = this.endRotation;

                EventsManager.addEvent(new SceneEvent(EEventType.CAMERA_TRASITION_ENDED, gameObject.gameObject));
            }
            else
            {
                this.UpdateAnimation();
            }
        }

        protected abstract void StartAnimation();

        protected abstract void UpdateAnimation();

        void OnDestroy()
        {
        }

        public bool busy()
        {
            return this.inTransition;
        }
    }
}
