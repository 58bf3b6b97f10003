/*
 * Static helpers that wire scene objects to game state. They forward press and select changes to
 * SceneObject components, lay out toolbar and inventory slots with halos and tip labels, and spawn
 * hand or arrow pointers at buttons, slots or grid cells. They also refresh the coin and hint
 * counters with spark effects and configure move and scale animators. Prefabs are loaded from
 * Resources on first use and kept in static fields that every caller shares. Many helpers look
 * objects up by name with GameObject.Find, so those named objects must exist and be active in the
 * loaded scene.
 */
using UnityEngine;
using model;

namespace scene {
public class SceneUtils {
    
    /// <summary>
    /// The object plane height and the camera's final position are used only by the grid branch of
    /// addNewHandArrow, to pull a pointer part of the way toward the camera.
    /// </summary>
    private static readonly float LEVEL_OBJECTS_CENTER_Y = 0.0f;
    private static readonly Vector3 LEVEL_DYNAMIC_CAMERA_FINAL_POS = new Vector3(0.0f, 25.0f, -10.0f);
    /// <summary>
    /// Absolute x of side buttons in their shown and hidden states; enableGameObject treats a
    /// position within the margin of either value as being in that state.
    /// </summary>
    private static readonly float LEVEL_BUTTON_ACTIVE_X = 4.85f;
    private static readonly float LEVEL_BUTTON_INACTIVE_X = 7.4f;
    private static readonly float LEVEL_BUTTON_MARGIN_X = 0.05f;

    /// <summary>
    /// Prefab transforms cached after the first Resources.Load and reused by every later call; the
    /// tip prefabs also have their label sides set once, on the cached prefab itself.
    /// </summary>
    private static Transform tipAvailable = null;
    private static Transform tipUnavailable = null;

    private static Transform tipInfo = null;

    /// <summary>
    /// Spark effect prefab shared by updateCoins, updateHints and animateAndHideObject; whichever
    /// runs first loads it.
    /// </summary>
    private static Transform focusAnimation = null;

    private static Transform gemTag = null;

    private static Transform handPrefab = null;

    private static Transform arrowPrefab = null;

    /// <summary>
    /// The root is passed with child false and its direct children with child true;
    /// updatePressedObject acts only when child is false, so only the root's press handlers run.
    /// </summary>
    public static void updatePressedObjects(Transform gameObject, bool pressed) {
        updatePressedObject(gameObject, pressed, false);
        for (int i = 0;i < gameObject.childCount;i++) {
            updatePressedObject(gameObject.GetChild(i), pressed, true);
        }
    }
    
    /// <summary>
    /// A plain object gets onPressed or onReleased directly. A movable object is pressed only while
    /// it has no children and released only if it is currently pressed, so a release never reaches
    /// an object that was never pressed.
    /// </summary>
    public static void updatePressedObject(Transform gameObject, bool pressed, bool child) {
        SceneObject sceneComponent = gameObject.GetComponent<SceneObject>();
        if (sceneComponent != null && !child) {
            SceneMovableObject movableObject = gameObject.GetComponent<SceneMovableObject>();
            if (movableObject == null) {
                if (pressed) {
                    sceneComponent.onPressed();
                } else {
                    sceneComponent.onReleased();
                }
            } else {
                if (pressed && gameObject.childCount == 0) {
                    sceneComponent.onPressed();
                } else if (!pressed && sceneComponent.isPressed()) {
                    sceneComponent.onReleased();
                }
            }
        }
    }
    
    /// <summary>
    /// Unlike the pressed variant, selection is applied to the root and to each direct child, but
    /// not to deeper descendants.
    /// </summary>
    public static void updateSelectedObjects(Transform gameObject, bool selected) {
        updateSelectedObject(gameObject, selected);
        for (int i = 0;i < gameObject.childCount;i++) {
            updateSelectedObject(gameObject.GetChild(i), selected);
        }
    }
    
    /// <summary>
    /// Only objects that have both a SceneObject and a LineRenderer change; the first material's
    /// "_TintColor" switches between the selected and available back colours.
    /// </summary>
    public static void updateSelectedObject(Transform gameObject, bool selected) {
        SceneObject sceneComponent = gameObject.GetComponent<SceneObject>();
        if (sceneComponent != null) {
            LineRenderer line = gameObject.GetComponent<LineRenderer>();
            if (line != null) {
                if (selected) {
                    line.materials[0].SetColor("_TintColor", Colors.SELECTED_COLOR_BACK);
                } else {
                    line.materials[0].SetColor("_TintColor", Colors.AVAILABLE_COLOR_BACK);
                }
            }
        }
    }

