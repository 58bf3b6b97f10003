/*
 * Builds the level map for the current pack when the scene wakes. Awake picks the pack, shows only
 * that pack's scenery group, lays out its fixed level spots, and draws three path dots for each
 * link in Levels.LEVELS_SEQUENCE. It then creates one button per spot, whose prefab, halo, click
 * action, camera transitions and stars depend on whether the level is enabled, finished or kept
 * for a future update. addPackLevels leaves lastButton and activeButton set, and Awake then uses
 * them to size and place the dynamic camera's scroll. Start plays the pack's music, and the first
 * Update marks the scene as loaded and starts the level-one hint hand.
 */
using model;
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace scene
{
    /// <summary>
    /// Scene behaviour for the levels menu; the public Transform fields are prefabs set in the
    /// Inspector and are only cloned with Instantiate, never placed directly.
    /// </summary>
    public class SceneLevelsManager : SceneLevelObjects
    {
        /// <summary>
        /// Hint key passed to addNewHandArrow when pack 1 adds its hand pointer at the first level
        /// button.
        /// </summary>
        public static readonly string HINT_CODE = "LMBP";

        /// <summary>
        /// buttonPlay is cloned for enabled levels, buttonLock for disabled levels and for levels
        /// kept for a future update.
        /// </summary>
        public Transform buttonPlay;
        public Transform buttonLock;

        /// <summary>
        /// One of these is cloned per star slot, the lit one for each star already earned on the
        /// level.
        /// </summary>
        public Transform starOn;
        public Transform starOff;

        /// <summary>
        /// Prefab for the path dots between linked levels, cloned by addDot at scale 0.35.
        /// </summary>
        public Transform dot;

        /// <summary>
        /// haloGreen marks enabled levels; haloWhite marks both locked and future-update levels.
        /// </summary>
        public Transform haloGreen;
        public Transform haloWhite;

        /// <summary>
        /// Base of the last spot in list order, overwritten on every pass of addPackLevels; its x
        /// sets the scroll range.
        /// </summary>
        private Transform lastButton;
        /// <summary>
        /// Base of the last enabled spot in list order; stays null when no spot is enabled, and
        /// then the camera's start position is left as it is.
        /// </summary>
        private Transform activeButton;

        /// <summary>
        /// Makes Update's setup run on the first frame only.
        /// </summary>
        private bool loaded;

        /// <summary>
        /// Pack id copied from GameFlow in Awake, with 0 read as pack 1; Start reads it again to
        /// choose the music.
        /// </summary>
        private int packId;

        private void Awake()
        {
            AdsManager.sceneAllowsBanner();
            AnalyticsEvents.OnAnalyticsEvent("LevelsMenu");

            GameFlow.resetLevel();

            Configs.loadItems(GameFlow.inventory, GameFlow.gemShop);
            SceneUtils.updateCoins(true, null, 0);

            // A pack id of 0 falls back to pack 1, so the scene opened with no pack chosen shows
            // the tutorial pack.
            packId = GameFlow.packId;
            if (packId == 0)
            {
                packId = 1;
            }

            if (packId < 1 && packId > 5) return;

            Configs.setCurrentPackId(packId);

            SceneObject sceneObject = GameObject.Find("MainObject").GetComponent<SceneObject>();
            sceneObject.refId = packId;

            //Enable pack levels
            SceneUtils.setLayer(GameObject.Find("ObjectsTutorial"), packId == 1 ? GameFlow.MAIN_LAYER : GameFlow.HIDDEN_LAYER);
            SceneUtils.setLayer(GameObject.Find("ObjectsFire"), packId == 2 ? GameFlow.MAIN_LAYER : GameFlow.HIDDEN_LAYER);
            SceneUtils.setLayer(GameObject.Find("ObjectsIce"), packId == 3 ? GameFlow.MAIN_LAYER : GameFlow.HIDDEN_LAYER);
            SceneUtils.setLayer(GameObject.Find("ObjectsLightning"), packId == 4 ? GameFlow.MAIN_LAYER : GameFlow.HIDDEN_LAYER);
            SceneUtils.setLayer(GameObject.Find("ObjectsWater"), packId == 5 ? GameFlow.MAIN_LAYER : GameFlow.HIDDEN_LAYER);

            if (Configs.getGemsWon() < 1)
            {
            }

            //By default there is no inventory otherwise we can give access to inventory.
            SceneUtils.enableGameObject(GameObject.Find("ButtonGemsShop"), false, true, false);
            // The gem shop button just above is always hidden; the inventory button appears only
            // once Configs reports the inventory as used.
            if (Configs.isInventoryUsed())
            {
                SceneUtils.enableGameObject(GameObject.Find("ButtonInventory"), true, true, true);
            }
            else
            {
                SceneUtils.enableGameObject(GameObject.Find("ButtonInventory"), false, true, false);
            }

            // Pack rows are zero-based, so pack 1 reads row 0. levelsSpots stays null for any id
            // outside 1 to 5.
            int[] levelIds = Levels.LEVELS_PACKS[packId - 1];
            //Each pack creates its scene from its own level spots
            List<LevelSpot> levelsSpots = null;
            if (packId == 1)
            {
                // Each getPackNSpots reads fixed indexes: pack 1 needs at least six level ids,
                // packs 2 to 5 at least nine.
                levelsSpots = getPack1Spots(levelIds);
            }
            else if (packId == 2)
            {
                levelsSpots = getPack2Spots(levelIds);
            }
            else if (packId == 3)
            {
                levelsSpots = getPack3Spots(levelIds);
            }
            else if (packId == 4)
            {
                levelsSpots = getPack4Spots(levelIds);
            }
            else if (packId == 5)
            {
                levelsSpots = getPack5Spots(levelIds);
            }

            // Dots are drawn for every link before any button exists; a null successor row means
            // the level has no outgoing link.
            foreach (int levelId in levelIds)
            {
                // Sequence rows are indexed by level id minus one, so level 7 reads row 6.
                int[] levelNexts = Levels.LEVELS_SEQUENCE[levelId - 1];
                if (levelNexts != null)
                {
                    foreach (int toLevelId in levelNexts)
                    {
                        // The successor id goes into the fromLevelId parameter and the current
                        // level into toLevelId, so the DOT_POS and DOT_RATIO fractions are
                        // measured from the successor's spot.
                        addPackDots(levelsSpots, toLevelId, levelId);
                    }
                }
            }

            // The returned transform is the first spot's base; pack 1 aims its hand hint at it by
            // name.
            Transform transformCam = addPackLevels(levelsSpots);

            // Each branch records the packs-menu hint for this pack as shown; only pack 1 also
            // adds a hand hint, pointing left and up at the first level button.
            if (packId == 1)
            {
                Configs.setMenuHintShowed(ScenePacksManager.HINT_CODE_TUTORIAL);
                SceneUtils.addNewHandArrow(HINT_CODE, transformCam.name, EDirection.LEFT, EDirection.UP, 1.4f, EPointerType.HAND);
            }
            else if (packId == 2)
            {
                Configs.setMenuHintShowed(ScenePacksManager.HINT_CODE_FIRE);
            }
            else if (packId == 3)
            {
                Configs.setMenuHintShowed(ScenePacksManager.HINT_CODE_ICE);
            }
            else if (packId == 4)
            {
                Configs.setMenuHintShowed(ScenePacksManager.HINT_CODE_LIGHTNING);
            }
            else if (packId == 5)
            {
                Configs.setMenuHintShowed(ScenePacksManager.HINT_CODE_WATER);
            }
            
            // If the last button lies at or beyond DYNAMIC_MAX_X, the map is wider than the view
            // and the dynamic camera may scroll; otherwise scroll settings stay as they are.
            float lastX = lastButton.transform.position.x;
            //Check if this is a dynamic scene
            if (lastX>= DYNAMIC_MAX_X)
            {
                GameObject goDyn = GameObject.Find("DynamicCamera");
                DynamicScene dyn = goDyn.GetComponent<DynamicScene>();
                if (dyn != null)
                {
                    // The scroll range is how far the last button lies past the view edge; for
                    // example, lastX 6 with DYNAMIC_MAX_X 4 gives scrollMaxX 2.
                    dyn.scrollMaxX = lastX - DYNAMIC_MAX_X;

                    if (activeButton != null) {
                        CameraTransitionZoom t = goDyn.GetComponent<CameraTransitionZoom>();
                        if (t != null)
                        {
                            float activeX = activeButton.transform.position.x;
                            // Only an active button right of x 0 moves the camera; its place along
                            // the map is scaled into the scroll range. Continuing the example,
                            // activeX 3 gives ratio 0.5, so the scroll and the zoom end position
                            // both start at x 1.
                            if (activeX > 0)
                            {
                                float ratio = activeX / lastX;

                                activeX = ratio * dyn.scrollMaxX;
                                t.endPosition = new Vector3(activeX, t.endPosition.y, t.endPosition.z);
                                dyn.scrollPosX = activeX;
                            }
                        }
                    }
                }
            }
        }

        private void Start()
        {
            // Unity runs Awake before Start, so packId is already set here. The ObjectsCommon
            // AudioSource is registered with GameManager before the pack's sound plays on it, and
            // any pack id outside 1 to 5 plays nothing.
            GameManager gameManager = GameManager.getGameManager();
            AudioSource audioSource = GameObject.Find("ObjectsCommon").GetComponent<AudioSource>();
            gameManager.addAudioSource(audioSource);
            if (packId == 1)
            {
                gameManager.PlaySound(GameSound.LEVEL_TUTORIAL, audioSource);
            }
            else if (packId == 2)
            {
                gameManager.PlaySound(GameSound.LEVEL_FIRE, audioSource);
            }
            else if (packId == 3)
            {
                gameManager.PlaySound(GameSound.LEVEL_ICE, audioSource);
            }
            else if (packId == 4)
            {
                gameManager.PlaySound(GameSound.LEVEL_LIGHTNING, audioSource);
            }
            else if (packId == 5)
            {
                gameManager.PlaySound(GameSound.LEVEL_WATER, audioSource);
            }
        }

        //Create the levels for a world. Returns the first scene camera position, this must be attached to the transitions
        private Transform addPackLevels(List<LevelSpot> levelsSpots)
        {
            Transform cameraTransform = null;
            GameObject animatorT = GameObject.Find("LevelAnim");

            for (int i = 0; i < levelsSpots.Count; i++)
            {
                LevelSpot levelSpot = levelsSpots[i];
                int levelId = levelSpot.getLevelId();

                // Future-update levels take the lock prefab, a white halo, a BlockedObject clone
                // one unit above, and the not-available prompt action, even when the level is
                // enabled.
                bool availableInFutureUpdate = Levels.onlyAvailableInFutureUpdate(levelId);

                float x = levelSpot.getX();
                float y = levelSpot.getY();
                Vector3 posSceneCenter = new Vector3(x, 0, y);

                // An empty base object carries each button; the map's y goes into world z, so the
                // map lies flat on the XZ plane.
                Transform base1 = new GameObject().transform;
                base1.position = posSceneCenter;

                Transform t = Instantiate(availableInFutureUpdate || !levelSpot.isEnabled() ? buttonLock : buttonPlay);
                t.localScale = new Vector3(SPOT_SIZE, SPOT_SIZE, SPOT_SIZE);
                
                // For level id 7 the base is named "Level7Button"; this name is what the pack 1
                // hand hint targets.
                base1.name = "Level" + levelSpot.getLevelId() + "Button";

                // Parenting and then zeroing the local position centers the cloned button on its
                // base.
                t.parent = base1;
                t.localPosition = Vector3.zero;

                SceneUtils.setLayer(base1.gameObject, GameFlow.DYNAMIC_LAYER);

                if (cameraTransform == null)
                {
                    cameraTransform = base1;//The first node has the camera position
                }

                lastButton = base1;

                // The collider and SceneObject sit on the base, so clicks reach the base. The
                // action starts as EMPTY and each branch overwrites it, except the plain locked
                // branch, which keeps EMPTY.
                SphereCollider spColider = base1.gameObject.AddComponent<SphereCollider>();
                spColider.radius = 0.8f;

                SceneObject so = base1.gameObject.AddComponent<SceneObject>();
                so.action = GameAction.EMPTY;
                so.sound = GameSound.BUTTON_NORMAL;

                ObjectHalo objectHalo = t.gameObject.AddComponent<ObjectHalo>();

                if (availableInFutureUpdate)
                {
                    objectHalo.halo = haloWhite;

                    // The BlockedObject template is found by name in the scene and cloned, so it
                    // must exist and be active.
                    GameObject prefab = GameObject.Find("BlockedObject");
                    GameObject go = Instantiate(prefab);
                    go.transform.position = posSceneCenter + new Vector3(0, 1, 0);

                    SceneUtils.setLayer(go, GameFlow.DYNAMIC_LAYER);

                    base1.GetComponent<SceneObject>().action = GameAction.SHOW_NOT_AVAILABLE_PROMPT;
                }
                else if (levelSpot.isEnabled())
                {
                    objectHalo.halo = haloGreen;
                    // Later enabled spots overwrite this, so activeButton ends as the last enabled
                    // spot in list order.
                    activeButton = base1;
                    // The level animation marker sits 0.1 below each unfinished enabled level; as
                    // the loop overwrites it, it ends at the last such spot in list order.
                    if (!Configs.isLevelFinished(levelSpot.getLevelId()))
                    {
                        animatorT.transform.position = base1.position + new Vector3(0, -0.1f, 0);
                        SceneUtils.setLayer(animatorT, GameFlow.DYNAMIC_LAYER);
                    }
                    so.refId = levelSpot.getLevelId();

                    ObjectAnimatorRotate oar = t.gameObject.AddComponent<ObjectAnimatorRotate>();
                    // Neighbouring buttons spin in opposite directions: even list indexes at +5,
                    // odd at -5.
                    oar.animationDelta = i % 2 == 0 ? 5 : -5;
                    oar.rotateAxis = SceneAxis.Y;

                    // Three disabled transitions (main, dynamic and inventory cameras) all end two
                    // units above the base; the orthographic one also shrinks the view size to
                    // 0.5.
                    CameraTransitionZoom trans = base1.gameObject.AddComponent<CameraTransitionZoom>();
                    trans.cameraName = "MainCamera";
                    trans.animationDelta = 20;
                    trans.enabled = false; //controlled by anim
                    trans.endPosition = base1.position + new Vector3(0, 2, 0);

                    trans = base1.gameObject.AddComponent<CameraTransitionZoom>();
                    trans.cameraName = "DynamicCamera";
                    trans.animationDelta = 20;
                    trans.enabled = false; //controlled by anim
                    trans.endPosition = base1.position + new Vector3(0, 2, 0);

                    CameraTransitionZoomOrtho trans2 = base1.gameObject.AddComponent<CameraTransitionZoomOrtho>();
                    trans2.cameraName = "InventoryCamera";
                    trans2.animationDelta = 20;
                    trans2.enabled = false; //controlled by anim
                    trans2.endPosition = base1.position + new Vector3(0, 2, 0);
                    trans2.endSize = (float)0.5;

                    // Star size, borders and gap are fixed fractions of SPOT_SIZE, so the stars
                    // scale with the button.
                    float starSize = SPOT_SIZE * STARS_PARENT_REL_SIZE;
                    float starBorderX = SPOT_SIZE * STARS_PARENT_REL_BORDER_X;
                    float starBorderY = SPOT_SIZE * STARS_PARENT_REL_BORDER_Y;
                    float starGapX = SPOT_SIZE * STARS_PARENT_REL_X_GAP;

                    // A result of 0 from addLevelButtonInfo selects LEVEL_LOAD; any other result
                    // gives the locked prompt action, prepares the base's transitions and hides
                    // the stars.
                    bool finished = addLevelButtonInfo(levelSpot.getLevelId(), base1, GameFlow.DYNAMIC_LAYER) == 0;
                    if (!finished)
                    {
                        so.action = GameAction.SHOW_LEVEL_LOCKED_PROMPT;
                        SceneUtils.prepareTransitions(base1.gameObject, true);
                    }
                    else
                    {
                        so.action = GameAction.LEVEL_LOAD;
                    }
                    int starCount = Configs.getLevelFinishedStarsCount(levelSpot.getLevelId());

                    // Three star slots are always created; only their prefab and visibility
                    // change.
                    for (int i2 = 0; i2 < 3; i2++)
                    {
                        // Stars are right-aligned in the spot's corner: slot 2 sits half a star
                        // inside the right border, and each lower slot moves left by starSize plus
                        // starGapX, so slot 0 is leftmost. The y offset puts the row near the
                        // spot's negative-z edge.
                        float posStarCenterX = x + (SPOT_SIZE / 2 - starBorderX - (starSize * (3 - i2)) - (starGapX * (2 - i2)) + (starSize / 2));
                        float posStarCenterY = y - (SPOT_SIZE / 2 - starBorderY - (starSize / 2));

                        // With starCount 2, slots 0 and 1 are lit and slot 2 is not; a count of 0
                        // lights none.
                        bool starOnActive = starCount > i2;

                        Transform t2 = Instantiate(starOnActive ? starOn : starOff);

                        t2.position = new Vector3(posStarCenterX, STAR_POS_Z, posStarCenterY);
                        t2.localScale = new Vector3(starSize * STAR_SIZE, starSize * STAR_SIZE, starSize * STAR_SIZE);

                        t2.parent = base1;

                        SceneUtils.setLayer(t2.gameObject, GameFlow.DYNAMIC_LAYER);

                        if (starOnActive)
                        {
                            //Animate stars
                            ObjectAnimatorRotate oar2 = t2.gameObject.AddComponent<ObjectAnimatorRotate>();
                            // Spin direction follows the parity of slot plus spot index, so stars
                            // alternate both within a row and between neighbouring spots.
                            oar2.animationDelta = ((i2 + i) % 2 == 0 ? 10 : -10);
                            oar2.rotateAxis = SceneAxis.Y;
                        }

                        if (!finished)
                        {
                            SceneUtils.setLayer(t2.gameObject, GameFlow.HIDDEN_LAYER);
                        }
                    }
                }
                else
                {
                    // Plain locked levels get a white halo, a slow ±2 spin and a LEVEL_LOCKED tip;
                    // the tip takes the base's name.
                    objectHalo.halo = haloWhite;

                    ObjectAnimatorRotate oar = t.gameObject.AddComponent<ObjectAnimatorRotate>();
                    oar.animationDelta = i % 2 == 0 ? 2 : -2;
                    oar.rotateAxis = SceneAxis.Y;

                    Transform t2 = SceneUtils.addTip(base1, "LEVEL_LOCKED", ETipType.UNAVAILABLE);
                    t2.name = base1.name;
                }
            }

            return cameraTransform;
        }

        // Update is called once per frame
        private void Update()
        {
            // This runs on the first frame, after every Awake and Start, so the hint objects made
            // in Awake already exist when they are looked up.
            if (!loaded)
            {
                GameFlow.SceneLoaded();
                loaded = true;

                //The initial level1 arrow hint
                GameObject go = GameObject.Find("Level1ButtonHintHand");
                if (go != null)
                {
                    ObjectBlocking animator = go.GetComponent<ObjectBlocking>();
                    animator.setEnabled(true);
                }
            }
        }

        /*
         * Adds the dots of the path between two levels
         */
        private void addPackDots(List<LevelSpot> levelsSpots, int fromLevelId, int toLevelId)
        {
            LevelSpot fromLevelSpot = null;
            LevelSpot toLevelSpot = null; 

            // Linear scan. Both ids must be in the list, or a spot stays null and the getX calls
            // below throw; the else-if means a spot matching fromLevelId is never also taken as
            // toLevelId.
            for(int i=0; i<levelsSpots.Count; i++)
            {
                LevelSpot levelSpot = levelsSpots[i];
                if (levelSpot.getLevelId() == fromLevelId)
                {
                    fromLevelSpot = levelSpot;
                }
                else if (levelSpot.getLevelId() == toLevelId)
                {
                    toLevelSpot = levelSpot;
                }
            }

            // Dots lie on the straight line between spots at the DOT_POS fractions; for example,
            // spots at x 0 and x 3 with a fraction of 0.25 put a dot at x 0.75.
            float xGap = toLevelSpot.getX() - fromLevelSpot.getX();
            float yGap = toLevelSpot.getY() - fromLevelSpot.getY();

            int animationStep = fromLevelSpot.getAnimationStep(); 
            int animationStepTo = toLevelSpot.getAnimationStep(); 
            // Animation steps are interpolated the same way and truncated by the int cast; steps 0
            // and 500 at a ratio of 0.25 give 125.
            float animationStepRes = animationStepTo - animationStep;

            //Dont move if all the dots are disabled
            bool notMove = !fromLevelSpot.isEnabled() && !toLevelSpot.isEnabled();

            // The first dot gets 0.3 when the from spot is enabled, the middle dot 0.1 when both
            // are enabled or 0.2 when only one is, and the last dot 0.3 when the to spot is
            // enabled; all three are 0 when neither is enabled.
            float ratioAnimation = notMove ? 0 : fromLevelSpot.isEnabled() ? (float)0.3 : 0;
            float x = fromLevelSpot.getX() + xGap * DOT_POS1;
            float y = fromLevelSpot.getY() + yGap * DOT_POS1;
            int animationStep2 = (int)(animationStep + animationStepRes * DOT_RATIO1);

            addDot(x, y, animationStep2, ratioAnimation);

            ratioAnimation = notMove ? 0 : (fromLevelSpot.isEnabled() && toLevelSpot.isEnabled()) ? (float)0.1 : (float)0.2;
            x = fromLevelSpot.getX() + xGap * DOT_POS2;
            y = fromLevelSpot.getY() + yGap * DOT_POS2;
            animationStep2 = (int)(animationStep + animationStepRes * DOT_RATIO2);
            
            addDot(x, y, animationStep2, ratioAnimation);

            ratioAnimation = notMove ? 0 : toLevelSpot.isEnabled() ? (float)0.3 : 0;
            x = fromLevelSpot.getX() + xGap * DOT_POS3;
            y = fromLevelSpot.getY() + yGap * DOT_POS3;
            animationStep2 = (int)(animationStep + animationStepRes * DOT_RATIO3);
            
            addDot(x, y, animationStep2, ratioAnimation);
        }

        private void addDot(float x, float y, int animationStep, float animationRatio)
        {
            // Dots are placed at (x, 0, y) on the flat map at a fixed scale and sit on the dynamic
            // layer, so they scroll with the buttons.
            Vector3 pos = new Vector3(x, 0, y);
            Transform t2 = Instantiate(dot);
            t2.position = pos;
            t2.localScale = new Vector3(0.35f, 0.35f, 0.35f);

            SceneUtils.setLayer(t2.gameObject, GameFlow.DYNAMIC_LAYER);
        }

        private List<LevelSpot> getPack1Spots(int[] levels)
        {
            // Six spots in level order, with animation steps alternating 0 and 500; OFFSET_X
            // shifts every x right, so the first spot lands at -4.2 + 0.5 = -3.7.
            const float OFFSET_X = (float)0.5;//The offset works to move the scene to position [0,0] +- margin on scene

            List<LevelSpot> spotLevels = new List<LevelSpot>();
            spotLevels.Add(new LevelSpot(levels[0], (float) -4.2 + OFFSET_X, (float)0.85, 0));
            spotLevels.Add(new LevelSpot(levels[1], (float) -2.7 + OFFSET_X, (float) -1.07, 500));
            spotLevels.Add(new LevelSpot(levels[2], (float) -0.9 + OFFSET_X, (float)0.5, 0));
            spotLevels.Add(new LevelSpot(levels[3], (float)2 + OFFSET_X, (float)0.7, 500));
            spotLevels.Add(new LevelSpot(levels[4], (float)0.4 + OFFSET_X, (float) -1.26, 0));
            spotLevels.Add(new LevelSpot(levels[5], (float)3.2 + OFFSET_X, (float) -1.31, 500));
            return spotLevels;
        }

        /// <summary>
        /// Nine spots for pack 2; this layout zigzags above and below the centre line, and only its
        /// last two spots share step 500.
        /// </summary>
        private List<LevelSpot> getPack2Spots(int[] levels)
        {
            const float OFFSET_X = (float)0.5;//The offset works to move the scene to position [0,0] +- margin on scene

            List<LevelSpot> spotLevels = new List<LevelSpot>();
            spotLevels.Add(new LevelSpot(levels[0], (float) -4.3 + OFFSET_X, (float)-1.05, 0));
            spotLevels.Add(new LevelSpot(levels[1], (float) -3.7 + OFFSET_X, (float) 1.07, 500));
            spotLevels.Add(new LevelSpot(levels[2], (float) -1 + OFFSET_X, (float)0.6, 0));
            spotLevels.Add(new LevelSpot(levels[3], (float) -2.1 + OFFSET_X, (float) -1.4, 500));
            spotLevels.Add(new LevelSpot(levels[4], (float)0.4 + OFFSET_X, (float) -1.26, 0));
            spotLevels.Add(new LevelSpot(levels[5], (float)1.2 + OFFSET_X, (float) .81, 500));
            spotLevels.Add(new LevelSpot(levels[6], (float)2.5 + OFFSET_X, (float) -1, 0));
            spotLevels.Add(new LevelSpot(levels[7], (float)3.8 + OFFSET_X, (float) 0.9, 500));
            spotLevels.Add(new LevelSpot(levels[8], (float)4.5 + OFFSET_X, (float) -0.9, 500));
            return spotLevels;
        }

        /// <summary>
        /// Nine spots for pack 3; pack 4 and pack 5 use exactly the same coordinates and steps.
        /// </summary>
        private List<LevelSpot> getPack3Spots(int[] levels)
        {
            const float OFFSET_X = (float)0.5;//The offset works to move the scene to position [0,0] +- margin on scene

            List<LevelSpot> spotLevels = new List<LevelSpot>();
            spotLevels.Add(new LevelSpot(levels[0], (float) -4 + OFFSET_X, (float) -0.9, 0));
            spotLevels.Add(new LevelSpot(levels[1], (float) -2.7 + OFFSET_X, (float)0.9, 500));
            spotLevels.Add(new LevelSpot(levels[2], (float) -.5 + OFFSET_X, (float)0.6, 0));
            spotLevels.Add(new LevelSpot(levels[3], (float) -1.5 + OFFSET_X, (float) -1.2, 500));
            spotLevels.Add(new LevelSpot(levels[4], (float)1 + OFFSET_X, (float) -1.1, 0));
            spotLevels.Add(new LevelSpot(levels[5], (float)1.7 + OFFSET_X, (float) 0.85, 500));
            spotLevels.Add(new LevelSpot(levels[6], (float)3.3 + OFFSET_X, (float) -1.1, 0));
            spotLevels.Add(new LevelSpot(levels[7], (float)4.5 + OFFSET_X, (float)0.9, 500));
            spotLevels.Add(new LevelSpot(levels[8], (float)5.5 + OFFSET_X, (float) -1, 500));
            return spotLevels;
        }

        private List<LevelSpot> getPack4Spots(int[] levels)
        {
            const float OFFSET_X = (float)0.5;//The offset works to move the scene to position [0,0] +- margin on scene

            List<LevelSpot> spotLevels = new List<LevelSpot>();
            spotLevels.Add(new LevelSpot(levels[0], (float) -4 + OFFSET_X, (float) -0.9, 0));
            spotLevels.Add(new LevelSpot(levels[1], (float) -2.7 + OFFSET_X, (float)0.9, 500));
            spotLevels.Add(new LevelSpot(levels[2], (float) -.5 + OFFSET_X, (float)0.6, 0));
            spotLevels.Add(new LevelSpot(levels[3], (float) -1.5 + OFFSET_X, (float) -1.2, 500));
            spotLevels.Add(new LevelSpot(levels[4], (float)1 + OFFSET_X, (float) -1.1, 0));
            spotLevels.Add(new LevelSpot(levels[5], (float)1.7 + OFFSET_X, (float) 0.85, 500));
            spotLevels.Add(new LevelSpot(levels[6], (float)3.3 + OFFSET_X, (float) -1.1, 0));
            spotLevels.Add(new LevelSpot(levels[7], (float)4.5 + OFFSET_X, (float)0.9, 500));
            spotLevels.Add(new LevelSpot(levels[8], (float)5.5 + OFFSET_X, (float) -1, 500));
            return spotLevels;
        }

        private List<LevelSpot> getPack5Spots(int[] levels)
        {
            const float OFFSET_X = (float)0.5;//The offset works to move the scene to position [0,0] +- margin on scene

            List<LevelSpot> spotLevels = new List<LevelSpot>();
            spotLevels.Add(new LevelSpot(levels[0], (float) -4 + OFFSET_X, (float) -0.9, 0));
            spotLevels.Add(new LevelSpot(levels[1], (float) -2.7 + OFFSET_X, (float)0.9, 500));
            spotLevels.Add(new LevelSpot(levels[2], (float) -.5 + OFFSET_X, (float)0.6, 0));
            spotLevels.Add(new LevelSpot(levels[3], (float) -1.5 + OFFSET_X, (float) -1.2, 500));
            spotLevels.Add(new LevelSpot(levels[4], (float)1 + OFFSET_X, (float) -1.1, 0));
            spotLevels.Add(new LevelSpot(levels[5], (float)1.7 + OFFSET_X, (float) 0.85, 500));
            spotLevels.Add(new LevelSpot(levels[6], (float)3.3 + OFFSET_X, (float) -1.1, 0));
            spotLevels.Add(new LevelSpot(levels[7], (float)4.5 + OFFSET_X, (float)0.9, 500));
            spotLevels.Add(new LevelSpot(levels[8], (float)5.5 + OFFSET_X, (float) -1, 500));
            return spotLevels;
        }

        /// <summary>
        /// One level's place on the map, its path animation step and its id. enabled is read once
        /// from Levels.isLevelEnabled at construction, so it holds the state at the moment the
        /// scene is built.
        /// </summary>
        private class LevelSpot
        {
            private readonly float x;
            private readonly float y;
            private readonly int animationStep;
            private readonly int levelId;
            private bool enabled;

            internal LevelSpot(int levelId, float x, float y, int animationStep)
            {
                this.levelId = levelId;
                this.x = x;
                this.y = y;
                this.animationStep = animationStep;

                setEnabled(Levels.isLevelEnabled(levelId));
            }

            internal float getX()
            {
                return x;
            }

            internal float getY()
            {
                return y;
            }

            internal int getAnimationStep()
            {
                return animationStep;
            }

            internal bool isEnabled()
            {
                return enabled;
            }

            internal void setEnabled(bool enabled)
            {
                this.enabled = enabled;
            }

            internal int getLevelId()
            {
                return levelId;
            }
        }
    }
}
