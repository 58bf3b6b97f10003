/*
 * Builds the inventory screen, which has a 4×3 grid of item boxes and three equipment slots, and
 * moves items between the grid and the slots as the player clicks or drags. Awake loads the saved
 * inventory and builds the grid before the slots, because each slot holds an item by reparenting
 * the RootLevelObject node that the grid created for it. FixedUpdate runs once to signal that the
 * scene has loaded and, on first use, shows the tutorial tips and hands. The add, remove and
 * scroll methods change the list from currentInventory.getNewObjects(), where index slotId - 1
 * holds slot slotId, and keep the scene tree in step with it. They start movement animations whose
 * step counts go to GameManager, and isBusy blocks new moves while it reports busy. OnDestroy
 * saves the list.
 */
using System.Collections.Generic;

using UnityEngine;

using model;
using scene;

/**
 * Manager of level objects inventory.
 */
namespace scene
{
    /// <summary>
    /// Scene controller for the inventory screen. SceneInventoryMovableObject finds it on
    /// MainObject and calls its public add, remove and reset methods when a drag ends.
    /// </summary>
    public class SceneInventoryManager : SceneLevelObjects
    {
        /// <summary>
        /// Prefab transforms loaded in Awake. objectBox is loaded but the methods here do not
        /// instantiate it.
        /// </summary>
        public Transform objectBox, objectBoxDisabled, objectBoxSlot, objectBoxAvailable;
        private Transform question, tipAvailable, tipUnavailable;
        /// <summary>
        /// loaded makes the FixedUpdate setup run only once. used records that an item was placed
        /// while the tutorial was still pending, so OnDestroy can save that flag.
        /// </summary>
        private bool loaded = false, used = false;
        /// <summary>
        /// Holds the unlocked items and the slot list that every slot operation reads and writes.
        /// </summary>
        private Inventory currentInventory = new Inventory();
        /// <summary>
        /// The grid item chosen by a click in swapIventoryObject, with its scene object.
        /// changeSlotObject places it into a clicked slot.
        /// </summary>
        private LevelObject levelObjectSelected;
        private GameObject gameObjectSelected;

        /// <summary>
        /// Horizontal drop limit, as a ratio, used by SceneInventoryMovableObject: a drop with
        /// xRatio below 0.275 counts as a drop in the slot column.
        /// </summary>
        public static readonly float SLOT_AREA_X = 0.275f;
        /// <summary>
        /// A box or slot is briefly set to MOVING_START_SCALE (3.8 on each axis), then animated
        /// back to MOVING_END_SCALE (1.9), which gives a pop effect when an item lands.
        /// </summary>
        private static readonly Vector3 MOVING_END_SCALE = new Vector3(1.9f, 1.9f, 1.9f),
            MOVING_START_SCALE = MOVING_END_SCALE * 2f;
        /// <summary>
        /// Rows start at z = 2 and step by -2, so the three rows sit at 2, 0 and -2.
        /// </summary>
        private static readonly float ITEMS_Y = 2f, ITEMS_Y_DELTA = -2f;
        private static readonly float ACTIVE_ITEMS_X = -6f;
        /// <summary>
        /// Grid columns start at x = -2 and step by 2.5, giving x = -2, 0.5, 3 and 5.5. Slots sit
        /// further left, at ACTIVE_ITEMS_X = -6.
        /// </summary>
        private static readonly float AVAILABLE_ITEMS_X = -2f, AVAILABLE_ITEMS_X_DELTA = 2.5f;
        private static readonly float BOX_SCALE = 1.9f,
            BOX_BACK_WIDTH_RATIO = 1.2f;