    /// <summary>
    /// Lays out one slot: it sets the model object's active flag, places box and item at (x, 0, z),
    /// binds the box's SceneLevelObject to the level object and action, shows halos and a tip, adds
    /// spin, and finally parents the item to the box. The box must carry a SceneLevelObject, and
    /// levelObject must be non-null whenever obj is given, because its type is read.
    /// </summary>
    public static void addItem(Transform objBox, Transform tip, Transform obj, model.LevelObject levelObject, float x, float z, float scale, float widthRatio, GameAction gameAction, bool available, bool even, string textKey) {
        if (levelObject != null) {
            levelObject.setActive(available);
        }
        // A toolbar action chooses the toolbar scale and also lets the item spin when it is
        // unavailable.
        bool toolbarAction = gameAction == GameAction.TOOLBAR_ITEM;
        Vector3 vect = new Vector3(x, 0, z);
        if (objBox != null) {
            objBox.position = vect;
            computeObjBoxBack(objBox, scale, widthRatio);
            // The box holds the level object, so a press on the slot resolves to it; the item's
            // own component gets null and only the action.
            SceneLevelObject sceneComponentBox = objBox.gameObject.GetComponent<SceneLevelObject>();
            sceneComponentBox.setLevelObject(levelObject);
            sceneComponentBox.action = gameAction;
        }
        if (obj != null) {
            SceneLevelObject sceneComponent = obj.gameObject.GetComponent<SceneLevelObject>();
            if (sceneComponent == null) {
                sceneComponent = obj.gameObject.AddComponent<SceneLevelObject>();
            }
            sceneComponent.setLevelObject(null);
            sceneComponent.action = gameAction;
            obj.position = vect;
            // Only the item and its direct children move to the toolbar layer, unlike setLayer,
            // which recurses through the whole hierarchy.
            obj.gameObject.layer = GameFlow.TOOLBAR_LAYER;
            for (int j = 0; j < obj.gameObject.transform.childCount; j++) {
                obj.gameObject.transform.GetChild(j).gameObject.layer = GameFlow.TOOLBAR_LAYER;
            }
            obj.transform.localScale = toolbarAction ? GameFlow.TOOLBAR_SCALE : GameFlow.INVENTORY_SCALE;
            // The item's collider is turned off, presumably so that presses land on the box rather
            // than on the item.
            if (obj.GetComponent<Collider>() != null) {
                obj.GetComponent<Collider>().enabled = false;
            }
            // Colliding objects are first turned 90 degrees about world X and then tilted -5, for
            // a net 85 degrees; all other objects get only +5.
            if (levelObject.canCollide()) {
                obj.transform.Rotate(90, 0, 0, Space.World);
            }
            obj.transform.Rotate(levelObject.canCollide() ? -5 : 5, 0, 0, Space.World);
        }

        if (available) {
            if (objBox != null) {
                // The order of the halo components matters: the index constants in Colors decide
                // which halo is shown and which are hidden.
                ObjectHalo[] halos = objBox.GetComponents<ObjectHalo>();
                for (int i = 0; i < halos.Length; i++) {
                    ObjectHalo halo = halos[i];
                    if (i == Colors.AVAILABLE_HALO_INDEX) {
                        halo.show();
                    } else {
                        halo.hide();
                    }
                }
                // A tip is added only when a box exists, coloured by availability inside addTip.
                addTip(tip, objBox, textKey, true);
            }
        } else if (objBox != null) {
            ObjectHalo[] halos = objBox.GetComponents<ObjectHalo>();
            for (int i = 0; i < halos.Length; i++) {
                ObjectHalo halo = halos[i];
                if (i == Colors.UNAVAILABLE_HALO_INDEX) {
                    halo.show();
                } else {
                    halo.hide();
                }
            }
            addTip(tip, objBox, textKey, false);
        }

        // Example: an unavailable inventory item (available false, not a toolbar action) gets no
        // spin, while a toolbar item always spins unless it is an arrow or a refill.
        bool animate = available || toolbarAction;
        if (obj != null && animate) {
            if (levelObject.getType() != model.ELevelObjectType.ARROW &&
					levelObject.getType() != model.ELevelObjectType.REFILL) {
                // Random.Range with int arguments excludes the maximum, so the speed is 2, 3 or 4;
                // even flips the sign so neighbouring slots spin in opposite directions.
                int delta = UnityEngine.Random.Range(2, 5);
                ObjectAnimatorRotate animator = obj.gameObject.AddComponent<ObjectAnimatorRotate>();
                animator.animationDelta = even ? delta : -delta;
                animator.rotateAxis = SceneAxis.Y;
            }
        }
        
        // Activation and parenting come last, after world placement; setting Transform.parent
        // keeps the world position, so the item stays at (x, 0, z) under the box.
        if (obj != null) {
            obj.gameObject.SetActive(true);
            obj.parent = objBox;
        }
    }

    /// <summary>
    /// Does nothing when tip or textKey is null or textKey is "NONE". The template is deactivated
    /// before cloning, so the clone starts inactive, is configured, and only then is activated; the
    /// template itself stays inactive and non-blocking.
    /// </summary>
    public static void addTip(Transform tip, Transform slot, string textKey, bool available) {
        if (tip == null || textKey == null || "NONE".Equals(textKey)) {
            return;
        }
        // The tip sits 1 unit above the slot and 1.2 units lower in z.
        Vector3 tipVector = new Vector3(slot.position.x, slot.position.y + 1.0f, slot.position.z - 1.2f);
        tip.gameObject.GetComponent<ObjectNewLabel>().blocking = false;
        tip.gameObject.SetActive(false);
        Transform tipObject = (Transform)UnityEngine.Object.Instantiate(tip, tipVector, Quaternion.identity);
        ObjectNewLabel label = tipObject.gameObject.GetComponent<ObjectNewLabel>();
        label.startEvent = model.EEventType.SCENE_OBJECT_PRESSED;
        // The label listens for a SCENE_OBJECT_PRESSED event whose source is the slot's
        // GameObject.
        label.setGameEvent(new SceneEvent(label.startEvent, slot.gameObject));
        label.textKey = textKey;
        tipObject.gameObject.layer = slot.gameObject.layer;
        if (available) {
            tipObject.GetComponent<Renderer>().material.color = Colors.AVAILABLE_COLOR_TIP;
        } else {
            tipObject.GetComponent<Renderer>().material.color = Colors.UNAVAILABLE_COLOR_TIP;
        }
        // X and Z are scaled by 1.5 and Y is kept, so a (1, 1, 1) label becomes (1.5, 1, 1.5).
        Vector3 scale = label.transform.localScale;
        Vector3 newScale = new Vector3(scale.x * 1.5f, scale.y, scale.z * 1.5f);
        label.transform.localScale= newScale;

        tipObject.gameObject.SetActive(true);
        // The tip is parented to the slot, so it moves with the slot.
        tipObject.parent = slot;
    }
    
