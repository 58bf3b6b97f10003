/*
 * Shows a particle effect and hides it again after a set number of physics steps. StartEffect(int)
 * turns on this object, its first child and that child's particle emission, and FixedUpdate counts
 * down and deactivates the object at zero.
 */
using UnityEngine;
using model;
using Random = UnityEngine.Random;

namespace scene
{
	public class EffectController : MonoBehaviour
	{
		private int framesToEnd;

		public EffectController()
		{
		}

		public void Awake()
		{
		}
		
		public void Start()
		{
		}

		public void FixedUpdate()
		{
			if (framesToEnd > 0)
			{
				framesToEnd--;
				if (framesToEnd == 0)
				{
					EndEffect();
				}
			}
		}

		/// <summary>
		/// A count of zero or less leaves the effect on, since FixedUpdate only counts down
		/// positive values.
		/// </summary>
		public void StartEffect(int framesToEnd)
		{
			this.framesToEnd = framesToEnd;
			StartEffect();
		}
		
		private void StartEffect()
		{		
			gameObject.SetActive(true);					
			this.transform.GetChild(0).gameObject.SetActive(true);
			ParticleSystem particles = this.transform.GetChild(0).GetComponent<ParticleSystem>();
			ParticleSystem.EmissionModule emission = particles.emission;
			emission.enabled = true;
		}
		
		private void EndEffect()
		{
			gameObject.SetActive(false);
		}
	}
}
