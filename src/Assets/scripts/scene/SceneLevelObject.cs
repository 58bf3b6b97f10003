/*
 * Keeps a scene object in step with its model LevelObject. ObjectUpdate removes the object when
 * the model is removed, and tracks halos while the model has no level. Once the model has a level,
 * it places the object on the grid and sends each per-type state change to the SceneLevelManager.
 * Fields remember the last state seen, so each change is applied once. ObjectFixedUpdate counts
 * down the activation animations that ObjectUpdate starts, and effects are found by climbing
 * parents for an Effect-tagged child.
 */
using model;
using System;
using UnityEngine;
using UnityEngine.Assertions;

namespace scene
{
	public class SceneLevelObject : SceneObject
	{
		private LevelObject levelObject;

		private bool selected;

		/// <summary>
		/// Last energy seen on a ball or energy block. It stays 0 until the first positive value,
		/// so the first block update refreshes without playing the block effect.
		/// </summary>
		private int objEnergy;

		private bool removerEnabled;

		private bool invisible;

		private EDirection lastDirection = EDirection.UNDEFINED;

		/// <summary>
		/// World position of the object's holder, rebuilt from the model's grid coordinates on
		/// every update.
		/// </summary>
		private Vector3 position = new Vector3 ();

		/// <summary>
		/// Stays UNDEFINED until the first update, so the first arrow direction is recorded without
		/// a refresh or an effect.
		/// </summary>
		private EDirection arrowActiveDirection = EDirection.UNDEFINED;

		private bool wasActivated;

		/// <summary>
		/// Fixed-update steps left in the current activation animation. A value of 0 means idle,
		/// and only then can a new animation start.
		/// </summary>
		private int framesAnimated;

		/// <summary>
		/// Set to -1 until the spot's first state is recorded, then holds 0 or 1.
		/// </summary>
		private int active = -1;

		private SceneLevelManager slm;

		public override void ObjectStart ()
		{
			// ObjectUpdate moves the parent or grandparent, not this transform, so the start
			// position is taken from the holder when there is one.
			if (transform.parent != null) {
				position = transform.parent.position;
			} else {
				position = transform.position;
			}
		}