    /// <summary>
    /// Applies a uniform scale, then calls Awake on every halo again so that each halo sets itself
    /// up under the new scale.
    /// </summary>
    public static void computeObjBoxBack(Transform objBox, float scale, float widthRatio) {
        objBox.localScale = new Vector3(scale, scale, scale);
        ObjectHalo[] halos = objBox.GetComponents<ObjectHalo>();
        for (int i = 0; i < halos.Length; i++) {
            halos[i].Awake();
        }
    }

    /// <summary>
    /// Picks the cached tip prefab for the type, loading it on first use, and clones it 1 unit
    /// above and 0.7 lower in z than obj. The clone is not parented; the caller owns the returned
    /// transform.
    /// </summary>
    public static Transform addTip(Transform obj, string textKey, ETipType type) {
        Transform tipTransform = null;
        if (type == ETipType.INFO) {
            if (tipInfo == null) {
                tipInfo = (Resources.Load("Prefabs/TipInfo") as GameObject).transform;
                tipInfo.GetComponent<ObjectNewLabel>().sides = EObjectLabelSides.FRONT_BACK_REVERSE;
            }
            tipTransform = tipInfo;
        } else if (type == ETipType.AVAILABLE) {
            if (tipAvailable == null) {
                tipAvailable = (Resources.Load("Prefabs/TipAvailable") as GameObject).transform;
                tipAvailable.GetComponent<ObjectNewLabel>().sides = EObjectLabelSides.FRONT_BACK_REVERSE;
            }
            tipTransform = tipAvailable;
        } else if (type == ETipType.UNAVAILABLE) {
            if (tipUnavailable == null) {
                tipUnavailable = (Resources.Load("Prefabs/TipUnavailable") as GameObject).transform;
                tipUnavailable.GetComponent<ObjectNewLabel>().sides = EObjectLabelSides.FRONT_BACK_REVERSE;
            }
            tipTransform = tipUnavailable;
        }
        
        Vector3 tipVector = new Vector3(obj.position.x, obj.position.y + 1.0f, obj.position.z - 0.7f);
        tipTransform.gameObject.GetComponent<ObjectNewLabel>().blocking = false;
        // As in the slot overload, the template is deactivated so the clone can be configured
        // before it becomes active.
        tipTransform.gameObject.SetActive(false);
        Transform tipObject = (Transform)UnityEngine.Object.Instantiate(tipTransform, tipVector, Quaternion.identity);
        ObjectNewLabel label = tipObject.gameObject.GetComponent<ObjectNewLabel>();
        label.startEvent = model.EEventType.SCENE_OBJECT_PRESSED;
        label.setGameEvent(new SceneEvent(label.startEvent, obj.gameObject));
        label.textKey = textKey;
        tipObject.gameObject.layer = obj.gameObject.layer;
        
        Vector3 scale = label.transform.localScale;
        Vector3 newScale = new Vector3(scale.x * 1f, scale.y, scale.z * 1f);
        label.transform.localScale= newScale;

        tipObject.gameObject.SetActive(true);
        
        return tipObject;
    }

    /** Set active property of a gameObject. */
    public static void SetActive(string name, bool active) {
        // GameObject.Find returns only active objects, so an inactive object cannot be found by
        // name here; a missing name is ignored by the overload below.
        SetActive(GameObject.Find(name), active);
    }
    
    /** Set active property of a gameObject. */
    public static void SetActive(GameObject gameObject, bool active) {
        if (gameObject != null) {
            gameObject.SetActive(active);
        }
    }
    
    /** Show or hide an object with no hierarchy deleting. */
    public static void ShowHide(Transform gameObject, bool show) {
        // Toggles the renderer, collider and ObjectAnimator on the object and, recursively, on all
        // its descendants; active state and hierarchy are left alone.
        if (gameObject.GetComponent<Renderer>() != null) {
            gameObject.GetComponent<Renderer>().enabled = show;
        }
        if (gameObject.GetComponent<Collider>() != null) {
            gameObject.GetComponent<Collider>().enabled = show;
        }
        ObjectAnimator animator = gameObject.GetComponent<ObjectAnimator>();
        if (animator != null) {
            animator.enabled = show;
        }
        for (int i = 0;i < gameObject.childCount;i++) {
            ShowHide(gameObject.GetChild(i), show);
        }
    }