        void Awake()
        {
            AdsManager.sceneAllowsBanner();

            // Loads the saved items before any box or slot is built. Slot selectability and slot
            // contents are both read from this inventory.
            Configs.loadItems(currentInventory, GameFlow.gemShop);
            // addSlot reads this list by index, and addIventoryObject indexes objs[0] to objs[2]
            // directly, so the list is sized here before those run.
            currentInventory.resizeNewObjects();

            if (Configs.getGemsWon() < 1)
            {
            }

            // These casts assume each prefab exists under Resources. A missing one makes the line
            // fail at load time.
            objectBox = (Resources.Load("Prefabs/LevelObjectBox") as GameObject).transform;
            objectBoxDisabled = (Resources.Load("Prefabs/ObjectBoxBlack") as GameObject).transform;
            objectBoxSlot = (Resources.Load("Prefabs/ObjectBoxGreen") as GameObject).transform;
            objectBoxAvailable = (Resources.Load("Prefabs/LevelObjectBoxGray") as GameObject).transform;
            question = (Resources.Load("Prefabs/Question") as GameObject).transform;
            tipAvailable = (Resources.Load("Prefabs/TipAvailable") as GameObject).transform;
            tipUnavailable = (Resources.Load("Prefabs/TipUnavailable") as GameObject).transform;

            int levelId = GameFlow.levelId,
                packId = GameFlow.packId;
            SceneObject mainObject = GameObject.Find("MainObject").GetComponent<SceneObject>();
            // Sets where MainObject leads back to: the current level if a level id is set,
            // otherwise the pack's level menu. If neither id is positive, the action is left
            // unchanged.
            if (levelId > 0)
            {
                mainObject.action = GameAction.LEVEL_LOAD;
                mainObject.refId = levelId;
            }
            else if (packId > 0)
            {
                mainObject.action = GameAction.MENU_LEVELS;
                mainObject.refId = packId;
            }

            SceneUtils.updateCoins(true, null);
            GameFlow.resetPack();

            // Active objects
            float i = AVAILABLE_ITEMS_X, j = ITEMS_Y, s = ITEMS_Y_DELTA;
            int col = 0;
            // Fills the grid column by column. col runs 0 to 3 and row 0 to 2, and they decide the
            // checkerboard shading and the animation direction. For example, the silver key is col
            // 1, row 0, at x = 0.5, z = 2.
            addItemAndBox(new LevelObjectKey(EKeyType.BRONZE), i, j + s * 0, col, 0);
            addItemAndBox(new LevelObjectShield(EEnergyType.FIRE), i, j + s * 1, col, 1);
            addItemAndBox(new LevelObjectSpotEnabler(), i, j + s * 2, col, 2); col++; i += AVAILABLE_ITEMS_X_DELTA;
            addItemAndBox(new LevelObjectKey(EKeyType.SILVER), i, j + s * 0, col, 0);
            addItemAndBox(new LevelObjectShield(EEnergyType.ICE), i, j + s * 1, col, 1);
            addItemAndBox(new LevelObjectMagnet(), i, j + s * 2, col, 2); col++; i += AVAILABLE_ITEMS_X_DELTA;
            addItemAndBox(new LevelObjectKey(EKeyType.GOLD), i, j + s * 0, col, 0);
            addItemAndBox(new LevelObjectShield(EEnergyType.LIGHTNING), i, j + s * 1, col, 1);
            addItemAndBox(new LevelObjectRoofViewer(), i, j + s * 2, col, 2); col++; i += AVAILABLE_ITEMS_X_DELTA;
            addItemAndBox(new LevelObjectShield(EEnergyType.UNDEFINED), i, j + s * 0, col, 0);
            addItemAndBox(new LevelObjectShield(EEnergyType.WATER), i, j + s * 1, col, 1);
            addItemAndBox(new LevelObjectDirectionInverter(), i, j + s * 2, col, 2);
            // Team
            addSlot(1, ACTIVE_ITEMS_X, ITEMS_Y + ITEMS_Y_DELTA * 0);
            // Slots 1 to 3 sit at x = -6 with z = 2, 0 and -2. They have to be created after the
            // grid, because addSlot looks up the RootLevelObject nodes that addItemAndBox creates.
            addSlot(2, ACTIVE_ITEMS_X, ITEMS_Y + ITEMS_Y_DELTA * 1);
            addSlot(3, ACTIVE_ITEMS_X, ITEMS_Y + ITEMS_Y_DELTA * 2);
        }

        void Start()
        {
        }

        /// <summary>
        /// Creates one tutorial tip under InfoObject. width stretches it horizontally, and the
        /// height and depth are enlarged by 1.5. Tips created with enable false stay inactive until
        /// addIventoryObject enables Tip2.
        /// </summary>
        private void addTip(string name, string keyText, bool enable, bool invertAnimation, float width)
        {
            Transform tip = SceneUtils.addTip(GameObject.Find("InfoObject").transform, keyText, ETipType.INFO);
            tip.name = name;
            tip.localScale = new Vector3(tip.localScale.x * width, tip.localScale.y * 1.5f, tip.localScale.z * 1.5f);
            ObjectAnimator animator = tip.GetComponent<ObjectAnimator>();
            // The animation delta is -5, or +5 when invertAnimation is set.
            animator.animationDelta = -5;
            if (invertAnimation)
            {
                animator.animationDelta *= -1;
            }
            ObjectBlocking blocking = tip.GetComponent<ObjectBlocking>();
            // ObjectBlocking.Start is called directly here, before its fields are changed, instead
            // of waiting for Unity to call it.
            blocking.Start();
            blocking.blocking = false;
            if (enable)
            {
                blocking.setEnabled(true);
            }
            tip.tag = "Untagged";
        }