		public override void ObjectUpdate ()
		{
			if (levelObject == null) {
				return;
			}
			if (levelObject.isRemoved ()) {
				if (levelObject.getType () == ELevelObjectType.BALL) {
					// For a ball, the grandparent's child at index 3 is destroyed if present, and
					// sibling transforms named with Star lose their tag.
					int childCount = transform.parent.parent.childCount;
					if (childCount > 3) {
						DestroyObject (transform.parent.parent.GetChild (3).gameObject);
					}
					childCount = transform.parent.childCount;
					for (int i = 0; i < childCount; i++) {
						Transform t = transform.parent.GetChild (i);
						if (t.name.Contains ("Star")) {
							t.tag = "Untagged";
						}
					}
				}

				// These types and any pickable release their Effect child from the hierarchy and
				// turn it on at this object's position, so it outlives the holder destroyed below.
				// A refill starts its search from itself rather than from its parent.
				if (levelObject.getType () == ELevelObjectType.BALL || levelObject.getType () == ELevelObjectType.ENEMY
				    || levelObject.getType () == ELevelObjectType.MOVABLE_BLOCK
				    || levelObject.getType () == ELevelObjectType.BLOCK || levelObject.getType () == ELevelObjectType.BLOCK_ENERGY
				    || levelObject.getType () == ELevelObjectType.BOMB || levelObject.getType () == ELevelObjectType.DOOR
				    || levelObject.getType () == ELevelObjectType.REFILL || levelObject.isPickable ()) {

					bool pickable = levelObject.isPickable ();
					if (levelObject.getType () == ELevelObjectType.REFILL) {
						updateEffect (true, true, pickable, gameObject.transform);
					} else {
						updateEffect (true, true, pickable);
					}
				}

				// A pickable floats away with a self-destroying move animation, while anything
				// else has its holder destroyed at once. Clearing levelObject makes every later
				// update return early.
				if (levelObject.isPickable ()) {
					addMoveOnce (this.gameObject, false);
				} else {
					DestroyObject (gameObject.transform.parent.gameObject);
				}
				levelObject = null;
				return;
			}
			Level level = levelObject.getLevel ();
			// With no level, the object is a toolbar or inventory item. Only the selection change
			// is handled: the halo component at the selected index or the available index is
			// shown, and all other halos are hidden.
			if (level == null) {
				if (selected != levelObject.isSelected ()) {
					if (action == GameAction.TOOLBAR_ITEM || action == GameAction.INVENTORY_ITEM) {
						ObjectHalo[] ohs = transform.GetComponents<ObjectHalo> ();
						for (int i = 0; i < ohs.Length; i++) {
							ObjectHalo oh = ohs [i];
							if (levelObject.isSelected () && i == Colors.SELECTED_HALO_INDEX) {
								oh.show ();
							} else if (!levelObject.isSelected () && i == Colors.AVAILABLE_HALO_INDEX) {
								oh.show ();
							} else {
								oh.hide ();
							}
						}
					}
					selected = levelObject.isSelected ();
				}
				return;
			}

			// An ObjectBox wrapper on a toolbar layer passes its model to its first child. It
			// moves that child up to its own parent and then deactivates and detaches itself, so
			// the child carries on with the updates.
			if (gameObject.layer == GameFlow.TOOLBAR_LAYER || gameObject.layer == GameFlow.TOOLBAR2_LAYER) {
				if (gameObject.name.Contains ("ObjectBox")) {
					ObjectHalo[] ohs = transform.GetComponents<ObjectHalo> ();
					for (int i = 0; i < ohs.Length; i++) {
						ObjectHalo oh = ohs [i];
						if (i == Colors.AVAILABLE_HALO_INDEX) {
							oh.show ();
						} else {
							oh.hide ();
						}
					}
					Transform child = transform.GetChild (0);
					child.GetComponent<SceneLevelObject> ().setLevelObject (levelObject);
					child.parent = transform.parent;
					transform.parent = null;
					gameObject.SetActive (false);
					gameObject.transform.DetachChildren ();
					child.localPosition = Vector3.zero;
					levelObject = null;
					return;
				}
			}

			float rowCellSize = level.getLevelSizes ().getCellSize ();

			// Grid to world. With 5 columns and cell size 1, newX0 = -2.5 + 0.5 = -2, so model x 2
			// gives newX = 0, the centre column. Rows count downwards, so y is subtracted.
			float newX0 = -level.getCols () / 2f + 0.5f;
			float newY0 = level.getRows () / 2f - 0.5f;
			float newX = newX0 + levelObject.getX () / rowCellSize;
			float newY = newY0 - levelObject.getY () / rowCellSize;

			position.x = newX * GameFlow.LEVEL_CELL_SIZE;
			position.z = newY * GameFlow.LEVEL_CELL_SIZE;
			// The topmost holder is moved, which matches the choice made in ObjectStart.
			Transform parent = this.transform.parent.transform;
			Transform ancestor = parent.parent;
			if (ancestor != null) {
				ancestor.position = position;
			} else {
				parent.position = position;
			}

			// First update after the object was placed from the toolbar. It switches to the level
			// layer and scale, then lets the manager compute the final position, scale and whether
			// the object keeps rotating.
			if (gameObject.layer == GameFlow.TOOLBAR_LAYER || gameObject.layer == GameFlow.TOOLBAR2_LAYER) {
				gameObject.layer = GameFlow.LEVEL_LAYER;

				transform.localScale = GameFlow.LEVEL_SCALE;
				SceneUtils.setLayer (transform.parent.gameObject, GameFlow.LEVEL_LAYER);
				if (levelObject.getType () == ELevelObjectType.REFILL) {
					for (int i = 0; i < gameObject.transform.childCount; i++) {
						Transform child = transform.GetChild (i);
						if ("ToHide".Equals (child.name)) {
							child.gameObject.SetActive (false);
							child.parent = null;
							// Unparenting shifts the later children down by one, so the index
							// steps back to avoid skipping one.
							i--;
						} else if ("RefillEffect(Clone)".Equals (child.name)) {
							child.gameObject.SetActive (true);
						}
					}
				} else if (levelObject.getType () != ELevelObjectType.ARROW) {
					for (int i = 0; i < gameObject.transform.childCount; i++) {
						transform.GetChild (i).localScale = GameFlow.LEVEL_SCALE;
					}
				}
				action = GameAction.NONE;
				selected = false;

				SceneLevelManager manager = getSLM ();
				Vector3 scale = new Vector3 (1f, 1f, 1f);
				// y is set before the call because the manager takes position and scale by
				// reference and may change both.
				position.y = -0.3f;
				bool rotates = manager.computePositionScaleAndRotation (levelObject, ref position, ref scale);

				transform.parent.position = position;
				gameObject.transform.localScale = scale;
				if (gameObject.GetComponent<ObjectAnimatorRotate> () != null) {
					gameObject.GetComponent<ObjectAnimatorRotate> ().enabled = rotates;
				}
				if (!rotates) {
					gameObject.transform.rotation = Quaternion.identity;
				}
				manager.updateNewObjectInSpot (transform, levelObject);
			}

			// The activation flag is consumed here, so each activation can start at most one
			// animation.
			wasActivated = false;
			if (levelObject.isActivated ()) {
				wasActivated = true;
				levelObject.setActivated (false);
			}
			if (levelObject.getType () == ELevelObjectType.ARROW) {
				LevelObjectArrow arrow = (LevelObjectArrow)levelObject;
				EDirection dir = arrow.getNextDirection ();
				if (arrowActiveDirection != dir) {
					SceneLevelManager slm = getSLM ();
					if (slm != null && arrowActiveDirection != EDirection.UNDEFINED) {
						slm.refreshArrow (this.gameObject, arrow, false);
						// An arrow animation starts only when none is running. Fast mode halves
						// its length, 31 steps instead of 62.
						if (wasActivated && framesAnimated == 0) {
							framesAnimated = GameFlow.fast ? 31 : 62;
							updateEffect (true, false, false);
						}
					}
					arrowActiveDirection = dir;
				}
			} else if (levelObject.getType () == ELevelObjectType.BALL) {
				LevelObjectBall ball = (LevelObjectBall)levelObject;
				int energy = ball.getEnergy ();
				// Only a positive energy that differs from the last one triggers a refresh. A drop
				// to 0 leaves objEnergy unchanged.
				if (objEnergy != energy && energy > 0) {
					SceneLevelManager slm = getSLM ();
					if (slm != null) {
						slm.refreshBall (this.transform.parent.gameObject, ball);
					}
					objEnergy = energy;
				}
				if (ball.getDirectionInverted ()) {
					// The inversion is a one-shot flag: it is cleared before the manager redraws
					// the ball.
					ball.setDirectionInverted (false);
					SceneLevelManager slm = getSLM ();
					if (slm != null) {
						slm.refreshBallDirInverted (this.transform.parent.gameObject, ball);
					}
				}

			} else if (levelObject.getType () == ELevelObjectType.REMOVER) {
				LevelObjectRemover remover = (LevelObjectRemover)levelObject;
				if (removerEnabled != remover.isEnabled ()) {
					SceneLevelManager slm = getSLM ();
					if (slm != null) {
						slm.refreshRemover (this.gameObject, remover);
					}
					this.removerEnabled = remover.isEnabled ();
				}
			} else if (levelObject.getType () == ELevelObjectType.SWITCH) {
				if (wasActivated && framesAnimated == 0) {
					framesAnimated = GameFlow.fast ? 20 : 40;
					updateEffect (true, false, false);
				}
			} else if (levelObject.getType () == ELevelObjectType.SPOT_BOMB) {
				if (wasActivated && framesAnimated == 0) {
					framesAnimated = 160;
				}
			} else if (levelObject.getType () == ELevelObjectType.BOMB) {
				LevelObjectBomb bomb = (LevelObjectBomb)levelObject;
				int lifeCycles = bomb.getMaxLifeCycles ();
				int lifeCyclesLeft = bomb.getLifeCycles ();
				// Above 60% of life left, the bomb is always drawn. At ratio 0.3, sin(0.5·π/2) ≈
				// 0.707, so r = 707 and 707 % 100 = 7 < 50, and the bomb is drawn. As cycles run
				// out, the on/off pattern keeps changing.
				if (lifeCycles > 0 && lifeCyclesLeft > 0) {
					float ratio = (float)lifeCyclesLeft / (float)lifeCycles;
					bool renderer = true;
					if (ratio < 0.6f) {
						float frequency = Mathf.Sin (ratio / 0.6f * Mathf.PI / 2);
						int r = (int)(frequency * 1000);
						renderer = (r % 100 < 50);
					}
					GetComponent<MeshRenderer> ().enabled = renderer;
				}
			} else if (levelObject.getType () == ELevelObjectType.BLOCK_ENERGY) {
				LevelObjectBlockEnergy blockEnergy = (LevelObjectBlockEnergy)levelObject;
				int energy = blockEnergy.getEnergy ();
				if (objEnergy != energy && energy > 0) {
					SceneLevelManager slm = getSLM ();
					if (slm != null) {
						slm.updateBlockEnergy (this.transform, blockEnergy);
					}
					// The effect plays only on a real change, not on the first energy recorded.
					if (objEnergy > 0) {
						updateEffect (transform, "BlockEnergyEffect", true, energy <= 1);
					}
					objEnergy = energy;
				}
			} else if (levelObject.getType () == ELevelObjectType.SPOT) {
				int act = levelObject.isActive () ? 1 : 0;
				// The first update only records the spot's state. Each later change activates the
				// spot and plays its effect, released from the hierarchy.
				if (active == -1) {
					active = act;
				} else if (active != act) {
					SceneLevelManager slm = getSLM ();
					if (slm != null) {
						slm.activateSpot (this.transform, (LevelObjectSpot)levelObject);
						updateEffect (transform, "SpotEnabledEffect", true, true);
					}
					active = act;
				}
			}

			// While the model's invisible count is positive, the whole root sits on the hidden
			// layer. When the count drops back to 0, the root returns to the level layer and a
			// sound plays.
			if (!invisible && levelObject.getInvisibleCount () > 0) {
				invisible = true;
				SceneUtils.setLayer (transform.root.gameObject, GameFlow.HIDDEN_LAYER);
			} else if (invisible && levelObject.getInvisibleCount () == 0) {
				invisible = false;
				SceneUtils.setLayer (transform.root.gameObject, GameFlow.LEVEL_LAYER);
				GameManager.getGameManager ().PlaySound (GameSound.LEVEL_BOMB_APEAR);
			}
		}