    /** Enable a GameObject. In fact animate it sideways or move it along z by 1000. */
    public static bool enableGameObject(GameObject gameObject, bool active, bool updateHalo, bool animate) {
        // Two modes. Animated: the object slides between the active and inactive x positions,
        // keeping the sign of x. Not animated: it is shifted 1000 units along z. Returns false for
        // a null object, and in the z mode when no shift is needed.
        if (gameObject == null) {
            return false;
        }
        Vector3 pos = gameObject.transform.position;
        if (animate) {
            Vector3 lastPos = pos;
            // The absolute x is compared within the margin. Example: x = -7.42 matches 7.4, so it
            // counts as inactive; a request for active sets the target to -4.85.
            bool isActive = isEqual(lastPos.x >= 0.0f ? lastPos.x : -lastPos.x, LEVEL_BUTTON_ACTIVE_X, LEVEL_BUTTON_MARGIN_X);
            bool isInactive = isEqual(lastPos.x >= 0.0f ? lastPos.x : -lastPos.x, LEVEL_BUTTON_INACTIVE_X, LEVEL_BUTTON_MARGIN_X);
            // A move is scheduled only when the object sits at the position for the opposite
            // state; in any other case nothing moves, yet the method still returns true.
            if ((isActive && !active) || (isInactive && active)) {
                if (pos.x >= 0.0f) {
                    lastPos.x = active ? LEVEL_BUTTON_ACTIVE_X : LEVEL_BUTTON_INACTIVE_X;
                } else {
                    lastPos.x = active ? -LEVEL_BUTTON_ACTIVE_X : -LEVEL_BUTTON_INACTIVE_X;
                }
                bool newAnimation = false;
                // An existing animator is reused and reset so that it restarts toward the new
                // target; a freshly added one needs no reset.
                ObjectAnimatorMoveTo animator = gameObject.GetComponent<ObjectAnimatorMoveTo>();
                if (animator == null) {
                    animator = gameObject.AddComponent<ObjectAnimatorMoveTo>();
                    newAnimation = true;
                }
                animator.fastStart = true;
                animator.updateHalo = updateHalo;
                animator.animationDelta = 25;
                animator.lastPos = lastPos;
                if (!newAnimation) {
                    animator.reset();
                }
            }
        } else {
            float deltaZ = 0.0f;
            // Example: at z = -1005 an activate shifts the object to z = -5; at z = -5 a
            // deactivate shifts it to z = -1005. At exactly -1000 neither condition holds and the
            // method returns false.
            if (pos.z < -1000.0f && active) {
                deltaZ = 1000.0f;
            } else if (pos.z > -1000.0f && !active) {
                deltaZ = -1000.0f;
            } else {
                return false;
            }
            gameObject.transform.position = new Vector3(pos.x, pos.y, pos.z + deltaZ);
            if (updateHalo) {
                // updateHalo requires an ObjectHalo on the object; the halo is refreshed against
                // the object named "MainCamera".
                gameObject.GetComponent<ObjectHalo>().ForceUpdate(GameObject.Find("MainCamera"));
            }
        }
        
        return true;
    }
    
    /** Compare two floats with a margin to check if they can be considered same float. */
    private static bool isEqual(float value1, float value2, float margin) {
        // Inclusive band test, so it is true when |value1 - value2| <= margin; for example 4.9 and
        // 4.85 with margin 0.05 are equal.
        return	(value1 + margin >= value2) && (value1 - margin <= value2);
    }

    /** Set the layer to the object and all own childs. */
    public static void setLayer(GameObject gameObject, int layer) {
        // A null object is ignored; otherwise the layer is set on every descendant through
        // recursion.
        if (gameObject == null) {
            return;
        }
        gameObject.layer = layer;
        for (int i = 0; i < gameObject.transform.childCount; i++) {
            setLayer(gameObject.transform.GetChild(i).gameObject, layer);
        }
    }

    /** Update total amount of coins. */
    public static void updateCoins(bool onLoad, model.Level level = null, int coinsOnLoad = 0) {
        // Count source: with no level it is the saved total from Configs; on load or after a
        // failed level it is coinsOnLoad; otherwise it is coinsOnLoad plus each new COIN object's
        // total. Example: 10 + 5 + 3 = 18.
        int coins = coinsOnLoad;
        if (level != null) {
            if (!level.isEndedUnsuccess() && !onLoad) {
                System.Collections.Generic.List<model.LevelObject> newObjs = level.getInventory().getNewObjects();
                if (newObjs != null) {
                    for (int i = 0; i < newObjs.Count; i++) {
                        if (newObjs[i].getType() == model.ELevelObjectType.COIN) {
                            model.LevelObjectCoin coin = (model.LevelObjectCoin)newObjs[i];
                            coins += coin.getTotal();
                        }
                    }
                }
            }
        } else {
            coins = Configs.getTotalCoins();
        }
        // Update
        GameObject goTitle = GameObject.Find("CoinsTitle");
        if (goTitle == null) {
            return;
        }
        Transform titleTf = goTitle.transform;
        if (titleTf == null) {
            return;
        }
        // On load a new spark is spawned under the title on the title's layer. Otherwise the first
        // child is toggled off and on to restart it, so the title must have at least one child.
        if (onLoad) { // Fist load
            if (focusAnimation == null) {
                focusAnimation = (Resources.Load("ParticleEffects/Spark") as GameObject).transform;
            }
            Transform animation = (Transform)UnityEngine.Object.Instantiate(focusAnimation, titleTf.transform.position, Quaternion.identity);
            animation.gameObject.layer = titleTf.gameObject.layer;
            animation.parent = titleTf;
        } else { // Increase the value
            titleTf.GetChild(0).gameObject.SetActive(false);
            titleTf.GetChild(0).gameObject.SetActive(true);
        }
        GameObject.Find("CoinsTitle").GetComponent<TextMesh>().text = coins.ToString();
    }

    /** Update the hints used. */
    public static void updateHints(bool onLoad, model.Level level) {
        // Shows "-" when the current solution id is 0. Otherwise it shows used/max hints, for
        // example "2/3", and when they are equal it hides HintsGems by moving it to the hidden
        // layer.
        GameObject goTitle = GameObject.Find("HintsTitle");
        if (goTitle == null) {
            return;
        }
        Transform titleTf = goTitle.transform;
        if (titleTf == null) {
            return;
        }
        int currentSolutionId = level.getCurrentSolutionId();
        if (currentSolutionId == 0) {
            GameObject.Find("HintsTitle").GetComponent<TextMesh>().text = "-";
            return;
        }
        int hints = Configs.getLevelSolutionHints(level.getLevelId(), currentSolutionId);
        int maxHints = level.getHintsCount();
        if (onLoad) {
            if (focusAnimation == null) {
                focusAnimation = (Resources.Load("ParticleEffects/Spark") as GameObject).transform;
            }
            Transform animation = (Transform)UnityEngine.Object.Instantiate(focusAnimation, titleTf.transform.position, Quaternion.identity);
            // Unlike updateCoins, the hints spark always goes on the toolbar layer rather than the
            // title's layer.
            animation.gameObject.layer = GameFlow.TOOLBAR_LAYER;
            animation.parent = titleTf;
        } else {
            titleTf.GetChild(0).gameObject.SetActive(false);
            titleTf.GetChild(0).gameObject.SetActive(true);
        }
        GameObject.Find("HintsTitle").GetComponent<TextMesh>().text = hints + "/" + maxHints.ToString();
        if (hints == maxHints) {
            GameObject hintGem = GameObject.Find("HintsGems");
            if (hintGem != null) {
                setLayer(hintGem, GameFlow.HIDDEN_LAYER);
            }   
        }
    }