        void FixedUpdate()
        {
            // Runs only on the first physics tick after Awake, so every box, slot and ButtonBack
            // already exists when the tutorial looks them up by name.
            if (!loaded)
            {
                GameFlow.SceneLoaded();
                loaded = true;

                // The tutorial is shown only until an item has been placed once. addIventoryObject
                // sets used, and OnDestroy saves it.
                if (!Configs.isInventoryUsed())
                {
                    // Tip
                    addTip("Tip1", "INVENTORY_TUTORIAL_1", true, false, 3f);
                    addTip("Tip2", "INVENTORY_TUTORIAL_2", false, true, 2.2f);

                    // Hand1
                    GameObject go = GameObject.Find("LevelObject" + LevelObjectsInfos.getItemId(new LevelObjectKey(EKeyType.BRONZE)));
                    Vector3 pos = go.transform.position;
                    // Places the first hand 5 units above the bronze key box and 0.1 to its left.
                    // Its animation moves it from there toward Slot(1).
                    pos += new Vector3(-0.1f, 5f, 0f);
                    Transform hand = SceneUtils.addNewHandArrow(pos, EDirection.LEFT, EDirection.DOWN, 1, EPointerType.MOVING_HAND);
                    hand.GetComponent<ObjectBlocking>().blocking = false;
                    hand.GetComponent<ObjectBlocking>().startEvent = EEventType.MANUAL;
                    hand.name = "Tip1Hand";
                    hand.localScale *= 0.5f;
                    SceneUtils.setLayer(hand.gameObject, GameFlow.TOOLBAR2_LAYER);
                    hand.gameObject.GetComponent<ObjectAnimatorMove>().enabled = false;
                    hand.gameObject.GetComponent<ObjectAnimatorScale>().enabled = false;
                    // The default move and scale animators are switched off and replaced by one
                    // that goes to endPos, which turns the hand into a drag gesture from the grid
                    // to the first slot.
                    ObjectAnimatorMoveAndScale animatorMoveAndScale = hand.gameObject.AddComponent<ObjectAnimatorMoveAndScale>();
                    animatorMoveAndScale.animationRatio = 0.2f;
                    animatorMoveAndScale.animationDelta = 10;
                    animatorMoveAndScale.pointerType = EPointerType.MOVING_HAND;
                    animatorMoveAndScale.horizontal = false;

                    GameObject go2 = GameObject.Find("Slot(1)");
                    pos = go2.transform.position;
                    // hand2 is a temporary hand at Slot(1). Only its x, z and rotation are copied
                    // into the animation target, with y fixed at 5, and then it is destroyed.
                    Transform hand2 = SceneUtils.addNewHandArrow(pos, EDirection.LEFT, EDirection.DOWN, 1, EPointerType.MOVING_HAND);
                    animatorMoveAndScale.endPos = new Vector3(hand2.position.x, 5f, hand2.position.z);
                    animatorMoveAndScale.endRot = hand2.localRotation;
                    DestroyObject(hand2.gameObject);
                    ObjectHand objectHand = hand.GetComponent<ObjectHand>();
                    objectHand.Start();
                    objectHand.setEnabled(true);
                    hand.GetComponent<MeshCollider>().enabled = false;
                    
                    // Hand2
                    GameObject go3 = GameObject.Find("ButtonBack");
                    pos = go3.transform.position;
                    // The second hand points at ButtonBack. It belongs to Tip2, which
                    // addIventoryObject turns on after the first placement.
                    hand = SceneUtils.addNewHandArrow(pos, EDirection.LEFT, EDirection.UP, 1.2f, EPointerType.HAND);
                    hand.GetComponent<ObjectBlocking>().blocking = false;
                    hand.GetComponent<ObjectBlocking>().startEvent = EEventType.MANUAL;
                    hand.name = "Tip2Hand";
                    hand.localScale *= 0.3f;
                    // Reverses the scale pulse of this hand compared with the default.
                    hand.GetComponent<ObjectAnimatorScale>().animationDelta *= -1;
                    SceneUtils.setLayer(hand.gameObject, GameFlow.MAIN_LAYER);
                }
            }
        }