		/// <summary>
		/// Looks among t's children for an Effect-tagged child with the given name, climbing to
		/// each parent until it finds one or passes the root. The child is always deactivated
		/// first, so an effect that is already active is switched off and on again.
		/// </summary>
		private void updateEffect (Transform t, string name, bool active, bool unsetParent)
		{
			if (t == null) {
				return;
			}
			int count = t.childCount;
			for (int i = 0; i < count; i++) {
				Transform child = t.GetChild (i);
				if ("Effect".Equals (child.tag) && name.Equals (child.name)) {
					if (unsetParent) {
						child.parent = null;
						child.position = this.gameObject.transform.position;
					}
					child.gameObject.SetActive (false);
					if (active) {
						child.gameObject.SetActive (active);
					}
					return;
				}
			}
			updateEffect (t.parent, name, active, unsetParent);
		}


		private void updateEffect (bool active, bool unsetParent, bool moveOnce)
		{
			updateEffect (active, unsetParent, moveOnce, gameObject.transform.parent);
		}

		/// <summary>
		/// Same parent-climbing search, but it takes the first Effect-tagged child of any name.
		/// With moveOnce, that child also gets the fast self-destroying move.
		/// </summary>
		private void updateEffect (bool active, bool unsetParent, bool moveOnce, Transform t)
		{
			if (t == null) {
				return;
			}
			int count = t.childCount;
			for (int i = 0; i < count; i++) {
				Transform child = t.GetChild (i);
				if ("Effect".Equals (child.tag)) {
					if (unsetParent) {
						child.parent = null;
						child.position = this.gameObject.transform.position;
					}
					child.gameObject.SetActive (active);
					if (moveOnce) {
						addMoveOnce (child.gameObject, true);
					}
					return;
				}
			}
			updateEffect (active, unsetParent, moveOnce, t.parent);
		}