    /// <summary>
    /// On load it spawns a spark child and sets the whole effect to the given layer. Otherwise it
    /// restarts each direct child tagged "Effect" by toggling it.
    /// </summary>
    public static void animateAndHideObject(GameObject gameObject, bool onLoad, int layer, bool hide) {
        if (gameObject == null) {
            return;
        }
        if (onLoad) {
            if (focusAnimation == null) {
                focusAnimation = (Resources.Load("ParticleEffects/Spark") as GameObject).transform;
            }
            Transform animation = (Transform)UnityEngine.Object.Instantiate(focusAnimation, gameObject.transform.position, Quaternion.identity);
            setLayer(animation.gameObject, layer);
            animation.parent = gameObject.transform;
        } else {
            for (int i = 0; i < gameObject.transform.childCount; i++) {
                Transform tf = gameObject.transform.GetChild(i);
                if ("Effect".Equals(tf.tag)) {
                    tf.gameObject.SetActive(false);
                    // Hiding moves the whole object to the hidden layer first; the effect child's
                    // layer is set afterwards, so only that child ends up on the given layer and
                    // stays visible.
                    if (hide) {
                        setLayer(gameObject.gameObject, GameFlow.HIDDEN_LAYER);
                    }
                    tf.gameObject.layer = layer;
                    tf.gameObject.SetActive(true);
                }
            }
        }
    }
    
    /** Add a hand or arrow (if pointerType = ARROW) pointing to a menu item. */
    public static Transform addNewHandArrow(string hintCode, string name, model.EDirection horizontal, model.EDirection vertical, float dist, model.EPointerType pointerType) {
        // Returns null when Configs reports that the hint was already shown; this method does not
        // record it as shown. The named object must exist, because its transform is read without a
        // null check.
        if (!Configs.isMenuHintShowed(hintCode)) {
            Transform buttonTransform =  GameObject.Find(name).transform;
            Vector3 refPos = buttonTransform.transform.position;
            Transform obj = addNewHandArrow(refPos, horizontal, vertical, dist, pointerType);
            obj.GetComponent<ObjectBlocking>().blocking = false;
            obj.GetComponent<ObjectBlocking>().startEvent = model.EEventType.MANUAL;
            // The name becomes, for example, "ButtonPlayHintArrow" or "ButtonPlayHintHand".
            obj.name = name + (pointerType == model.EPointerType.ARROW ? "HintArrow" : "HintHand");
            obj.localScale = obj.localScale * 0.35f;
            setLayer(obj.gameObject, GameFlow.DYNAMIC_LAYER);
            // Pointers on the left flip the sign of their scale animation delta, matching the
            // mirrored placement.
            if (horizontal == model.EDirection.LEFT) {
                obj.GetComponent<ObjectAnimatorScale>().animationDelta *= -1;
            }
            return obj;
        }
        return null;
    }

    /** Add an arrow (if pointerType = ARROW) or a hand and animate it. */
    public static Transform addNewHandArrow(Vector3 refPos, model.EDirection horizontal, model.EDirection vertical, float dist, model.EPointerType pointerType) {
        // Load prefab
        if (pointerType != model.EPointerType.ARROW && handPrefab == null) {
            // Only the prefab for the requested pointer type is loaded; the other one stays
            // unloaded until it is needed.
            handPrefab = (Resources.Load("Prefabs/Hand") as GameObject).transform;
        } else if (pointerType == model.EPointerType.ARROW && arrowPrefab == null) {
            arrowPrefab = (Resources.Load("Prefabs/Arrow2") as GameObject).transform;
        }
        Transform newHand = UnityEngine.Object.Instantiate(pointerType == model.EPointerType.ARROW ? arrowPrefab : handPrefab);
        // Every pointer starts 0.25 units above the reference position.
        Vector3 posDownRight = refPos + new Vector3(0, 0.25f, 0);
        // With no vertical direction the pointer stays above refPos, dist is ignored, it is
        // rotated by side and animated along X; a horizontal value other than LEFT or RIGHT keeps
        // the prefab's rotation.
        if (vertical == model.EDirection.UNDEFINED) {
            if (horizontal == model.EDirection.RIGHT) {
                newHand.localRotation = Quaternion.Euler(-90, 90, 0);
            } else if (horizontal == model.EDirection.LEFT) {
                newHand.localRotation = Quaternion.Euler(90, 90, 0);
            }
            newHand.GetComponent<ObjectAnimatorMove>().moveAxis2 = SceneAxis.X;
        } else {
            // The offset goes to the opposite side from the named direction. Example: refPos
            // (0,0,0), UP, RIGHT, dist 1 gives (-1, 0.25, 1).
            if (vertical == model.EDirection.DOWN) {
                if (horizontal == model.EDirection.RIGHT) {
                    posDownRight.x -= dist;
                    posDownRight.z -= dist;
                } else {
                    posDownRight.x += dist;
                    posDownRight.z -= dist;
                }
            } else {
                if (horizontal == model.EDirection.RIGHT) {
                    posDownRight.x -= dist;
                    posDownRight.z += dist;
                } else {
                    posDownRight.x += dist;
                    posDownRight.z += dist;
                }
            }
            
            // Yaw table: DOWN+RIGHT 45, DOWN+LEFT -45, UP+RIGHT 135, UP+LEFT -135.
            float rotation = vertical == model.EDirection.DOWN ? (horizontal == model.EDirection.RIGHT ? 45f : -45f ) : (horizontal == model.EDirection.RIGHT ? 135f : -135f);
            newHand.localRotation = Quaternion.Euler(-90, rotation, 0);
            // invertAxis is true when exactly one of DOWN and RIGHT holds, that is for DOWN+LEFT
            // and for UP+RIGHT.
            newHand.GetComponent<ObjectAnimatorMove>().invertAxis = !((vertical == model.EDirection.DOWN) == (horizontal == model.EDirection.RIGHT));
        }

        // The clone has no parent, so its local position is its world position.
        newHand.localPosition = posDownRight;
        return newHand;
    }