        /// <summary>
        /// Rebuilds one slot from the current inventory. It destroys the old slot and any halo
        /// found by its name, then calls addSlot at the same row: slot 3 goes to z = 2 + (-2 × 2) =
        /// -2.
        /// </summary>
        public void refreshSlot(int slotId, GameObject oldSlot)
        {
            if (oldSlot != null)
            {
                GameObject go = GameObject.Find(oldSlot.name + "Halo");
                if (go != null)
                {
                    DestroyObject(go);
                }
                // The same lookup is repeated, so a second object with the halo name is removed as
                // well.
                go = GameObject.Find(oldSlot.name + "Halo");
                if (go != null)
                {
                    DestroyObject(go);
                }
                DestroyObject(oldSlot);
            }
            addSlot(slotId, ACTIVE_ITEMS_X, ITEMS_Y + ITEMS_Y_DELTA * (slotId - 1));
            // Called again because a new slot object now exists.
            GameFlow.SceneLoaded();
        }

        /// <summary>
        /// Creates Slot(slotId) and, if the inventory already has an item at index slotId - 1,
        /// moves that item's RootLevelObject node into it. The node must already exist, which is
        /// why Awake builds the grid first.
        /// </summary>
        private void addSlot(int slotId, float x, float z)
        {
            // For example, if getMaxNewObjects returns 2, slots 1 and 2 can be selected and slot 3
            // cannot.
            bool selectable = slotId <= currentInventory.getMaxNewObjects();

            Transform go = Transform.Instantiate(objectBoxSlot);
            if (go == null)
            {
                return;
            }
            go.name = "Slot(" + slotId + ")";
            // refId carries the 1-based slot id. Drops and clicks use it to know which slot they
            // hit.
            go.GetComponent<SceneLevelObject>().refId = slotId;

            LevelObject levelObject = null;
            List<LevelObject> levelObjects = currentInventory.getNewObjects();
            // Reads the item only when the list is long enough. Otherwise the slot starts empty.
            if (levelObjects != null && slotId <= levelObjects.Count)
            {
                levelObject = levelObjects[slotId - 1];
            }
            // Even slot ids get the alternate shading. The slot uses the SLOT_ITEM action, which
            // SceneInventoryMovableObject checks to recognise a drop onto a slot.
            SceneUtils.addItem(go, tip, null, levelObject, x, z, BOX_SCALE, BOX_BACK_WIDTH_RATIO, GameAction.SLOT_ITEM, selectable, slotId % 2 == 0, "NONE");

            // Animator for scene level object
            SceneInventoryMovableObject movableObject = go.gameObject.AddComponent<SceneInventoryMovableObject>();

            // The item is placed at the slot's position, so it does not animate at startup. The
            // Find call assumes the grid created a root with this id.
            if (levelObject != null)
            {
                // Already choosen object
                GameObject rootObject = GameObject.Find("RootLevelObject" + LevelObjectsInfos.getItemId(levelObject));
                rootObject.transform.position = go.position;
                rootObject.transform.parent = go;
            }
        }

        /// <summary>
        /// Builds one grid cell: a box named PlaceLevelObject&lt;id&gt; holding a
        /// RootLevelObject&lt;id&gt; node, which carries the label and the item model. This root
        /// node is what later moves between the box and the slots.
        /// </summary>
        public void addItemAndBox(LevelObject levelObject, float x, float z, int col, int row)
        {
            if (levelObject == null)
            {
                return;
            }
            // A locked item shows the question-mark prefab in a dark box and cannot be dragged or
            // selected.
            bool enabled = currentInventory.isCurrentObject(levelObject);
            Transform oLevelObject = enabled ? instantiateSceneObjectCommun(levelObject) : Transform.Instantiate(question);
            if (oLevelObject == null)
            {
                return;
            }
            // The naming scheme LevelObject<id>, PlaceLevelObject<id> and RootLevelObject<id> is
            // what other methods use with GameObject.Find, so these names and the item id have to
            // match.
            oLevelObject.name = "LevelObject" + LevelObjectsInfos.getItemId(levelObject);
            Transform box = Transform.Instantiate(enabled ? objectBoxAvailable : objectBoxDisabled);
            if (box == null)
            {
                return;
            }
            box.name = "Place" + oLevelObject.name;
            SceneUtils.addItem(box, enabled ? tipAvailable : tipUnavailable, oLevelObject, levelObject, x, z, BOX_SCALE, BOX_BACK_WIDTH_RATIO, GameAction.INVENTORY_ITEM, enabled, (col + row) % 2 == 0,
                enabled ? LevelObjectsInfos.getTextKey(levelObject) : "OBJECT_LOCKED");

            // Assumes addItem made the label the box's first child.
            Transform label = box.GetChild(0);
            label.localScale *= 1.5f;
            label.position += new Vector3(0f, 1.2f, 0f);
            label.GetComponent<ObjectNewLabel>().group = "Tip"; // to not move at group's animation

            // Only unlocked items can be dragged.
            if (enabled)
            {
                SceneInventoryMovableObject movableObject = box.gameObject.AddComponent<SceneInventoryMovableObject>();
            }

            // The label is attached first and the model second. SceneInventoryMovableObject relies
            // on this order when it reads the model as the root's child at index 1.
            GameObject rootObject = new GameObject("Root" + oLevelObject.name);
            rootObject.transform.position = box.transform.position;
            rootObject.transform.parent = box;
            label.parent = rootObject.transform;
            oLevelObject.parent = rootObject.transform;

            if (enabled)
            {
                // Shows a gem price tag on unlocked items that still need gems. The tag stays on
                // the box and does not move with the root.
                int gems = GemShop.gemsNeeded(levelObject);
                if (gems > 0)
                {
                    Transform gemTag = SceneUtils.addGemTag(new Vector3(x, 1.2f, z - 0.5f), box, GameFlow.UNTAGGED, GameFlow.TOOLBAR_LAYER, gems);
                    gemTag.name = "GemTag" + LevelObjectsInfos.getItemId(levelObject);
                }
            }
            else
            {
                // Locked question marks are enlarged by 1.2 and nudged forward. Their animation
                // direction flips on odd columns, so neighbouring columns move in opposite
                // directions.
                oLevelObject.localScale *= 1.2f;
                oLevelObject.localPosition += new Vector3(0f, 0f, 0.05f);
                ObjectAnimator[] objectAnimators = oLevelObject.GetComponents<ObjectAnimator>();
                if (objectAnimators != null)
                {
                    for (int i = 0; i < objectAnimators.Length; i++)
                    {
                        objectAnimators[i].animationDelta *= col % 2 == 0 ? 1 : -1;
                    }
                }
            }
        }

