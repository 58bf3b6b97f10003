/*
 * Keeps a sound toggle button's material, and the material of an object named after it plus
 * "Halo", in step with the sound setting, which it checks every frame.
 */
using UnityEngine;
using model;

namespace scene
{
    public class ButtonSound : MonoBehaviour
    {
        public Material soundOn;
        public Material soundOff;
        public Material haloOn;
        public Material haloOff;

        private bool isSoundOn = true;

        void Start()
        {
            updateState(Configs.isSoundOn(), false);
        }

        void Update()
        {
            updateState(Configs.isSoundOn(), true);
        }

        /// <summary>
        /// Only calls from Update store the new value, and the materials follow the stored field,
        /// so the swap appears on the first Update after a change.
        /// </summary>
        private void updateState(bool newSoundOn, bool fromUpdate)
        {
            if (isSoundOn == newSoundOn)
            {
                return;
            }

            if (fromUpdate)
            {
                isSoundOn = newSoundOn;
            }

            this.GetComponent<Renderer>().material = isSoundOn ? soundOn : soundOff;

            GameObject halo = GameObject.Find(this.transform.name + "Halo");
            if (halo != null)
            {
                halo.GetComponent<Renderer>().material = isSoundOn ? haloOn : haloOff;
            }
        }

    }
}