    /** Add a hand or arrow (if pointerType = ARROW) pointing to a level object and animate it. */
    public static Transform addNewHandArrow(model.Level level, model.LevelObject levelObject, model.EPointerType pointerType) {
        // Points at a level object with automatic direction, unit distance and the LEVEL_OBJECT
        // tip type.
        return addNewHandArrow(level, levelObject, pointerType, model.EDirection.UNDEFINED, model.EDirection.UNDEFINED, 1.0f, model.ELevelTipType.LEVEL_OBJECT);
    }

    /** Add a hand or arrow (if pointerType = ARROW) pointing to a level object and animate it. You can force some characteristics. */
    public static Transform addNewHandArrow(model.Level level, model.LevelObject levelObject, model.EPointerType pointerType, model.EDirection forceUpDown, model.EDirection forceLeftRight, float dist, model.ELevelTipType tipType) {
        // Picks the anchor in order: play, fast or inventory button; gems info; hints info;
        // toolbar slot; inventory slot; otherwise the object's grid cell. Returns null when
        // levelObject is null.
        Transform newHand = null;
        if (levelObject != null) {
            Vector3 vect = new Vector3(0, 0, 0);
            int toolbarIndex = -1;
            int inventoryIndex = -1;
            if (level.getToolbar() != null) {
                System.Collections.Generic.List<model.LevelObject> items = level.getToolbar().getItems();
                if (items != null) {
                    toolbarIndex = items.IndexOf(levelObject);
                }
            }
            if (level.getInventory().getCurrentObjects() != null) {
                // The scan compares references, and a later match overwrites an earlier one.
                for (int j = 0; j < level.getInventory().getCurrentObjects().Count; j++) {
                    if (levelObject == level.getInventory().getCurrentObjects()[j]) {
                        inventoryIndex = j;
                    }
                }
            }
            // These buttons get an UP pointer at 1.2 × dist; the inventory button is approached
            // from the left, the others from the right.
            if (tipType == model.ELevelTipType.PLAY_BUTTON || tipType == model.ELevelTipType.FAST_BUTTON || tipType == model.ELevelTipType.INVENTORY_BUTTON) {
                string name = "ButtonPlay";
                if (tipType == model.ELevelTipType.FAST_BUTTON) {
                    name = "ButtonFast";
                } else if (tipType == model.ELevelTipType.INVENTORY_BUTTON) {
                    name = "ButtonInventory";
                }
                Vector3 buttonPos = GameObject.Find(name).transform.position;
                // Each kind of button scales dist by its own factor: 1.2, 1.3 or 1.9.
                float newDist = 1.2f * dist;
                model.EDirection dir = tipType == model.ELevelTipType.INVENTORY_BUTTON ? model.EDirection.LEFT : model.EDirection.RIGHT;
                newHand = addNewHandArrow(buttonPos, dir, model.EDirection.UP, newDist, pointerType);
                setLayer(newHand.gameObject, GameFlow.MAIN_LAYER);
                newHand.localScale = newHand.localScale * 0.3f;
                if (dir == model.EDirection.LEFT) {
                    newHand.GetComponent<ObjectAnimatorScale>().animationDelta *= -1;
                }
            } else if (tipType == model.ELevelTipType.GEM_BUTTON) {
                Vector3 buttonPos = GameObject.Find("GemsInfo").transform.position;
                float newDist = 1.3f * dist;
                newHand = addNewHandArrow(buttonPos, model.EDirection.LEFT, model.EDirection.DOWN, newDist, pointerType);
                setLayer(newHand.gameObject, GameFlow.TOOLBAR_LAYER);
                newHand.localScale = newHand.localScale * 0.5f;
            } else if (tipType == model.ELevelTipType.HINT_BUTTON) {
                Vector3 buttonPos = GameObject.Find("HintsInfo").transform.position;
                float newDist = 1.9f * dist;
                newHand = addNewHandArrow(buttonPos, model.EDirection.RIGHT, model.EDirection.DOWN, newDist, pointerType);
                setLayer(newHand.gameObject, GameFlow.TOOLBAR_LAYER);
                newHand.localScale = newHand.localScale * 0.5f;
            } else if (toolbarIndex >= 0) {
                float i = toolbarIndex;
                vect.x = 5.0f;
                vect.y = 0;
                // Slots step 1.3 units down in z from 3.15: index 0 gives 3.15 and index 2 gives
                // 0.55, with x fixed at 5.
                vect.z = 3.15f - (1.3f * i);
                newHand = addNewHandArrow(vect, model.EDirection.RIGHT, model.EDirection.UNDEFINED, 0, pointerType);
                setLayer(newHand.gameObject, GameFlow.TOOLBAR_LAYER);
                newHand.localScale = newHand.localScale * 0.5f;
            } else if (inventoryIndex >= 0) {
                float i = inventoryIndex;
                // Arrows sit slightly farther out and higher than hands: inventory index 1 gives z
                // 2.0 for an arrow and 1.8 for a hand.
                vect.x = pointerType == model.EPointerType.ARROW ? -5.5f : -5.0f;
                vect.y = 0;
                vect.z = (pointerType == model.EPointerType.ARROW ? 3.3f : 3.1f) - (1.3f * i);
                newHand = addNewHandArrow(vect, model.EDirection.LEFT, model.EDirection.UNDEFINED, 0, pointerType);
                setLayer(newHand.gameObject, GameFlow.TOOLBAR_LAYER);
                newHand.localScale = newHand.localScale * 0.5f;
            } else {
                // Object coordinates are in model units, and dividing by cellSize converts them to
                // cells. posX and posZ are the world centre of the top-left cell; for example 4
                // columns give posX = -1.5 × LEVEL_CELL_SIZE.
                float cellSize = level.getLevelSizes().getCellSize();
                int ySize = (int)(level.getRows() * cellSize);
                int xSize = (int)(level.getCols() * cellSize);
                float posX = (-(float)level.getCols()/2.0f + 0.5f)*GameFlow.LEVEL_CELL_SIZE;
                float posZ = ((float)level.getRows()/2.0f - 0.5f)*GameFlow.LEVEL_CELL_SIZE;
                int x = 0, y = 0;
                if (levelObject != null) {
                    x = levelObject.getX();
                    y = levelObject.getY();
                }
                float pointerX = posX + ((float)x/cellSize) * GameFlow.LEVEL_CELL_SIZE;
                // The x position is pulled 5% toward the centre.
                pointerX *= 0.95f;
                float pointerZ = posZ - ((float)y/cellSize) * GameFlow.LEVEL_CELL_SIZE;
                // The cast binds before the division, so cellSize 2 gives (int)2 / 2 = 1. Example
                // with 6 rows and cellSize 2 (ySize 12, half 6): y=5 gives currentY 6 and the
                // pointer goes up; y=6 gives 7, not above 8, so down; y=8 gives 9 > 8, so up.
                int currentY = y + (int)cellSize / 2;
                bool up = false;
                if (forceUpDown == model.EDirection.UNDEFINED) {
                    if (currentY == ySize/2) {
                        up = true;
                    } else if (currentY <= ySize/2) {
                        up = false; 
                    } else if (currentY > ySize/2 + cellSize) {
                        up = true;
                    } else {
                        up = false;
                    }
                } else if (forceUpDown == model.EDirection.UP) {
                    up = true;
                } else if (forceUpDown == model.EDirection.DOWN) {
                    up = false;
                }
                // Right when x reaches half the width; with 6 columns and cellSize 2, that is x >=
                // 6. A forced direction overrides this.
                bool right = x >= xSize/2;
                if (forceLeftRight != model.EDirection.UNDEFINED) {
                    right = (forceLeftRight == model.EDirection.RIGHT);
                }
                vect.y = 1.5f;
                // Downward pointers sit 1.1 × dist away and upward ones 1 × dist; arrows take 0.9
                // of that.
                float newDist =  up ? 1 : 1.1f;
                newDist = newDist * (pointerType == model.EPointerType.ARROW ? 0.9f : 1);
                newDist = newDist * dist;
                // Fraction of the way from the object plane to the camera height: 1.5 / 25 = 0.06,
                // so a pointerX of 4 becomes 4 + (0 - 4) × 0.06 = 3.76.
                float percDist = (vect.y  - LEVEL_OBJECTS_CENTER_Y)/(LEVEL_DYNAMIC_CAMERA_FINAL_POS.y - LEVEL_OBJECTS_CENTER_Y);
                vect.x = pointerX + (LEVEL_DYNAMIC_CAMERA_FINAL_POS.x - pointerX) * percDist;
                vect.z = pointerZ + (LEVEL_DYNAMIC_CAMERA_FINAL_POS.z - pointerZ) * percDist;
                newHand = addNewHandArrow(vect, right ? model.EDirection.RIGHT : model.EDirection.LEFT, up ? model.EDirection.UP : model.EDirection.DOWN, GameFlow.LEVEL_CELL_SIZE * newDist, pointerType);
                // Scale grows with z: a pointerZ of 5 gives a factor of 1.25.
                newHand.localScale = newHand.localScale * (1.2f + pointerZ/100);
            }
        }

        return newHand;
    }

