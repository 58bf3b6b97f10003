/*
 * Shows frames per second: it counts frames and, whenever the wall-clock second changes, writes
 * the count to the TextMesh, then restarts the count; it survives scene loads.
 */
using System;
using UnityEngine;

namespace scene
{
	public class LabelInfo : MonoBehaviour
	{
		private int frameCount = 0;
        private long ticksInSeconds = 0;

		// Use this for initialization
		void Start ()
		{
			DontDestroyOnLoad(gameObject);
		}
		
		void Update()
		{
			
			frameCount++;
			long ticks = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
            if (ticksInSeconds != ticks) {
                ticksInSeconds = ticks;
				GetComponent<TextMesh>().text = "" + frameCount + " fps";
				frameCount = 0;
			}
		}
	}
}
