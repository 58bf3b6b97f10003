/*
 * Reports device memory and screen size from Unity, with memory rounded up to a fixed ladder of
 * sizes.
 */
using UnityEngine;

namespace scene
{
    public class DeviceInfo
    {
        public DeviceInfo()
        {
        }

        /// <summary>
        /// Rounds SystemInfo.systemMemorySize up to the next step of 64, 128, 256, 384, 512, 768,
        /// 1024, 1536 or 2048, and reports anything larger as 4096. Examples: 1000 gives 1024, and
        /// 2049 and 6000 both give 4096.
        /// </summary>
        public static int getDeviceMemory()
        {
            int deviceMemory = UnityEngine.SystemInfo.systemMemorySize;
            if (deviceMemory <= 64)
            {
                return 64;
            }
            else if (deviceMemory <= 128)
            {
                return 128;
            }
            else if (deviceMemory <= 256)
            {
                return 256;
            }
            else if (deviceMemory <= 384)
            {
                return 384;
            }
            else if (deviceMemory <= 512)
            {
                return 512;
            }
            else if (deviceMemory <= 768)
            {
                return 768;
            }
            else if (deviceMemory <= 1024)
            {
                return 1024;
            }
            else if (deviceMemory <= 1536)
            {
                return 1536;
            }
            else if (deviceMemory <= 2048)
            {
                return 2048;
            }
            else
            {
                return 4096;
            }
        }

        /// <summary>
        /// Current Screen size in pixels, read on each call.
        /// </summary>
        public static int getScreenWidth()
        {
            return Screen.width;
        }

        public static int getScreenHeight()
        {
            return Screen.height;
        }
    }
}