    /** Add a new gem tag for the gems button. */
    public static Transform addGemTag(Vector3 pos, Transform parent, string tag, int layer, int gems) {
        // Same as the prefixed overload, with an empty prefix.
        return addGemTag(pos, parent, tag, layer, gems, string.Empty);
    }
    
    /** Add a new gem tag for the gems button. */
    public static Transform addGemTag(Vector3 pos, Transform parent, string tag, int layer, int gems, string gemsPrefix) {
        if (gemTag == null) {
            gemTag = (Resources.Load("Prefabs/GemTag") as GameObject).transform;
        }
        Transform newItem = (Transform)UnityEngine.Object.Instantiate(gemTag, pos, Quaternion.identity);
        setLayer(newItem.gameObject, layer);
        newItem.parent = parent;
        MeshCollider c = newItem.GetComponent<MeshCollider>();
        if (c != null) {
            c.enabled = false;
        }
        newItem.gameObject.tag = tag;
        animateAndHideObject(newItem.gameObject, true, layer, true);

        ObjectNewLabel label = newItem.GetComponent<ObjectNewLabel>();
        if (label != null) {
            if (gemsPrefix != null && !string.Empty.Equals(gemsPrefix)) {
                label.setText("     " + gemsPrefix + gems.ToString());
            } else {
                label.setText("      " + gemsPrefix + gems.ToString());
            }
        }

        // The parent's SceneLevelMovableObject, when present, is marked blocked.
        if (parent != null) {
            SceneLevelMovableObject levelObject = parent.GetComponent<SceneLevelMovableObject>();
            if (levelObject != null) {
                levelObject.blocked = true;
            }
        }
        return newItem;
    }
    
