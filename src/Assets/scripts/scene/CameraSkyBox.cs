/*
 * Gives the sky camera a random starting orientation and a slow random spin, and picks the skybox
 * material from the current pack id.
 */
using UnityEngine;
using model;

namespace scene
{
    public class CameraSkyBox : MonoBehaviour
    {
        private float dx;
        private float dy;
        private float dz;

        void Start()
        {
            // Rotation per frame in degrees on each axis, each within ±0.1; it is applied every
            // Update, so the spin speed follows the frame rate.
            dx = Random.Range(-0.1F, 0.1F);
            dy = Random.Range(-0.1F, 0.1F);
            dz = Random.Range(-0.1F, 0.1F);

            float x = Random.Range(0F, 360F);
            float y = Random.Range(0F, 360F);
            float z = Random.Range(0F, 360F);
            this.transform.localRotation = Quaternion.Euler(x, y, z);

            int packagePosition = GameFlow.packId;

            Material mat = null;
            if (packagePosition == 1)
            {
                mat = Resources.Load("Skyboxes/GreenWP/DSGWP") as Material;
            }
            else if (packagePosition == 2)
            {
                mat = Resources.Load("Skyboxes/RedWP/DSRWP") as Material;
            }
            else if (packagePosition == 3)
            {
                mat = Resources.Load("Skyboxes/BlueWP/DSBWP") as Material;
            }
            else if (packagePosition == 4)
            {
                mat = Resources.Load("Skyboxes/Green/DSG") as Material;
            }
            else if (packagePosition == 5)
            {
                mat = Resources.Load("Skyboxes/Blue/DSB") as Material;
            }
            else
            {
                // Any pack id not matched above, such as 0 or 6, uses this red skybox.
                mat = Resources.Load("Skyboxes/Red/DSR") as Material;
            }
            RenderSettings.skybox = mat;
        }

        void Update()
        {
            transform.Rotate(dx, dy, dz);
        }
    }

}
