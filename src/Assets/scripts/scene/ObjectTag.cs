using UnityEngine;

namespace scene
{
    /// <summary>
    /// This class is used to identify objects by a tag, useful to recover that objects when is needed by that tag
    /// </summary>
    public class ObjectTag : MonoBehaviour
    {
        /// <summary>
        /// This field hides Component.tag, so a reference typed as Component reads the Unity tag
        /// instead.
        /// </summary>
        public string tag;
    }
}
