using UnityEngine;
using model;

namespace scene
{
	/// <summary>
	/// Base of the object animators: every fixed step adds animationDelta to animationStep (twice as much in fast mode when variableSpeed)
	/// and lets the subclass update the transform. A period is MAX_STEP steps; the step is folded back by MAX_STEP once the subclass has seen it reach MAX_STEP.
	/// </summary>
	public abstract class ObjectAnimator : MonoBehaviour
	{
		public static readonly float MAX_STEP = 1000;

		public int animationStep = 0;
		public int animationDelta;
		public float animationRatio;
		public bool variableSpeed;

		protected Vector3 startPosition;
		protected Vector3 currentPosition;
		protected Vector3 startScale;
		protected Vector3 currentScale;
		protected Quaternion startRotation;
		protected Quaternion currentRotation;

		private bool started;
		private bool pressed;
		private float scaleRatio = GameFlow.PRESSED_SCALE_RATIO;

		/// <summary>
		/// Captures the current local pose as the rest pose that every animated frame is computed
		/// from.
		/// </summary>
		public void Start()
		{
			startPosition = transform.localPosition;
			currentPosition = startPosition;
			startScale = transform.localScale;
			currentScale = startScale;
			startRotation = transform.localRotation;
			currentRotation = startRotation;

			started = true;
		}

		/// <summary>
		/// The add comes before UpdateAnimation and the fold after it. With delta 30 the subclass
		/// sees 990, 1020, then 50. The fold runs once per step, so it keeps one period only while
		/// the added amount stays below MAX_STEP.
		/// </summary>
		private void FixedUpdate()
		{
			animationStep += variableSpeed && GameFlow.fast ? animationDelta * 2 : animationDelta;

			UpdateAnimation();

			if (animationStep >= MAX_STEP)
			{
				animationStep -= (int)MAX_STEP;
			}
			else if (animationStep <= -MAX_STEP)
			{
				animationStep += (int)MAX_STEP;
			}
		}

		protected abstract void UpdateAnimation();

		/// <summary>
		/// Copies the subclass settings to an animator of the same type; the cast fails for any
		/// other type.
		/// </summary>
		protected abstract void copyToAux(ObjectAnimator newObjectAnimator);

		public bool isPressed()
		{
			return pressed;
		}

		public float getScaleRatio()
		{
			return scaleRatio;
		}

		public void setPressed(bool pressed, float scaleRatio)
		{
			this.pressed = pressed;
			this.scaleRatio = scaleRatio;
		}

		/// <summary>
		/// With start, the current transform becomes the new rest pose, so restore the pose first
		/// if the old one should be kept.
		/// </summary>
		public void ResetAnimation(bool start)
		{
			animationStep = 0;

			if (start)
			{
				Start();
			}
		}

		/// <summary>
		/// Before Start the rest fields are zero, and restoring them then would zero the scale.
		/// </summary>
		public void Finish()
		{
			if (!started)
			{
				return;
			}

			transform.localPosition = startPosition;
			transform.localScale = startScale;
			transform.localRotation = startRotation;
		}
	}
}