		private SceneLevelManager getSLM ()
		{
			if (slm == null) {
				slm = GameObject.Find ("MainObject").GetComponent<SceneLevelManager> ();
			}
			return slm;
		}

		public override void ObjectFixedUpdate ()
		{
			// Removers are skipped, and so are objects whose model was removed.
			if (levelObject == null || levelObject.getType () == ELevelObjectType.REMOVER) {
				return;
			}
			updateAnimation ();
		}

		/// <summary>
		/// Counts down once per fixed step. The manager redraws a switch or spot bomb for every
		/// remaining count, and arrow and switch effects turn off when the count reaches 0.
		/// </summary>
		private void updateAnimation ()
		{

			if (framesAnimated == 0) {
				return;
			}

			framesAnimated--;
			if (levelObject.getType () == ELevelObjectType.ARROW) {
				if (framesAnimated == 0) {
					updateEffect (false, false, false);
				}
			} else if (levelObject.getType () == ELevelObjectType.SWITCH) {
				SceneLevelManager slm = getSLM ();
				slm.animateSwitch (this.gameObject, framesAnimated);
				if (framesAnimated == 0) {
					updateEffect (false, false, false);
				}
			} else if (levelObject.getType () == ELevelObjectType.SPOT_BOMB) {
				SceneLevelManager slm = getSLM ();
				slm.animateSpotBomb (this.gameObject, framesAnimated);
			}

		}

