using System.Collections.Generic;
using UnityEngine;
using model;

namespace scene
{
	/// <summary>
	/// The label of a level tip: it is shown by the level event of its source object and, while shown, points at the tip's objects (or button) with hands or arrows.
	/// </summary>
	public class LevelObjectNewLabel : ObjectNewLabel
	{
		private EPointerType pointerType;
		private ELevelTipType tipType;
		private Level level;
		private List<LevelObject> levelObjects = new List<LevelObject>();
		private List<Transform> pointers = new List<Transform>();

		public void setPointerType(EPointerType pointerType)
		{
			this.pointerType = pointerType;
		}

		public void setTipType(ELevelTipType tipType)
		{
			this.tipType = tipType;
		}

		/// <summary>
		/// Wraps the inherited startEvent with the source object, so this label is shown by that
		/// object's level event.
		/// </summary>
		public void setLevelEvent(LevelObject source)
		{
			setGameEvent(new LevelEvent(startEvent, source));
		}

		public void addLevelObject(LevelObject levelObject)
		{
			levelObjects.Add(levelObject);
		}

		public void setLevel(Level level)
		{
			this.level = level;
		}

		public void setMove(bool move)
		{
			ObjectAnimatorMove animator = GetComponent<ObjectAnimatorMove>();
			if (animator != null)
			{
				animator.enabled = move;
			}
		}

		/// <summary>
		/// Pointers are built at most once per enable. With no level nothing is built, and existing
		/// pointers block a second set until Disabled clears them.
		/// </summary>
		public override void wasEnabled()
		{
			if (level == null || pointers.Count > 0)
			{
				return;
			}
			foreach (LevelObject levelObject in levelObjects)
			{
				Transform pointer = SceneUtils.addNewHandArrow(level, levelObject, pointerType, EDirection.UNDEFINED, EDirection.UNDEFINED, 1.0f, tipType);
				if (pointer != null)
				{
					pointers.Add(pointer);
				}
				// Only LEVEL_OBJECT tips point at every object. Any other tip type stops after the
				// first object, whether or not a pointer was made for it.
				if (tipType != ELevelTipType.LEVEL_OBJECT)
				{
					break;
				}
			}
		}

		public override void Disabled()
		{
			// Pointers already destroyed compare equal to null and are skipped.
			foreach (Transform pointer in pointers)
			{
				if (pointer != null)
				{
					Destroy(pointer.gameObject);
				}
			}
			pointers.Clear();
		}
	}
}