        void OnDestroy()
        {
            // Saves the slot contents whenever the scene is torn down, whether or not anything
            // changed.
            Configs.setItemsSelected(currentInventory.getNewObjects());

            if (used)
            {
                Configs.setInventoryUsed(true);
            }
        }

        /// <summary>
        /// Click selection of a grid item. Clicking the same item again toggles it off, and
        /// clicking another item first clears the old selection and its tips. It always returns
        /// true.
        /// </summary>
        public bool swapIventoryObject(LevelObject levelObjectToAdd, GameObject sceneObject)
        {
            if (levelObjectSelected != levelObjectToAdd)
            {
                // Unselect last selected
                deselectObject(sceneObject.transform.root.name);
            }

            // The selection flag lives on the LevelObject itself, so deselectObject has to clear
            // it there too.
            levelObjectToAdd.setSelected(!levelObjectToAdd.isSelected());
            if (levelObjectToAdd.isSelected())
            {
                levelObjectSelected = levelObjectToAdd;
                gameObjectSelected = sceneObject;
            }
            else
            {
                levelObjectSelected = null;
                gameObjectSelected = null;
            }

            // Snaps the clicked object to its resting scale and toolbar layer without animating.
            sceneObject.transform.localScale = MOVING_END_SCALE; // no animation
            SceneUtils.setLayer(sceneObject, GameFlow.TOOLBAR_LAYER);

            return true;
        }

        // Scene objects interactions ///////////////////////////////////////

        public bool deselectObject(string name)
        {
            // Clears the click selection if there is one, then clears the tips named by name.
            // changeSlotObject passes null for the name.
            if (levelObjectSelected != null)
            {
                levelObjectSelected.setSelected(false);
                levelObjectSelected = null;
                gameObjectSelected = null;
            }
            SceneUtils.clearTips(name);
            return true;
        }