    /** All camera transition change its hierarchy prefix. */
    public static void prepareTransitions(GameObject gameObject, bool toIgnore) {
        // Adds the "Ignore" prefix to every CameraTransition camera name, or strips it, without
        // doubling it. Example: "Main" becomes "IgnoreMain", and back to "Main".
        CameraTransition[] transitions = gameObject.GetComponents<CameraTransition>();
        if (transitions != null) {
            for (int i = 0; i < transitions.Length; i++) {
                if (toIgnore) {
                    if (!transitions[i].cameraName.StartsWith("Ignore")) {
                        transitions[i].cameraName = "Ignore" + transitions[i].cameraName;
                    }
                } else {
                    if (transitions[i].cameraName.StartsWith("Ignore")) {
                        transitions[i].cameraName = transitions[i].cameraName.Substring("Ignore".Length);
                    }
                }
            }
        }
    }
    public static void fillCameraPositionAndRotation(model.LevelObjectBall ball, Vector3 camPos, out Vector3 position, out Vector3 rotation, float ratio) {
        // Places the camera on the line from the ball toward camPos, ratio × LEVEL_CELL_SIZE from
        // the ball, facing the ball. Example: ball at the origin, camPos (0,0,-10), ratio 2 gives
        // (0, 0, -2 × LEVEL_CELL_SIZE) with rotation (0,0,0). MainObject must hold a
        // SceneLevelManager.
        SceneLevelManager manager = GameObject.Find("MainObject").GetComponent<SceneLevelManager>();
        Vector3 ballPos = manager.getPos(ball);
        Vector3 relative = camPos - ballPos;
        Vector3 newPos = ballPos + relative.normalized * ratio * GameFlow.LEVEL_CELL_SIZE;
        Vector3 newAngle = Quaternion.LookRotation(ballPos - newPos).eulerAngles;
        position.x = newPos.x;
        position.y = newPos.y;
        position.z = newPos.z;
        rotation.x = newAngle.x;
        rotation.y = newAngle.y;
        rotation.z = newAngle.z;
    }

    /** Compute the area of the first camera while the GUI remains at the same position. Visible area not the actual screen. Wing and pillar boxes can make this different. */
    public static Vector2 getScreenArea() {
        // Fits the camera aspect ratio inside the screen. Example: 1920×1080 with 4:3 gives a
        // required height of 1440, which is too tall, so the width shrinks to 1440. With a ratio
        // of 21:9 the height becomes about 823 instead.
        float guiWidth = Screen.width;
        float guiHeight = Screen.height;
        float ratio = CameraManager.getAspectRatio();
        float heightForWidth = guiWidth / ratio;
        if (heightForWidth > guiHeight) {
            guiWidth = guiHeight * ratio;
        } else if (heightForWidth < guiHeight) {
            guiHeight = heightForWidth;
        }
        return new Vector2(guiWidth, guiHeight);
    }
    
    /** Move a menu object to a new position and make it visible at this position. */
    public static int moveObject(Transform sceneObject, Vector3 startPos, Vector3 endPos, bool destroy, int newLayer) {
        // Sets the start position immediately, then reuses or adds a move animator. It is reset
        // before its fields are set, toward endPos with an optional layer change and destruction
        // at the end; it always returns 50.
        sceneObject.localPosition = startPos;
        ObjectAnimatorMoveTo animator = sceneObject.gameObject.GetComponent<ObjectAnimatorMoveTo>();
        if (animator == null) {
            animator = sceneObject.gameObject.AddComponent<ObjectAnimatorMoveTo>();
        }
        animator.reset();
        animator.destroy = destroy;
        animator.animationDelta = 20;
        animator.lastPos = endPos;
        animator.fastStart = true;
        animator.newLayer = newLayer;
        return 50;
    }
    
    /** Scale a menu object from a start scale to a new scale. */
    public static int scaleObject(Transform sceneObject, Vector3 startScale, Vector3 endScale) {
        // Same pattern as moveObject, for scale: it applies startScale, resets the animator,
        // targets endScale and always returns 50.
        sceneObject.localScale = startScale;
        ObjectAnimatorScaleTo animator = sceneObject.gameObject.GetComponent<ObjectAnimatorScaleTo>();
        if (animator == null) {
            animator = sceneObject.gameObject.AddComponent<ObjectAnimatorScaleTo>();
        }
        animator.reset();
        animator.animationDelta = 20;
        animator.lastScale = endScale;
        animator.fastStart = true;
        return 50;
    }

    public static void clearTips(string name) {
        // FindGameObjectsWithTag returns only active objects. Every listener whose root is named
        // differently from name, or every listener when name is null, has its ObjectBlocking
        // disabled; objects under a root named "HintObject" are always kept.
        GameObject[] allObjects = GameObject.FindGameObjectsWithTag("EventListener");
        foreach (GameObject obj in allObjects) {
            bool toChange = false;
            if (name == null) {
                toChange = true;
            } else if (!name.Equals(obj.transform.root.name)) {
                toChange = true;
            }
            if ("HintObject".Equals(obj.transform.root.name)) {
                toChange = false;
            }
            if (toChange) {
                ObjectBlocking blocking = obj.GetComponent<ObjectBlocking>();
                if (blocking != null) {
                    blocking.setEnabled(false);
                }
            }
        }
    }

    public static void changeButton(string name, GameAction action, bool ignoreTransitions) {
        // The named button must exist and carry a SceneObject; it gets the new action, and its
        // camera transitions are prefixed or restored.
        GameObject button = GameObject.Find(name);
        button.GetComponent<SceneObject>().action = action;
        prepareTransitions(button, ignoreTransitions);
    }
}
}