		public override void ObjectOnDestroy ()
		{

		}

		public void setLevelObject (LevelObject levelObject)
		{
			this.levelObject = levelObject;
		}

		public LevelObject getLevelObject ()
		{
			return this.levelObject;
		}

		private void addMoveOnce (GameObject gameObject, bool fast)
		{
			ObjectAnimatorMoveOnce am = gameObject.AddComponent<ObjectAnimatorMoveOnce> ();
			// Adds a self-destroying move along Y, with a step of 33 when fast and 20 otherwise.
			am.animationRatio = 10;
			am.animationDelta = fast ? 33 : 20;
			am.destroy = true;
			am.moveAxis = SceneAxis.Y;

			ObjectHalo oh = gameObject.GetComponent<ObjectHalo> ();
			// If a halo object exists, it gets a self-destroying scale-once animator on all three
			// axes, with delta -5 and running to the maximum step.
			if (oh != null && oh.getHaloObj () != null) {
				GameObject halo = oh.getHaloObj ().gameObject;
				ObjectAnimatorScaleOnce am2 = halo.AddComponent<ObjectAnimatorScaleOnce> ();
				am2.animationRatio = 1;
				am2.animationDelta = fast ? -5 : -5;
				am2.animationStepToEnd = (int)ObjectAnimator.MAX_STEP;
				am2.scaleAxis1 = SceneAxis.X;
				am2.scaleAxis2 = SceneAxis.Y;
				am2.scaleAxis3 = SceneAxis.Z;
				am2.destroy = true;
			}
		}

	}
}