        /// <summary>
        /// Places an item into slot desiredSlotId. moved is true for drags, with pos as the drag
        /// start. replace means a drop onto a specific slot rather than a push to the top.
        /// fromSlotId is the source slot, or 0 when the item comes from the grid. It returns false
        /// if the scene is busy, or if the item is already equipped and comes from the grid, in
        /// which case it is sent back to its box.
        /// </summary>
        public bool addIventoryObject(LevelObject levelObjectToAdd, GameObject sceneObject, bool moved, Vector3 pos, bool replace, int desiredSlotId, int fromSlotId)
        {
            if (isBusy())
            {
                return false;
            }

            // Get a local cloned of objects
            List<LevelObject> objs = currentInventory.getNewObjects();

            // A value above 0 means the item already sits in that slot. Picking it again from the
            // grid therefore removes it instead of equipping it twice.
            int slotId = getLevelObjectSlotId(levelObjectToAdd);
            if (slotId > 0 && fromSlotId == 0)
            {
                // Send it back
                removeIventoryObject(slotId);
                return false;
            }

            GameManager.getGameManager().PlaySound(GameSound.LEVEL_TOOLBAR_ITEM_MOVING_2);

            // RootObject
            string rootName = "RootLevelObject" + LevelObjectsInfos.getItemId(levelObjectToAdd);
            Transform rootObjectTransform = GameObject.Find(rootName).transform;
            // oldParent is the grid box, or the source slot when moving between slots. Its scale
            // is reset further down.
            Transform oldParent = rootObjectTransform.parent;
            Vector3 sceneObjectBackupPos = sceneObject.transform.position;
            // The dragged object is moved back to its start position for now, so the root's world
            // position is measured from its original place. It is restored after the list changes.
            if (moved)
            {
                sceneObject.transform.position = pos;
                if (replace && fromSlotId > 0)
                {
                    // Resetting the parent's scale would move the child, so the root's world
                    // position is saved and put back around the scale change.
                    Vector3 rootPos = rootObjectTransform.position;
                    oldParent.localScale = MOVING_END_SCALE; // no animation
                    rootObjectTransform.position = rootPos;
                }
            }

            if (replace)
            {
                // Dropping onto an occupied slot: for a slot-to-slot move, the occupant goes into
                // the source slot (a swap). For an item from the grid, the occupant goes back to
                // its box. The box scales up only when the item came from a click.
                if (objs[desiredSlotId - 1] != null)
                {
                    if (fromSlotId > 0)
                    {
                        scrollObject(objs, desiredSlotId - 1, fromSlotId - 1, false);
                    }
                    else
                    {
                        // Replace object in slot
                        removeObjectFromSlot(objs, desiredSlotId, !moved);
                    }
                }
                else if (fromSlotId > 0)
                {
                    // Moving into an empty slot leaves the source slot empty.
                    objs[fromSlotId - 1] = null;
                }
            }
            else
            {
                // A push to the top with all three slots full first returns the slot 3 item to its
                // box, which frees room for the shift down.
                if (objs[2] != null)
                {
                    // Full : need extra removing
                    if (objs[1] != null && objs[0] != null)
                    {
                        removeObjectFromSlot(objs, 3, false);
                    }
                }
            }

            // Shifts slot 2 to 3, then slot 1 to 2, leaving slot 1 free. This is the desiredSlotId
            // that the drag handler passes in.
            if (!replace)
            {
                // Scroll all objects below
                scrollObjectsDown(objs);
            }

            // Back
            sceneObject.transform.position = sceneObjectBackupPos;

            bool randomSlotAnimation = UnityEngine.Random.Range(0, 1) == 0;
            // Assumes Slot(desiredSlotId) exists. Find returns null for an id outside 1 to 3, and
            // .transform would then fail.
            Transform slot = GameObject.Find("Slot(" + desiredSlotId + ")").transform;
            // For a slot-to-slot move, the root is attached while the target is at resting scale,
            // then its world position is kept while the target is enlarged, so the pop animation
            // does not make it jump.
            if (fromSlotId > 0)
            {
                slot.localScale = MOVING_END_SCALE;
                rootObjectTransform.parent = slot;
                Vector3 rootPos = rootObjectTransform.position;
                slot.localScale = MOVING_START_SCALE;
                rootObjectTransform.position = rootPos;
            }
            else if (moved)
            {
                slot.localScale = MOVING_START_SCALE;
                rootObjectTransform.parent = slot;
                oldParent.localScale = MOVING_END_SCALE;
            }
            else
            {
                // Click placement reparents without any scale effect.
                rootObjectTransform.parent = slot;
            }

            oldParent.gameObject.layer = GameFlow.TOOLBAR_LAYER;
            Vector3 localPos = rootObjectTransform.localPosition;
            // The root slides from wherever it now sits, relative to the slot, to the slot centre.
            // The returned step count goes to setBusySteps, which isBusy later consults.
            GameManager.getGameManager().setBusySteps(SceneUtils.moveObject(rootObjectTransform, localPos, Vector3.zero, false, GameFlow.TOOLBAR_LAYER));
            if (moved)
            {
                SceneUtils.scaleObject(slot, MOVING_START_SCALE, MOVING_END_SCALE);
            }

            // Add to list
            objs[desiredSlotId - 1] = levelObjectToAdd;
            // The list is updated before the animation finishes. The dragged box or slot is
            // returned to its start position.
            if (moved)
            {
                sceneObject.transform.position = pos;
                SceneUtils.setLayer(sceneObject, GameFlow.TOOLBAR_LAYER);
            }

            // On the first placement: marks the tutorial as done for saving, hides Tip1 and its
            // hand, and shows Tip2 and its hand. The Find calls assume both tips exist while Tip1
            // does.
            if (!Configs.isInventoryUsed())
            {
                used = true;
                // Disable tips
                GameObject go = GameObject.Find("Tip1");
                if (go != null)
                {
                    go.SetActive(false);
                    GameObject.Find("Tip1Hand").SetActive(false);
                    GameObject tipObject = GameObject.Find("Tip2");
                    ObjectBlocking block = tipObject.GetComponent<ObjectBlocking>();
                    block.setEnabled(true);
                    tipObject.tag = "Untagged";
                    GameObject hand = GameObject.Find("Tip2Hand");
                    ObjectBlocking block2 = hand.GetComponent<ObjectBlocking>();
                    block2.setEnabled(true);
                    hand.tag = "Untagged";
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the 1-based slot holding an item with the same item id, or 0 if none or the list
        /// is null. For example, with [null, bronze key, null] and the bronze key, i reaches 2 and
        /// 2 is returned.
        /// </summary>
        public int getLevelObjectSlotId(LevelObject levelObjectToAdd)
        {
            List<LevelObject> objs = currentInventory.getNewObjects();
            bool found = false;
            int i = 0;
            if (objs != null)
            {
                foreach (LevelObject obj in objs)
                {
                    i++;
                    if (obj != null)
                    {
                        if (LevelObjectsInfos.getItemId(obj).Equals(LevelObjectsInfos.getItemId(levelObjectToAdd)))
                        {
                            found = true;
                            break;
                        }
                    }
                }
            }
            return found ? i : 0;
        }

        /// <summary>
        /// Sends a slot's item back to its grid box. It returns false without changing the list if
        /// the slot is out of range, missing, empty, or has a null entry. On success it clears
        /// objs[slotId - 1].
        /// </summary>
        public bool removeObjectFromSlot(List<LevelObject> objs, int slotId, bool scale)
        {
            if (slotId > objs.Count)
            {
                return false;
            }
            GameObject go = GameObject.Find("Slot(" + slotId + ")");
            if (go == null)
            {
                return false;
            }

            // Every early exit still resets the slot's layer, because a drag may have left it on
            // another layer.
            if (go.transform.childCount == 0)
            {
                // No child
                go.layer = GameFlow.TOOLBAR_LAYER;
                return false;
            }

            Transform rootObjectTransform = go.transform.GetChild(0);
            if (rootObjectTransform == null)
            {
                go.layer = GameFlow.TOOLBAR_LAYER;
                return false;
            }

            LevelObject currentLevelObject = objs[slotId - 1];
            if (currentLevelObject == null)
            {
                go.layer = GameFlow.TOOLBAR_LAYER;
                return false;
            }

            string placeName = "LevelObject" + LevelObjectsInfos.getItemId(currentLevelObject);
            // Looks up the item's grid box by the naming scheme from addItemAndBox. It assumes the
            // box exists.
            Transform placeTransform = GameObject.Find("Place" + placeName).transform;
            if (scale)
            {
                placeTransform.localScale = MOVING_START_SCALE;
            }
            // The root is reparented to the box and slides to its centre. The slot goes back to
            // resting scale.
            rootObjectTransform.parent = placeTransform;
            go.transform.localScale = MOVING_END_SCALE;
            Vector3 localPos = rootObjectTransform.localPosition;
            GameManager.getGameManager().setBusySteps(SceneUtils.moveObject(rootObjectTransform, localPos, Vector3.zero, false, GameFlow.TOOLBAR_LAYER));
            if (scale)
            {
                SceneUtils.scaleObject(placeTransform, MOVING_START_SCALE, MOVING_END_SCALE);
            }

            go.layer = GameFlow.TOOLBAR_LAYER;

            objs[slotId - 1] = null; // object removed from backpack

            return true;
        }

        /// <summary>
        /// Drag cancel: animates obj back to destPos and pops it from start scale to end scale.
        /// </summary>
        public void resetObjectPosition(Transform obj, Vector3 destPos)
        {
            GameManager.getGameManager().setBusySteps(SceneUtils.moveObject(obj, obj.localPosition, destPos, false, GameFlow.TOOLBAR_LAYER));
            SceneUtils.scaleObject(obj, MOVING_START_SCALE, MOVING_END_SCALE);
        }

        /// <summary>
        /// Closes gaps after a removal. Pass 0 moves slot 2 into slot 1 and pass 1 moves slot 3
        /// into slot 2, each only if the target index is empty. For example, [A, null, C] becomes
        /// [A, C, null].
        /// </summary>
        private void scrollObjectsUp(List<LevelObject> objs)
        {
            for (int i = 0; i < 2; i++)
            {
                if (i > objs.Count)
                {
                    continue;
                }
                scrollObject(objs, i + 1,  i, true);
            }
        }

        /// <summary>
        /// Opens slot 1 for a push to the top. Moves run from the bottom up (2 to 3, then 1 to 2),
        /// so nothing is overwritten: [A, B, null] becomes [null, A, B].
        /// </summary>
        private void scrollObjectsDown(List<LevelObject> objs)
        {
            for (int i = 2; i > 0 ; i--)
            {
                if (i > objs.Count)
                {
                    continue;
                }
                scrollObject(objs, i - 1,  i, false);
            }
        }

        /// <summary>
        /// Moves the item root from slot fromIndex + 1 to slot toIndex + 1, using 0-based indexes,
        /// and moves the list entry to match. With moveIfEmpty set, an occupied target stops the
        /// move. An empty source slot stops it without changing the list.
        /// </summary>
        private void scrollObject(List<LevelObject> objs, int fromIndex, int toIndex, bool moveIfEmpty)
        {
            if (moveIfEmpty && (toIndex < objs.Count && objs[toIndex] != null))
            {
                // The level object to scroll was fully removed
                return;
            }
            GameObject fromSlot = GameObject.Find("Slot(" + (fromIndex + 1) + ")");
            if (fromSlot == null)
            {
                return;
            }
            if (fromSlot.transform.childCount == 0)
            {
                return;
            }
            Transform rootObjectTransform = fromSlot.transform.GetChild(0);
            if (rootObjectTransform == null)
            { 
                return;
            }

            GameObject toSlot = GameObject.Find("Slot(" + (toIndex + 1) + ")");
            if (toSlot == null)
            {
                return;
            }
            rootObjectTransform.parent = toSlot.transform;
            Vector3 localPos = rootObjectTransform.localPosition;
            GameManager.getGameManager().setBusySteps(SceneUtils.moveObject(rootObjectTransform, localPos, Vector3.zero, false, GameFlow.TOOLBAR_LAYER));
            // Overwrites the target entry. Callers make sure the target is empty, or that its
            // occupant has already been moved or removed.
            objs[toIndex] = objs[fromIndex];
            objs[fromIndex] = null;
        }

        /// <summary>
        /// Slot click handler: with a grid item selected, it replaces the slot's content with that
        /// item. With nothing selected, it empties the slot. The selection is cleared in both
        /// cases.
        /// </summary>
        public void changeSlotObject(int slotId)
        {
            if (levelObjectSelected != null)
            {
                // Replacing slot
                addIventoryObject(levelObjectSelected, gameObjectSelected, false, Vector3.zero, true, slotId, 0);
            }
            else
            {
                // Removing from slot
                removeIventoryObject(slotId);
            }
            deselectObject(null);
        }

        /// <summary>
        /// Click removal: returns the slot's item to its grid box, then compacts the remaining
        /// slots upward. Nothing happens while busy or if slotId is past the list.
        /// </summary>
        public void removeIventoryObject(int slotId)
        {
            if (isBusy())
            {
                return;
            }

            // Get a local cloned of objects
            List<LevelObject> objs = currentInventory.getNewObjects();
            if (slotId > objs.Count)
            {
                return;
            }

            GameManager.getGameManager().PlaySound(GameSound.LEVEL_TOOLBAR_ITEM_MOVING_1);

            // Slots are compacted only if something was actually removed.
            bool successful = removeObjectFromSlot(objs, slotId, true);
            if (successful)
            {
                scrollObjectsUp(objs);
            }
        }

        /// <summary>
        /// Ends a drag out of a slot. It returns the item to its box and moves the dragged slot
        /// object back to pos on the toolbar layer, then compacts the slots. Compaction happens
        /// even if the removal failed.
        /// </summary>
        public void removeIventoryObjectResetMoving(int slotId, Vector3 pos)
        {
            if (isBusy())
            {
                return;
            }

            // Get a local cloned of objects
            List<LevelObject> objs = currentInventory.getNewObjects();
            if (slotId > objs.Count)
            {
                return;
            }
            removeObjectFromSlot(objs, slotId, true);
            GameObject slotObject = GameObject.Find("Slot(" + slotId + ")");
            if (slotObject != null)
            {
                slotObject.transform.localPosition = pos;
                SceneUtils.setLayer(slotObject, GameFlow.TOOLBAR_LAYER);
            }
            scrollObjectsUp(objs);
        }

        /// <summary>
        /// True while a move or scale animation started here is still running. New placements and
        /// removals are ignored then.
        /// </summary>
        private bool isBusy()
        {
            return GameManager.getGameManager().isBusy();
        }

        /// <summary>
        /// Lets SceneInventoryMovableObject read the slot list to find which item a dragged slot
        /// holds.
        /// </summary>
        public Inventory getInventory()
        {
            return currentInventory;
        }
    }
}
