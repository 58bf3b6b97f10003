using UnityEngine;

namespace scene
{
    /// <summary>
    /// Base class for objects that are blocking while they are enable, they can start disabled and been enable by some event.
    /// </summary>
    public abstract class ObjectBlocking : MonoBehaviour
    {
        /// <summary>
        /// The event that will enable the block object.
        /// </summary>
        public model.EEventType startEvent;

        /// <summary>
        /// If the object is blocking, i.e., if the players can not go over
        /// </summary>
        public bool blocking = false;

        protected bool enable = false;

        protected model.GameEvent gameEvent;

        bool started = false;

        bool pauseLevel;

        /// <summary>
        /// Update the data of the scenario component
        /// </summary>
        public abstract void UpdateData();

        /// <summary>
        /// Do an action when the object is disabled.
        /// </summary>
        public abstract void Disabled();

        /// <summary>
        /// Call UpdateData(), if the block object is enable by startEvent he will be enable here.
        /// </summary>
        public void Start()
        {  
            // Start can be called early by other code as well as by Unity, so this guard makes the
            // setup run only once.
            if (started)
                return;

            // This local shadows the field. Objects with no event, or with the scene-load event,
            // start enabled. All others stay disabled until their event fires.
            bool enable = startEvent == model.EEventType.NONE || startEvent == model.EEventType.SCENE_LOAD;

            // Only objects driven by a real event are tagged as listeners. MANUAL and NONE objects
            // keep their tag.
            if(startEvent!=model.EEventType.NONE && startEvent!=model.EEventType.MANUAL)
                gameObject.tag = "EventListener";

            // A GameEvent given through setGameEvent before Start is kept and not replaced.
            if (gameEvent == null)
                gameEvent = new model.GameEvent(startEvent);

            UpdateData();
            // The field starts false, so an object that starts disabled counts as unchanged here
            // and never toggles the level pause at startup.
            setEnabled(enable);

            started = true;
        }

        public void resetAnimation(bool enable)
        {
            if (gameObject.GetComponent<ObjectAnimatorScale>() != null)
            {
                gameObject.GetComponent<ObjectAnimatorScale>().enabled = enable;
            }
        }
        
        /// <summary>
        /// This method is called when the block object state changes.
        /// If the state is disabled, his renderer will be disabled and his collider too, if is a combination of those is enable to these object too.
        /// </summary>
        /// <param name="enable">If the block object is enable or not</param>
        public void setEnabled(bool enable)
        {
            // This must be read before the field is overwritten, because only a real state change
            // may pause or resume the level.
            bool changed = this.enable != enable;

            this.enable = enable;

            setEnabled(transform, enable);

            // The game manager's blocked flag follows every call, even when the state did not
            // change.
            if (blocking && GameManager.getGameManager() != null)
                GameManager.getGameManager().setBlocked(enable);

            // With pauseLevel set, showing the object pauses a started level and hiding it resumes
            // play.
            if (changed && pauseLevel && GameFlow.level != null && GameFlow.level.hasStarted())
            {
                if (GameFlow.level.isPaused())
                {
                    if (!enable)
                        PerformAction.performAction(GameAction.LEVEL_PLAY_NORMAL_OR_FAST,0);
                }
                else
                {
                    if (enable)
                        PerformAction.performAction(GameAction.APP_PAUSE, 0);
                }
            }

            // These hooks run on every call, including repeated calls with the same state.
            if (enable)
                wasEnabled();
            else
                wasDisabled();
        }

        /// <summary>
        /// Enable or Disable the block object from the transform param
        /// </summary>
        /// <param name="gameObject">The transform of the block object</param>
        /// <param name="enable">The state to do</param>
        private void setEnabled(Transform gameObject, bool enable)
        {
            // Renderer and collider are switched on this node and, recursively, on every
            // descendant.
            if (gameObject.GetComponent<Renderer>() != null)
            {
                gameObject.GetComponent<Renderer>().enabled = enable;
            }

            if (gameObject.GetComponent<Collider>() != null)
            {
                gameObject.GetComponent<Collider>().enabled = enable;
            }

            //is made too for the object children's
            for (int i = 0; i < gameObject.childCount; i++)
            {
                setEnabled(gameObject.GetChild(i), enable);
            }
        }
        
        public virtual void wasEnabled()
        {
        }

        /// <summary>
        /// Overrides that skip base never reach Disabled().
        /// </summary>
        public virtual void wasDisabled()
        {
            Disabled();
        }

        public virtual bool equalsEvent(model.GameEvent gameEvent)
        {
            // gameEvent must be set, by Start or setGameEvent, before this is called.
            return this.gameEvent.equals(gameEvent);
        }

        public void setGameEvent(model.GameEvent gameEvent)
        {
            this.gameEvent = gameEvent;
        }

        public bool isEnable()
        {
            return enable;
        }

        public void setPauseLevel(bool pauseLevel)
        {
            this.pauseLevel = pauseLevel;
        }
    }
}
