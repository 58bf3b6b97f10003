using UnityEngine;

namespace scene
{
	/// <summary>
	/// The ball's end effect: its children tagged "Effect" are shown for maxStep fixed steps, or until StopEffect.
	/// </summary>
	public class MainCharAnimation : MonoBehaviour
	{
		public int maxStep;

		private int step;
		private bool running;

		/// <summary>
		/// StartEffect(false) hides the effects and stops counting. StartEffect(true) restarts the
		/// count from zero, so maxStep 50 at 0.02 s per fixed step shows them for one second.
		/// </summary>
		public void StartEffect(bool show)
		{
			step = 0;
			running = show;
			showEffects(show);
		}

		public void StopEffect()
		{
			running = false;
			showEffects(false);
		}

		private void FixedUpdate()
		{
			if (!running)
			{
				return;
			}
			step++;
			if (step >= maxStep)
			{
				StopEffect();
			}
		}

		private void showEffects(bool show)
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				Transform child = transform.GetChild(i);
				// Only direct children are checked, so deeper tagged objects are not toggled.
				if ("Effect".Equals(child.tag))
				{
					child.gameObject.SetActive(show);
				}
			}
		}
	}
}
