/*
 * Builds the Unity scene for one puzzle level and keeps it in step with the level model while it
 * is played. Awake gets the Level from LevelFactory and picks an environment theme. loadResources
 * then preloads each prefab and material the level, toolbar and inventory will need, and Awake
 * uses those templates to place the border, floor tiles, level objects, path markers, tip labels,
 * toolbar boxes and inventory boxes. The templates live in fields that stay null until their
 * object type is met, so instantiateSceneObject only works for types that loadResources saw first.
 * The same instantiation step fills the roofs, nearObjects, balls and inventoryObjects
 * dictionaries, and the model event handlers wired in Awake use them to find the Transform for a
 * model object. The public refresh, animate and update methods let other scene code repaint single
 * objects, the star counter and the hint animations later.
 */
using model;
using System.Collections.Generic;
using UnityEngine;

namespace scene {

    /// <summary>
    /// Scene component that owns the level's visual objects. It is looked up by other code on the
    /// GameObject named MainObject, as OnNewObjectAdded and OnBallStatusChanged do, so there should
    /// be exactly one active instance per level scene.
    /// </summary>
    public class SceneLevelManager : SceneLevelObjects {

        public static readonly int PLAY_FAST_PAUSE_BUTTONS_BUSY_STEPS = 35;

        // level rotation
        private static readonly Quaternion FLOOR_ROTATION = Quaternion.Euler(new Vector3(90, 0, 0));

        // box inventory size
        private static readonly float BOX_SCALE = 1.30f;
        private static readonly float BOX_BACK_WIDTH_RATIO = 1.55f;

        // arrow positions
        private static readonly float ARROW_ELEMENT_HEIGHT_ACTIVE = -0.15f;
        private static readonly float ARROW_ELEMENT_ACTIVE_SCALE = 2.8f;

        // SOUNDS
        private static readonly float SOUND_MAX_DISTANCE = 9;
        private static readonly float SOUND_MIN_DISTANCE = 1;
        private static readonly float SOUND_MAX_DISTANCE_NEAR = 4;
        private static readonly float SOUND_MIN_DISTANCE_NEAR = 0;
        /// <summary>
        /// Gates both the loading of the path halo prefabs in loadResources and the drawing of path
        /// markers in Awake; with false, no path points are created.
        /// </summary>
        private static readonly bool SHOW_PATHS = true;
        public Transform objectBox;
        /// <summary>
        /// Templates from here down to rain are filled by loadResources and loadResource with
        /// Resources.Load and are only copied with Object.Instantiate. Most are loaded only when a
        /// matching object exists, so their null state tells which object types this level
        /// contains. The exception is dirInverterEffect, which holds a live scene instance, not a
        /// template.
        /// </summary>
        private Transform objectBoxToolbar;
        private Transform objectBoxInventory;
        private Transform ball;
        private Transform ballFailEffect;
        private Transform enemy;
        private Transform block;
        private Transform blockGroup;
        private Transform refill;
        private Transform refillEffect;
        private Transform refillEffectSmall;
        private Transform refillEffectActivated;
        private Transform blockEnergy;
        private Material blockEnergy1;
        private Material blockEnergy2;
        private Material blockEnergy3;
        private Transform blockEnergyEffect;
        private Transform doorGold;
        private Transform doorSilver;
        private Transform doorBronze;
        private Transform blockRemovedEffect;
        private Transform floor;
        /// <summary>
        /// Six floor textures for the current theme, filled by loadResourcesTheme. Awake picks one
        /// at random for each plain floor cell.
        /// </summary>
        private Texture[] floorTex;
        private Transform dirInverterEffect;
        private Transform spot;
        private Material spotDisabled;
        private Material spotEnabled;
        private Transform spotEnabledEffect;
        private Transform spotBomb;
        private Material spotBomb1;
        private Material spotBomb2;
        private Transform star;
        private Material starOn;
        private Transform magnetEffect;
        private Transform teleport;
        private Transform arrow;
        private Transform arrow1;
        private Transform arrow2;
        private Transform explosion1;
        private Transform blockEffect;
        private Transform switchEffect;
        private Transform spotEffect;
        private Transform inventoryEffect;
        private Transform arrowEffect;
        private Transform haloPoint;
        private Transform haloPointDisabled;
        private Transform mine;
        private Transform levelBorder;
        private Material levelBorderMat;
        private Transform energy1;
        private Transform energy2;
        private Transform energy3;
        private Transform switchObj;
        private Transform removerObject;
        private Transform removerEffectOn;
        private Material blueMaterial;
        private Material greenMaterial;
        private Material redMaterial;
        private Transform haloGreen;
        private Transform haloBlue;
        private Transform fog;
        /// <summary>
        /// Environment enum picked in Awake. It selects the floor textures and border material in
        /// loadResources and is not to be confused with the local int theme in Awake, which holds
        /// the raw pack id.
        /// </summary>
        private EEnvironmentType theme;
        private Transform focusAnimation;
        private Transform pickAnimation;
        private Transform gemTag;
        private Transform fire;
        private Transform ice;
        private Transform snow;
        private Transform lightning;
        private Transform water;
        private Transform water2;
        private Transform rain;
        /// <summary>
        /// Maps each roof model to its fog effect instance. It is filled when a ROOF is
        /// instantiated and read by OnBallNearFarRoof to switch that fog's particles on or off.
        /// </summary>
        private IDictionary<LevelObjectRoof, Transform> roofs;
        /// <summary>
        /// Holds only stars and coins instantiated while the current inventory object is a magnet.
        /// OnBallNearObject uses it to find the effect that flies to the ball.
        /// </summary>
        private IDictionary<LevelObject, Transform> nearObjects;
        /// <summary>
        /// Maps ball models to the raw ball instance, whose parent is the ball holder and whose
        /// grandparent is the root object. OnBallStatusChanged and OnBallNearObject walk this
        /// hierarchy.
        /// </summary>
        private IDictionary<LevelObjectBall, Transform> balls;
        /// <summary>
        /// Maps inventory models to the box Transform built for them in Awake, so
        /// OnInventoryObjectActivaded can animate the right box.
        /// </summary>
        private IDictionary<LevelObject, Transform> inventoryObjects;
        /// <summary>
        /// Stars already saved for this level when the scene opened. UpdateStars counts from here
        /// and adds the stars picked up in this run.
        /// </summary>
        private int starsOnLoad;
        /// <summary>
        /// Star total shown by the previous UpdateStars call. A larger new total is what triggers
        /// the star slot's child effect.
        /// </summary>
        private int lastStars;
        private Level level;
        /// <summary>
        /// Set by the first Update so that GameFlow.SceneLoaded is reported only once per scene.
        /// </summary>
        private bool loaded;
        /// <summary>
        /// Counts tips whose start event is SCENE_LOAD or SKIP_UNTIL_LEVEL_START. Only the first of
        /// them gets to move when the level loads.
        /// </summary>
        private int tipsSceneLoad = 0;
        /// <summary>
        /// First BALL scene object created in Awake. The level light is attached to it, the
        /// direction-inverter effect is placed above it, and moreLight reads its position.
        /// </summary>
        private Transform mainBallObj = null;
        // nextLevelGemsNeeded for button NEXT and ButtonGems
        private int nextLevelGemsNeeded;
        /// <summary>
        /// Only stored and returned through the accessors at the end of the class.
        /// </summary>
        private bool ignoreNextLevelPrompt;
        /// <summary>
        /// Assigned in Awake from level.hasEnergyObjects before any ball is instantiated, because
        /// refreshBall reads it while the ball is being built.
        /// </summary>
        private bool showBallEnergy = true;

        /// <summary>
        /// Preloads every template the scene will instantiate. Theme assets come first, then
        /// objects any level uses, then toolbar items, inventory extras and level objects, the last
        /// two through loadResource. It must run after level and theme are set and before any
        /// instantiateSceneObject call.
        /// </summary>
        private void loadResources() {
            // Timing mark. A matching saveTime closes this method, and Awake places more marks
            // around the whole scene build.
            GameFlow.saveTime();

            levelBorder = (Resources.Load("Prefabs/LevelBorder") as GameObject).transform;
            floor = (Resources.Load("Prefabs/LevelObjectFloor") as GameObject).transform;
            // Only these five themes assign floorTex and levelBorderMat. Floor generation in Awake
            // indexes floorTex, so theme has to be one of them by the time Awake builds the floor.
            if (theme == EEnvironmentType.TUTORIAL) {
                floorTex = loadResourcesTheme("Tutorial");
                levelBorderMat = Resources.Load("Materials/LevelBorderTutorial") as Material;
            } else if (theme == EEnvironmentType.FIRE) {
                floorTex = loadResourcesTheme("Fire");
                levelBorderMat = Resources.Load("Materials/LevelBorderFire") as Material;
            } else if (theme == EEnvironmentType.ICE) {
                floorTex = loadResourcesTheme("Ice");
                levelBorderMat = Resources.Load("Materials/LevelBorderIce") as Material;
            } else if (theme == EEnvironmentType.LIGHTNING) {
                floorTex = loadResourcesTheme("Lightning");
                levelBorderMat = Resources.Load("Materials/LevelBorderLightning") as Material;
            } else if (theme == EEnvironmentType.WATER) {
                floorTex = loadResourcesTheme("Water");
                levelBorderMat = Resources.Load("Materials/LevelBorderWater") as Material;
            }

            // single objects
            ball = (Resources.Load("Prefabs/MainChar") as GameObject).transform;
            explosion1 = (Resources.Load("ParticleEffects/Explosion") as GameObject).transform;
            ballFailEffect = (Resources.Load("ParticleEffects/BallFailEffect") as GameObject).transform;
            enemy = (Resources.Load("Prefabs/Enemy") as GameObject).transform;

            spotBomb = (Resources.Load("Prefabs/LevelObjectSpotBomb") as GameObject).transform;
            spotBomb1 = Resources.Load("Materials/LevelSpotBomb1") as Material;
            spotBomb2 = Resources.Load("Materials/LevelSpotBomb2") as Material;

            star = (Resources.Load("Prefabs/ObjectStarOn") as GameObject).transform;
            starOn = Resources.Load("Materials/ObjectStarOn") as Material;
            // Both fields get the same Spark effect. pickAnimation decorates pickups in the level,
            // while focusAnimation marks empty star slots in UpdateStars.
            pickAnimation = (Resources.Load("ParticleEffects/Spark") as GameObject).transform;
            focusAnimation = (Resources.Load("ParticleEffects/Spark") as GameObject).transform;
            haloGreen = (Resources.Load("Prefabs/ObjectHaloGreen") as GameObject).transform;

            // The inventory box prefab is always loaded, since ShowLevelEndOKNewObjects builds
            // inventory boxes at level end even when the inventory starts empty.
            objectBoxInventory = (Resources.Load("Prefabs/LevelObjectBoxInventory") as GameObject).transform;

            // The toolbar box prefab and blue halo are loaded only when the toolbar has at least
            // one item. The toolbar loop in Awake is the only user of both, and it does nothing
            // for an empty list.
            if (level.getToolbar() != null && level.getToolbar().getItems() != null && level.getToolbar().getItems().Count > 0) {
                // items from the Toolbar
                objectBoxToolbar = (Resources.Load("Prefabs/LevelObjectBoxToolbar") as GameObject).transform;
                haloBlue = (Resources.Load("Prefabs/ObjectHaloBlue2") as GameObject).transform;
                foreach (LevelObject levelObject in level.getToolbar().getItems()) {
                    loadResource(levelObject);
                }
            }

            LevelObjectBall firstBall = level.getLevelObjectsBalls()[0];

            // level objects in Inventory
            IList<LevelObject> currentInventoryObjects = level.getInventory().getCurrentObjects();
            if (currentInventoryObjects.Count > 0) {
                inventoryEffect = (Resources.Load("ParticleEffects/InventoryEffect") as GameObject).transform;
                foreach (LevelObject levelObject in currentInventoryObjects) {
                    // magnetEffect is later copied under every star and coin when the inventory's
                    // current object is a magnet, so it must be loaded here before the level
                    // objects are placed.
                    if (levelObject.getType() == ELevelObjectType.MAGNET && magnetEffect == null) {
                        magnetEffect = (Resources.Load("ParticleEffects/StarGrabbedEffect") as GameObject).transform;
                    }
                    if (levelObject.getType() == ELevelObjectType.DIRECTION_INVERTER && dirInverterEffect == null) {
                        // Instantiated at once instead of stored as a template, so exactly one
                        // inverter effect exists in the scene. Awake later scales it, adds
                        // rotation and places it above the main ball, and refreshBallDirInverted
                        // animates this same instance.
                        dirInverterEffect = Object.Instantiate(dirInverterObj);
                    }
                }
            }

            // level objects in Level
            IList<LevelObject> levelObjects = level.getLevelObjects();
            foreach (LevelObject levelObject in levelObjects) {
                // Each halo type is loaded the first time a path of that state is seen. Active
                // paths need the gray halo and inactive ones the white halo. A level with both
                // kinds loads both, because the else-if still runs when haloPoint is already set.
                if (SHOW_PATHS && levelObject.getPath() != null) {
                    if (haloPoint == null && levelObject.getPath().isActive()) {
                        haloPoint = (Resources.Load("Prefabs/ObjectHaloGray") as GameObject).transform;
                    } else if (haloPointDisabled == null && !levelObject.getPath().isActive()) {
                        haloPointDisabled = (Resources.Load("Prefabs/ObjectHaloWhite") as GameObject).transform;
                    }
                }
                loadResource(levelObject);
            }

            GameFlow.saveTime();
        }

        /// <summary>
        /// Loads, at most once, the templates one model object needs, chosen by its type. It is
        /// called for toolbar items and level objects. Every branch checks its field for null
        /// first, so many objects of one type cost one Resources.Load. Some templates are shared:
        /// blockRemovedEffect serves doors and energy blocks, and the energy1..3 trio serves mines,
        /// fire, ice, lightning and water.
        /// </summary>
        private void loadResource(LevelObject obj) {
            if (obj.getType() == ELevelObjectType.BLOCK
                || obj.getType() == ELevelObjectType.MOVABLE_BLOCK
            ) {
                // Grouped blocks (groupId above 0) use the group prefab plus the block effect, and
                // ungrouped ones use the plain block. This is the same split
                // instantiateSceneObject makes when choosing the prefab.
                if (obj.getGroupId() > 0) {
                    if (blockGroup == null) {
                        blockGroup = (Resources.Load("Prefabs/LevelObjectBlockGroup") as GameObject).transform;
                        blockEffect = (Resources.Load("ParticleEffects/BlockEffect") as GameObject).transform;
                    }
                } else if (block == null) {
                    block = (Resources.Load("Prefabs/LevelObjectBlock") as GameObject).transform;
                }
            } else if (obj.getType() == ELevelObjectType.DOOR) {
                if (blockRemovedEffect == null) {
                    blockRemovedEffect = (Resources.Load("ParticleEffects/DoorEffect") as GameObject).transform;
                }
                // Only GOLD, SILVER and BRONZE keys have a prefab. A door with any other key type
                // loads nothing, and instantiateSceneObject then returns null for it.
                LevelObjectDoor door = (LevelObjectDoor)obj;
                if (door.getKeyType() == EKeyType.GOLD) {
                    if (doorGold == null) {
                        doorGold = (Resources.Load("Prefabs/DoorGold") as GameObject).transform;
                    }
                } else if (door.getKeyType() == EKeyType.SILVER) {
                    if (doorSilver == null) {
                        doorSilver = (Resources.Load("Prefabs/DoorSilver") as GameObject).transform;
                    }
                } else if (door.getKeyType() == EKeyType.BRONZE) {
                    if (doorBronze == null) {
                        doorBronze = (Resources.Load("Prefabs/DoorBronze") as GameObject).transform;
                    }
                }
            } else if (obj.getType() == ELevelObjectType.BLOCK_ENERGY) {
                // An energy block needs the block prefab, three materials picked by
                // updateBlockEnergy for energy 1 to 3, the removal effect, and the effect shown
                // while energy is above 1.
                if (blockEnergy == null) {
                    blockEnergy = (Resources.Load("Prefabs/BlockEnergy") as GameObject).transform;
                }
                if (blockEnergy1 == null) {
                    blockEnergy1 = Resources.Load("Materials/LevelObjectBlock1") as Material;
                }
                if (blockEnergy2 == null) {
                    blockEnergy2 = Resources.Load("Materials/LevelObjectBlock2") as Material;
                }
                if (blockEnergy3 == null) {
                    blockEnergy3 = Resources.Load("Materials/LevelObjectBlock3") as Material;
                }
                if (blockRemovedEffect == null) {
                    blockRemovedEffect = (Resources.Load("ParticleEffects/DoorEffect") as GameObject).transform;
                }
                if (blockEnergyEffect == null) {
                    blockEnergyEffect = (Resources.Load("ParticleEffects/BlockEnergyEffect") as GameObject).transform;
                }
            } else if (obj.getType() == ELevelObjectType.SPOT) {
                // The spot prefab and its effect are loaded together, guarded by spot alone, so
                // spotEffect is set whenever spot is.
                if (spot == null) {
                    spot = (Resources.Load("Prefabs/LevelObjectSpot") as GameObject).transform;
                    spotEffect = (Resources.Load("ParticleEffects/SpotEffect") as GameObject).transform;
                }
                LevelObjectSpot levelObjectSpot = (LevelObjectSpot)obj;
                // The disabled and enabled spot materials and the enable effect are loaded only
                // when some spot starts inactive. activateSpot swaps in spotEnabled and depends on
                // this having happened.
                if (!levelObjectSpot.isActive()) {
                    if (spotDisabled == null) {
                        spotDisabled = Resources.Load("Materials/LevelSpotDisabled") as Material;
                    }
                    if (spotEnabled == null) {
                        spotEnabled = Resources.Load("Materials/LevelSpot") as Material;
                    }
                    if (spotEnabledEffect == null) {
                        spotEnabledEffect = (Resources.Load("ParticleEffects/SpotEnabledEffect") as GameObject).transform;
                    }
                }
            } else if (obj.getType() == ELevelObjectType.TELEPORT) {
                if (teleport == null) {
                    teleport = (Resources.Load("ParticleEffects/Teleport") as GameObject).transform;
                }
            } else if (obj.getType() == ELevelObjectType.SWITCH) {
                if (switchObj == null) {
                    switchObj = (Resources.Load("ParticleEffects/Switch") as GameObject).transform;
                    switchEffect = (Resources.Load("ParticleEffects/SwitchEffect") as GameObject).transform;
                }
            } else if (obj.getType() == ELevelObjectType.ARROW) {
                // Multi-direction arrows need the arrow effect plus a clockwise (arrow1) or
                // counter-clockwise (arrow2) prefab. Single-direction arrows use the plain arrow.
                // instantiateArrow makes the same three-way choice.
                LevelObjectArrow objArrow = (LevelObjectArrow)obj;
                if (objArrow.hasMultipleDirections()) {
                    // arrow multi direction
                    if (arrowEffect == null) {
                        arrowEffect = (Resources.Load("ParticleEffects/ArrowEffect") as GameObject).transform;
                    }
                    if (objArrow.isClockwise()) {
                        if (arrow1 == null) {
                            arrow1 = (Resources.Load("Prefabs/LevelObjectArrow1") as GameObject).transform;
                        }
                    } else if (arrow2 == null) {
                        arrow2 = (Resources.Load("Prefabs/LevelObjectArrow2") as GameObject).transform;
                    }
                } else if (arrow == null) {
                    // arrow single direction
                    arrow = (Resources.Load("Prefabs/LevelObjectArrow") as GameObject).transform;
                }
            } else if (obj.getType() == ELevelObjectType.MINE) {
                if (mine == null) {
                    mine = (Resources.Load("Prefabs/Mine4") as GameObject).transform;
                }
                // The three ball energy indicators are loaded together, guarded only by energy1.
                // refreshBall uses them when showBallEnergy is set.
                if (energy1 == null) {
                    energy1 = (Resources.Load("Prefabs/Energy1") as GameObject).transform;
                    energy2 = (Resources.Load("Prefabs/Energy2") as GameObject).transform;
                    energy3 = (Resources.Load("Prefabs/Energy3") as GameObject).transform;
                }
            } else if (obj.getType() == ELevelObjectType.REMOVER) {
                // The remover prefab and its info materials are loaded once. refreshRemover
                // switches between greenMaterial and redMaterial as the remover is enabled or
                // disabled.
                if (removerObject == null) {
                    removerObject = (Resources.Load("Prefabs/Remover") as GameObject).transform;
                    blueMaterial = Resources.Load("Materials/ObjectInfoBlue") as Material;
                    greenMaterial = Resources.Load("Materials/ObjectInfoGreen") as Material;
                    redMaterial = Resources.Load("Materials/ObjectInfoRed") as Material;
                }
                if (removerEffectOn == null) {
                    removerEffectOn = (Resources.Load("ParticleEffects/RemoverEffectOn") as GameObject).transform;
                }
            } else if (obj.getType() == ELevelObjectType.ROOF) {
                if (fog == null) {
                    fog = (Resources.Load("ParticleEffects/FogEffect") as GameObject).transform;
                }
            } else if (obj.getType() == ELevelObjectType.FIRE) {
                if (fire == null) {
                    fire = (Resources.Load("ParticleEffects/Fire") as GameObject).transform;
                }
                if (energy1 == null) {
                    energy1 = (Resources.Load("Prefabs/Energy1") as GameObject).transform;
                    energy2 = (Resources.Load("Prefabs/Energy2") as GameObject).transform;
                    energy3 = (Resources.Load("Prefabs/Energy3") as GameObject).transform;
                }
            } else if (obj.getType() == ELevelObjectType.ICE) {
                if (ice == null) {
                    ice = (Resources.Load("Prefabs/LevelObjectIce") as GameObject).transform;
                }
                if (energy1 == null) {
                    energy1 = (Resources.Load("Prefabs/Energy1") as GameObject).transform;
                    energy2 = (Resources.Load("Prefabs/Energy2") as GameObject).transform;
                    energy3 = (Resources.Load("Prefabs/Energy3") as GameObject).transform;
                }
            } else if (obj.getType() == ELevelObjectType.SNOW) {
                if (snow == null) {
                    snow = (Resources.Load("ParticleEffects/Snow") as GameObject).transform;
                }
            } else if (obj.getType() == ELevelObjectType.LIGHTNING) {
                if (lightning == null) {
                    lightning = (Resources.Load("ParticleEffects/Lightning") as GameObject).transform;
                }
                if (energy1 == null) {
                    energy1 = (Resources.Load("Prefabs/Energy1") as GameObject).transform;
                    energy2 = (Resources.Load("Prefabs/Energy2") as GameObject).transform;
                    energy3 = (Resources.Load("Prefabs/Energy3") as GameObject).transform;
                }
            } else if (obj.getType() == ELevelObjectType.WATER) {
                // Clockwise water uses the first water prefab and counter-clockwise water uses the
                // second. The model's isClockwise must give the same answer here and in
                // instantiateSceneObject.
                LevelObjectWater water = (LevelObjectWater)obj;
                if (water.isClockwise()) {
                    if (this.water == null) {
                        this.water = (Resources.Load("Prefabs/LevelObjectWater") as GameObject).transform;
                    }
                } else if (water2 == null) {
                    water2 = (Resources.Load("Prefabs/LevelObjectWater2") as GameObject).transform;
                }
                if (energy1 == null) {
                    energy1 = (Resources.Load("Prefabs/Energy1") as GameObject).transform;
                    energy2 = (Resources.Load("Prefabs/Energy2") as GameObject).transform;
                    energy3 = (Resources.Load("Prefabs/Energy3") as GameObject).transform;
                }
            } else if (obj.getType() == ELevelObjectType.RAIN) {
                if (rain == null) {
                    rain = (Resources.Load("ParticleEffects/Rain") as GameObject).transform;
                }
            } else if (obj.getType() == ELevelObjectType.REFILL) {
                // A refill needs its body plus three effects: the normal effect, a small one used
                // for toolbar and inventory copies, and one shown once it is activated.
                if (refill == null) {
                    refill = (Resources.Load("Prefabs/LevelObjectRefill") as GameObject).transform;
                }
                if (refillEffect == null) {
                    refillEffect = (Resources.Load("ParticleEffects/RefillEffect") as GameObject).transform;
                }
                if (refillEffectSmall == null) {
                    refillEffectSmall = (Resources.Load("ParticleEffects/RefillEffectSmall") as GameObject).transform;
                }
                if (refillEffectActivated == null) {
                    refillEffectActivated = (Resources.Load("ParticleEffects/RefillEffectActivated") as GameObject).transform;
                }
            }
        }

        /// <summary>
        /// Loads the six numbered floor textures of a theme. For the prefix Ice, textures[0..5]
        /// come from Textures/Ice1 through Textures/Ice6. An asset that is missing leaves a null
        /// entry, because Resources.Load gives null and the as-cast keeps it.
        /// </summary>
        private Texture[] loadResourcesTheme(string prefix) {
            Texture[] textures = new Texture[6];
            for (int i = 1; i <= textures.Length; i++) {
                textures[i - 1] = Resources.Load("Textures/" + prefix + i) as Texture;
            }
            return textures;
        }

        private void printTimes() {
        }

        /// <summary>
        /// Unity entry point that builds the whole level scene in one pass. The steps run in this
        /// order: get the model, pick the theme, preload templates, adjust HUD buttons, build the
        /// border and floor, place objects and path markers, add tips, fill toolbar and inventory,
        /// then wire hints, social, next-level and transition buttons.
        /// </summary>
        private void Awake() {
            AdsManager.sceneAllowsBanner();
            GameFlow.saveTime();

            // update flow
            GameFlow.fast = false;
            GameFlow.wasFast = false;
            Configs.setMenuHintShowed(SceneLevelsManager.HINT_CODE);

            // clear and load config for level
            Configs.loadItems(GameFlow.inventory, GameFlow.gemShop);
            GameFlow.level = LevelFactory.getLevel(GameFlow.inventory, GameFlow.gemShop, GameFlow.levelId, true);
            level = GameFlow.level;
            // With no level, Awake stops here. No dictionaries, scene objects or event handlers
            // are created, while Update still reports the scene loaded on the next frame.
            if (level == null) {
                return;
            }
            GameManager.getGameManager().resetFramesStats();

            // get GameFlow.levelId from loaded Level
            GameFlow.levelId = level.getLevelId();
            int levelId = GameFlow.levelId;
            AnalyticsEvents.OnLevelLoad(levelId);

            // create some objects
            roofs = new Dictionary<LevelObjectRoof, Transform>();
            nearObjects = new Dictionary<LevelObject, Transform>();
            balls = new Dictionary<LevelObjectBall, Transform>();
            inventoryObjects = new Dictionary<LevelObject, Transform>();

            // get packId for the level
            GameFlow.packId = Levels.getPackId(levelId);

            // configure theme
            int theme = GameFlow.packId;
            // A pack id above 0 picks the theme directly. Otherwise Random.Range(1, 4), whose int
            // upper bound is exclusive, gives 1, 2 or 3, which map to TUTORIAL, FIRE or ICE.
            // theme2 also indexes the hint and toolbar gem price tables as theme2 - 1; for example
            // pack 4 gives LIGHTNING and price index 3.
            int theme2 = theme > 0 ? theme : Random.Range(1, 4);
            if (theme2 == 1) {
                this.theme = EEnvironmentType.TUTORIAL;
            } else if (theme2 == 2) {
                this.theme = EEnvironmentType.FIRE;
            } else if (theme2 == 3) {
                this.theme = EEnvironmentType.ICE;
            } else if (theme2 == 4) {
                this.theme = EEnvironmentType.LIGHTNING;
            } else if (theme2 == 5) {
                this.theme = EEnvironmentType.WATER;
            } else if (theme2 == 6) {
                this.theme = EEnvironmentType.TUTORIAL;
            }

            // load all objects
            loadResources();

            // Load Tips
            IList<Tip> tips = level.getTips() != null ? level.getTips().getTips() : null;

            // hide the toolbar and inventory titles when not used
            bool toolbarItems = level.getToolbar() != null && level.getToolbar().getItems() != null && level.getToolbar().getItems().Count > 0;
            if (!toolbarItems) {
                SceneUtils.setLayer(GameObject.Find("ToolbarTitle"), GameFlow.HIDDEN_LAYER);
                SceneUtils.setLayer(GameObject.Find("ToolbarTitleBack"), GameFlow.HIDDEN_LAYER);
            }
            if (!ModelUtils.hasNewObjects(GameFlow.inventory)) {
                SceneUtils.setLayer(GameObject.Find("InventoryTitle"), GameFlow.HIDDEN_LAYER);
                SceneUtils.setLayer(GameObject.Find("InventoryTitleBack"), GameFlow.HIDDEN_LAYER);
            }

            // hide buttons inventory and fast if are not used
            if (!Configs.isInventoryUsed() && levelId < Levels.FIRST_INVENTORY_LEVEL) {
                SceneUtils.setLayer(GameObject.Find("ButtonInventory"), GameFlow.HIDDEN_LAYER);
                SceneUtils.setLayer(GameObject.Find("ButtonInventoryHalo"), GameFlow.HIDDEN_LAYER);
            }
            if (levelId < Levels.FIRST_FAST_LEVEL) {
                GameObject.Find("ButtonFast").layer = GameFlow.HIDDEN_LAYER;
                GameObject.Find("ButtonFastHalo").layer = GameFlow.HIDDEN_LAYER;
            }

            // if there is a Tip to open when Play or Fast is pressed
            if (tips != null) {
                // The first tip whose start event is SHOW_LEVEL_TIP makes both Play and Fast open
                // the level tip instead of starting play. The break makes later such tips change
                // nothing.
                foreach (Tip tp in tips) {
                    if (tp.getStartEvent().getType() == EEventType.SHOW_LEVEL_TIP) {
                        SceneObject objectPlay = GameObject.Find("ButtonPlay").GetComponent<SceneObject>();
                        objectPlay.action = GameAction.SHOW_LEVEL_TIP;
                        objectPlay.refId = 0;
                        objectPlay = GameObject.Find("ButtonFast").GetComponent<SceneObject>();
                        objectPlay.action = GameAction.SHOW_LEVEL_TIP;
                        objectPlay.refId = 0;
                        break;
                    }
                }
            }

            // honor hints for levels with hints
            if (levelId < Levels.FIRST_HINTS_LEVEL) {
                SceneUtils.setLayer(GameObject.Find("HintsInfo"), GameFlow.HIDDEN_LAYER);
            } else {
                int hintsViewed = Configs.getLevelSolutionHints(levelId, level.getCurrentSolutionId());
                int hintsCount = level.getHintsCount();
                if (hintsViewed < hintsCount) {
                    Transform hintsPanel = GameObject.Find("HintsInfo").transform;
                    Vector3 posTag = hintsPanel.position + new Vector3(0f, 1.0f, -0.5f);
                    int gems = Inventory.GET_HINTS_GEMS[theme2 - 1].getGems();
                    Transform tagHints = SceneUtils.addGemTag(posTag, hintsPanel, GameFlow.UNTAGGED, GameFlow.TOOLBAR_LAYER, gems);
                    tagHints.name = "HintsGems";
                }
            }

            // prepare for balls with energy
            showBallEnergy = level.hasEnergyObjects();

            // save RefId for EPack on button buttonPlay
            GetComponent<SceneObject>().refId = theme;

            // fill data for buttonInventory (RefId => levelId)
            GameObject.Find("ButtonInventory").GetComponent<SceneObject>().refId = levelId;

            // fill data for buttonRetry (RefId => levelId)
            GameObject.Find("ButtonRetry").GetComponent<SceneObject>().refId = levelId;
            GameObject.Find("ButtonRetry2").GetComponent<SceneObject>().refId = levelId;

            // fill data for buttonSocialMedia (RefId => levelId)
            GameObject.Find("ButtonSocialMedia").GetComponent<SceneObject>().refId = levelId;

            // level events
            level.LevelObjectAdded += OnLevelObjectAdded;
            level.BallNearFarRoof += OnBallNearFarRoof;
            level.BallNearObject += OnBallNearObject;
            level.InventoryObjectActivaded += OnInventoryObjectActivaded;
            level.NewObjectAdded += OnNewObjectAdded;
            level.BallStatusChanged += OnBallStatusChanged;
            level.LevelPlaySound += OnLevelPlaySound;

            // get current Stars for level
            starsOnLoad = Configs.getLevelFinishedStarsCount(levelId);
            lastStars = starsOnLoad;
            UpdateStars(true);

            // coins counter
            SceneUtils.updateCoins(true, level, Configs.getTotalCoins());

            // hints counter
            SceneUtils.updateHints(true, level);

            GameObject dynamic = GameObject.Find("DynamicCamera");
            // rotX is 90 minus the dynamic camera's X tilt, or 90 when no camera is found. A
            // camera tilted to 60 degrees gives 30, which instantiateSceneObject applies to
            // spinning pickups so they lean toward the camera.
            float rotX = 90 - (dynamic != null ? dynamic.transform.localEulerAngles.x : 0f);
            ELevelSizes sizes = level.getLevelSizes();
            float cellSize = sizes.getCellSize();

            // map start
            float xFloor = -level.getCols() / 2f * GameFlow.LEVEL_CELL_SIZE + GameFlow.LEVEL_CELL_SIZE / 2;
            float zFloor = level.getRows() / 2f * GameFlow.LEVEL_CELL_SIZE - GameFlow.LEVEL_CELL_SIZE / 2;

            // generate borders
            Vector3 pos = Vector3.zero;
            float lvScale = GameFlow.LEVEL_CELL_SIZE;
            float width = level.getCols() * GameFlow.LEVEL_CELL_SIZE;
            float length = level.getRows() * GameFlow.LEVEL_CELL_SIZE;
            // Border pieces sit at Y -1.5, half a unit outside the floor edge. In the 4x3 example
            // the top edge lies at z = 1.5 + 0.5 = 2.0, and this corner lands at x = -1.5 - 0.5 -
            // 0.5 = -2.5, just left of the first top piece.
            Transform obj = generateCorner(level, xFloor - lvScale / 2 - 0.5f, -1.5f, length / 2 + 0.5f);
            obj.GetComponent<MeshRenderer>().material = levelBorderMat;
            // One piece per column along the top edge. Each is stretched to one cell along its
            // local X and sits at that column's centre.
            for (int i = 0; i < level.getCols(); i++) {
                pos = new Vector3(xFloor + i * lvScale, -1.5f, length / 2 + 0.5f);
                obj = (Object.Instantiate(levelBorder, pos, FLOOR_ROTATION) as Transform);
                obj.localScale = new Vector3(lvScale, 1, 1);
                obj.GetComponent<MeshRenderer>().material = levelBorderMat;
            }
            obj = generateCorner(level, xFloor - lvScale / 2 - 0.5f, -1.5f, -(length / 2 + 0.5f));
            obj.GetComponent<MeshRenderer>().material = levelBorderMat;

            for (int i = 0; i < level.getCols(); i++) {
                pos = new Vector3(xFloor + i * lvScale, -1.5f, -(length / 2 + 0.5f));
                obj = (Object.Instantiate(levelBorder, pos, FLOOR_ROTATION) as Transform);
                obj.localScale = new Vector3(lvScale, 1, 1);
                obj.GetComponent<MeshRenderer>().material = levelBorderMat;
            }
            // Right-hand corners lie at x = width/2 + 0.5. In the 4x3 example the top-right one is
            // at z = 1.0 + 0.5 + 0.5 = 2.0, and the next one computed below is at z = 1.0 - 3 +
            // 0.5 - 0.5 = -2.0, matching the top and bottom edges.
            obj = generateCorner(level, (width / 2) + 0.5F, -1.5f, zFloor + lvScale / 2 + 0.5f);
            obj.GetComponent<MeshRenderer>().material = levelBorderMat;

            // Side edges have one piece per row. They are stretched along local Y instead of X,
            // which runs them along the rows instead of the columns.
            for (int i = 0; i < level.getRows(); i++) {
                pos = new Vector3(width / 2 + 0.5f, -1.5f, zFloor - i * lvScale);
                obj = (Object.Instantiate(levelBorder, pos, FLOOR_ROTATION) as Transform);
                obj.localScale = new Vector3(1, lvScale, 1);
                obj.GetComponent<MeshRenderer>().material = levelBorderMat;
            }
            obj = generateCorner(level, (width / 2) + 0.5F, -1.5f, zFloor - length + lvScale / 2 - 0.5f);
            obj.GetComponent<MeshRenderer>().material = levelBorderMat;
            for (int i = 0; i < level.getRows(); i++) {
                pos = new Vector3(-(width / 2 + 0.5f), -1.5f, zFloor - i * lvScale);
                obj = (Object.Instantiate(levelBorder, pos, FLOOR_ROTATION) as Transform);
                obj.localScale = new Vector3(1, lvScale, 1);
                obj.GetComponent<MeshRenderer>().material = levelBorderMat;
            }
            // Spots, spot bombs, ice and water take the place of a floor tile in their cell, so
            // they are collected here for the floor pass and skipped in the object pass below.
            IList<LevelObject> levelObjectSpots = new List<LevelObject>();
            IList<LevelObject> levelObjectSpotBombs = new List<LevelObject>();
            IList<LevelObject> levelObjectSpecials = new List<LevelObject>();
            foreach (LevelObject levelObject in level.getLevelObjects()) {
                if (levelObject != null) {
                    if (levelObject.getType() == ELevelObjectType.SPOT) {
                        levelObjectSpots.Add(levelObject);
                    } else if (levelObject.getType() == ELevelObjectType.SPOT_BOMB) {
                        levelObjectSpotBombs.Add(levelObject);
                    } else if (levelObject.getType() == ELevelObjectType.ICE) {
                        levelObjectSpecials.Add(levelObject);
                    } else if (levelObject.getType() == ELevelObjectType.WATER) {
                        levelObjectSpecials.Add(levelObject);
                    }
                }
            }

            // generate floor
            pos = new Vector3(0, -0.5f * GameFlow.LEVEL_CELL_SIZE, 0);
            Transform floorObj = null;
            int posOrNegX = Random.Range(0, 2);
            int posOrNegY = Random.Range(0, 2);
            // Visits every cell and searches the three lists in turn, taking the first object
            // found at (c, r). When two kinds share a cell, a spot wins over a spot bomb, which
            // wins over ice or water, and a cell with none gets a random floor tile.
            for (int c = 0; c < level.getCols(); c++) {
                for (int r = 0; r < level.getRows(); r++) {
                    LevelObject levelObjectSpot = null;
                    LevelObject levelObjectSpotBomb = null;
                    LevelObject levelObjectSpecial = null;
                    foreach (LevelObject o in levelObjectSpots) {
                        if (o.getCol() == c && o.getRow() == r) {
                            levelObjectSpot = o;
                            break;
                        }
                    }
                    foreach (LevelObject o in levelObjectSpotBombs) {
                        if (o.getCol() == c && o.getRow() == r) {
                            levelObjectSpotBomb = o;
                            break;
                        }
                    }
                    foreach (LevelObject o in levelObjectSpecials) {
                        if (o.getCol() == c && o.getRow() == r) {
                            levelObjectSpecial = o;
                            break;
                        }
                    }
                    // Floor cells sit at Y -0.48 cells, slightly above the -0.5 reference used
                    // before. Cells are stepped with the same xFloor and zFloor grid as the
                    // borders.
                    pos = new Vector3(xFloor + (c * GameFlow.LEVEL_CELL_SIZE), -0.48f * GameFlow.LEVEL_CELL_SIZE, zFloor - (r * GameFlow.LEVEL_CELL_SIZE));
                    if (levelObjectSpot != null) {
                        floorObj = instantiateSceneObject(levelObjectSpot, pos, true, true, 0.0f, string.Empty, 0, false);
                        floorObj.GetComponent<SceneObject>().setPressedScaleRatio(1f);
                        // Enlarges the spot's collider so it is easier to hit. A lone spot gets a
                        // factor of 3 on X and Y. With several spots the factor is 2, unless
                        // another spot is in one of the eight neighbouring cells, in which case it
                        // stays 1. Spots at (2,2) and (3,3) keep their size, while spots at (0,0)
                        // and (4,4) both double.
                        float sizeXYRatio = 3f;
                        if (levelObjectSpots.Count > 1) {
                            sizeXYRatio = 2f;
                            foreach (LevelObject o in levelObjectSpots) {
                                int diffCol = o.getCol() - c;
                                int diffRow = o.getRow() - r;
                                if (diffCol == 0 && diffRow == 0) {
                                    continue;
                                }
                                if (diffCol >= -1 && diffCol <= 1 && diffRow >= -1 && diffRow <= 1) {
                                    sizeXYRatio = 1f;
                                    break;
                                }
                            }
                        }
                        if (sizeXYRatio > 1f) {
                            Vector3 size = floorObj.GetComponent<BoxCollider>().size;
                            floorObj.GetComponent<BoxCollider>().size = new Vector3(size.x * sizeXYRatio, size.y * sizeXYRatio, size.z);
                        }
                    } else if (levelObjectSpotBomb != null) {
                        floorObj = instantiateSceneObject(levelObjectSpotBomb, pos, true, true, 0.0f, string.Empty, 0, false);
                    } else if (levelObjectSpecial != null) {
                        floorObj = instantiateSceneObject(levelObjectSpecial, pos, true, true, 0.0f, string.Empty, 0, false);
                    } else {
                        // Plain cells get one of the theme's six textures and a random quarter
                        // turn about Z, which varies repeated tiles. Reading meshRenderer.material
                        // gives the tile its own material copy, so setting mainTexture affects
                        // only this tile.
                        int textureId = Random.Range(0, floorTex.Length);
                        int floorAngleId = Random.Range(0, 4);
                        floorObj = (Object.Instantiate(floor, pos, FLOOR_ROTATION) as Transform);
                        MeshRenderer meshRenderer = floorObj.GetComponent<MeshRenderer>();
                        Material newMaterial = meshRenderer.material;
                        newMaterial.mainTexture = floorTex[textureId];
                        if (floorAngleId == 1) {
                            floorObj.Rotate(0f, 0f, 90f);
                        } else if (floorAngleId == 2) {
                            floorObj.Rotate(0f, 0f, 180f);
                        } else if (floorAngleId == 3) {
                            floorObj.Rotate(0f, 0f, 270f);
                        }
                        floorObj.localScale = GameFlow.LEVEL_SCALE;
                    }
                }
            }

            // find the level light object in case to be moved to a better position when Ball exists
            GameObject mainLight = GameObject.Find("LevelLight");
            Transform levelLight = mainLight != null ? mainLight.transform : null;
            // Path marker grids indexed by col + row * cols. 0 means nothing, 1 an active path and
            // 2 an inactive one. hasPoints holds cell centres, hasPointsCol holds the halfway
            // marks between horizontal neighbours, and hasPointsRow holds those between vertical
            // neighbours.
            IList<int> hasPoints = new List<int>();
            IList<int> hasPointsCol = new List<int>();
            IList<int> hasPointsRow = new List<int>();

            foreach (LevelObject levelObject in level.getLevelObjects()) {
                // These types were already built during the floor pass, so they are skipped to
                // avoid a second copy.
                if (levelObject != null && (levelObject.getType() == ELevelObjectType.SPOT || levelObject.getType() == ELevelObjectType.SPOT_BOMB || levelObject.getType() == ELevelObjectType.ICE || levelObject.getType() == ELevelObjectType.WATER)) {
                    continue;
                }

                pos = getPos(levelObject);
                floorObj = instantiateSceneObject(levelObject, pos, true, true, rotX, string.Empty, 0, false);

                // Ball exists
                if (levelObject.getType() == ELevelObjectType.BALL && mainBallObj == null) {
                    mainBallObj = floorObj;
                }

                // ball goes to inventory
                if (levelObject.isInventory()) {
                    ObjectHalo objectHalo = floorObj.gameObject.AddComponent<ObjectHalo>();
                    objectHalo.halo = haloGreen;
                }

                // path points
                if (SHOW_PATHS && levelObject.getPath() != null) {
                    // Lightning paths are never drawn. The continue is safe here because this path
                    // block is the last work of the loop body.
                    if (levelObject.getType() == ELevelObjectType.LIGHTNING) {
                        // do not show path for lightning
                        continue;
                    }
                    LevelObjectPath path = levelObject.getPath();
                    IList<EDirection> dirs = path.getDirections();
                    // first point active/disabled
                    int enabled = path.isActive() ? 1 : 2;
                    if (dirs != null && dirs.Count > 0) {
                        // initialize position at the first object
                        int c = levelObject.getCol();
                        int r = levelObject.getRow();
                        setPoint(hasPoints, level, c, r, enabled);
                        for (int d = 0; d < dirs.Count; d++) {
                            EDirection dir = dirs[d];
                            if (dir == EDirection.RIGHT) {
                                setPoint(hasPointsCol, level, c, r, enabled);
                                c++;
                            } else if (dir == EDirection.LEFT) {
                                c--;
                                setPoint(hasPointsCol, level, c, r, enabled);
                            } else if (dir == EDirection.DOWN) {
                                setPoint(hasPointsRow, level, c, r, enabled);
                                r++;
                            } else if (dir == EDirection.UP) {
                                r--;
                                setPoint(hasPointsRow, level, c, r, enabled);
                            }
                            setPoint(hasPoints, level, c, r, enabled);
                        }
                    }
                }
            }

            // show points
            for (int i = 0; i < hasPoints.Count; i++) {
                // A cell index turns back into coordinates with col = i % cols and row = i / cols.
                // With 4 columns, index 6 is col 2, row 1.
                if (hasPoints[i] > 0) {
                    int col = i % level.getCols();
                    int row = i / level.getCols();
                    pos = new Vector3(xFloor + (col * GameFlow.LEVEL_CELL_SIZE), -0.46f * GameFlow.LEVEL_CELL_SIZE, zFloor - (row * GameFlow.LEVEL_CELL_SIZE));
                    floorObj = (Object.Instantiate(hasPoints[i] == 1 ? haloPoint : haloPointDisabled, pos, FLOOR_ROTATION) as Transform);
                    floorObj.localScale = floorObj.localScale * 1f;
                    floorObj.gameObject.layer = GameFlow.LEVEL_LAYER;
                }
            }

            // show points with X
            for (int i = 0; i < hasPointsCol.Count; i++) {
                if (hasPointsCol[i] > 0) {
                    // Column connectors are drawn half a cell to the right of their stored cell,
                    // between c and c+1, at 0.8 of the halo's size. Row connectors are drawn half
                    // a cell lower in the grid, slightly higher in Y at -0.45.
                    float col = i % level.getCols() + 0.5f;
                    float row = i / level.getCols();
                    pos = new Vector3(xFloor + (col * GameFlow.LEVEL_CELL_SIZE), -0.46f * GameFlow.LEVEL_CELL_SIZE, zFloor - (row * GameFlow.LEVEL_CELL_SIZE));
                    floorObj = (Object.Instantiate(hasPointsCol[i] == 1 ? haloPoint : haloPointDisabled, pos, FLOOR_ROTATION) as Transform);
                    floorObj.localScale = floorObj.localScale * 0.8f;
                    floorObj.gameObject.layer = GameFlow.LEVEL_LAYER;
                }
            }

            // show points with Y
            for (int i = 0; i < hasPointsRow.Count; i++) {
                if (hasPointsRow[i] > 0) {
                    float col = i % level.getCols();
                    float row = i / level.getCols() + 0.5f;
                    pos = new Vector3(xFloor + (col * GameFlow.LEVEL_CELL_SIZE), -0.45f * GameFlow.LEVEL_CELL_SIZE, zFloor - (row * GameFlow.LEVEL_CELL_SIZE));
                    floorObj = (Object.Instantiate(hasPointsRow[i] == 1 ? haloPoint : haloPointDisabled, pos, FLOOR_ROTATION) as Transform);
                    floorObj.localScale = floorObj.localScale * 0.8f;
                    floorObj.gameObject.layer = GameFlow.LEVEL_LAYER;
                }
            }

            // put the level light near to the ball
            if (mainBallObj != null && levelLight != null) {
                // The light keeps its height, is moved over the ball in X and Z, and is made a
                // child of the ball so it follows it from then on.
                levelLight.position = new Vector3(mainBallObj.position.x, levelLight.position.y, mainBallObj.position.z);
                levelLight.parent = mainBallObj;
            }

            // new Level event, there can be labels about Inventory and Spots
            if (tips != null) {
                int tipsAdded = 0;

                // Every tip is cast to LevelTip, and its start event, if any, to LevelEvent. A tip
                // of another type makes the cast throw.
                foreach (Tip currentTip in tips) {
                    LevelTip levelTip = (LevelTip)currentTip;

                    // define if the label to be created must start moving at the start of Level for the label with ETipType=SCENE_LOAD
                    bool moveWhenLoaded = false;
                    if (levelTip.getStartEvent() != null) {
                        // Only the first SCENE_LOAD or SKIP_UNTIL_LEVEL_START tip starts moving at
                        // load. Later SCENE_LOAD tips are turned into SKIP, while later
                        // SKIP_UNTIL_LEVEL_START tips keep their type but do not move. For
                        // example, tips of SCENE_LOAD, SCENE_LOAD, SKIP_UNTIL_LEVEL_START give:
                        // the first moves, the second becomes SKIP, and the third stays unchanged.
                        bool force = levelTip.getStartEvent().getType() == EEventType.SKIP_UNTIL_LEVEL_START;
                        if (levelTip.getStartEvent().getType() == EEventType.SCENE_LOAD || force) {
                            tipsSceneLoad++;
                            if (tipsSceneLoad > 1) {
                                if (!force) {
                                    levelTip.getStartEvent().setType(EEventType.SKIP);
                                }
                            } else {
                                moveWhenLoaded = true;
                            }
                        }
                    }

                    // set pos and rot for the label situated above the last positioned object
                    Vector3 posTip2 = new Vector3(pos.x, pos.y + 0.6f, pos.z);
                    Transform baseTip = new GameObject().transform;
                    baseTip.position = posTip2;
                    Transform newTip = (Object.Instantiate(tip, Vector3.zero, Quaternion.identity) as Transform);
                    newTip.localScale *= 0.9f;
                    newTip.parent = baseTip;

                    // configure the label behaviour
                    LevelObjectNewLabel lb = newTip.gameObject.GetComponent<LevelObjectNewLabel>();
                    lb.setPointerType(currentTip.getPointerType());
                    lb.setTipType(levelTip.getTipType());
                    // With a start event, the label listens to that event's source, and
                    // LEVEL_OBJECT_ACTIVATED tips also pause the level. With no start event, the
                    // tip's first level object is used, so such a tip must list at least one
                    // object.
                    if (levelTip.getStartEvent() != null) {
                        lb.startEvent = levelTip.getStartEvent().getType();
                        lb.setLevelEvent(((LevelEvent)(levelTip.getStartEvent())).getSource());
                        if (levelTip.getStartEvent().getType() == EEventType.LEVEL_OBJECT_ACTIVATED) {
                            lb.setPauseLevel(true);
                        }
                    } else {
                        lb.setLevelEvent(levelTip.getLevelObjects()[0]);
                    }
                    // Only the first label added gets resetAnimation(true). Every later label gets
                    // false.
                    if (tipsAdded == 0) {
                        tipsAdded++;
                        lb.resetAnimation(true);
                    } else {
                        lb.resetAnimation(false);
                    }
                    lb.textKey = levelTip.getTextKey();

                    if (levelTip.getLevelObjects() != null) {
                        foreach (LevelObject l in levelTip.getLevelObjects()) {
                            lb.addLevelObject(l);
                        }
                    }

                    lb.setLevel(level);
                    if (moveWhenLoaded) {
                        // make step 1 on the first label when the level starts
                        lb.setMove(true);
                    }
                    newTip.gameObject.layer = GameFlow.LEVEL_LAYER;
                    newTip.gameObject.SetActive(true);
                }
            }
            GameManager gm = GameManager.getGameManager();

            // enable touch after tips from levels or toolbar/inventory ...
            gm.setBlocked(false);

            // toolbar
            Toolbar toolbar = level.getToolbar();
            float xInitialPos = 0.0f;
            // Toolbar boxes go down the right side at x 7.18, starting at z 3.4 and moving 1.3
            // lower for each non-null item. Three items land at z 3.4, 2.1 and 0.8. The item's
            // index is passed on so addItem can alternate boxes with index % 2.
            if (toolbar != null) {
                for (int i = 0; i < toolbar.getItems().Count; i++) {
                    LevelObject objToolbar = toolbar.getItems()[i];
                    if (objToolbar != null) {
                        bool selected = objToolbar.isSelected();
                        pos = new Vector3(7.18f, 0f, 3.4f - xInitialPos);
                        Transform objBox = instantiateSceneObject(objToolbar, pos, false, objToolbar.isActive(), 0.0f, "T" + i, i, true);
                        objBox.parent.GetComponents<ObjectHalo>()[Colors.AVAILABLE_HALO_INDEX].setHaloMaterial(haloBlue);
                        // An inactive toolbar item gets a gem tag one unit above and half a unit
                        // toward the camera. Its price comes from the toolbar table at theme2 - 1.
                        if (!objToolbar.isActive()) {
                            // show tag of Gem for the Extra Toolbar Item
                            pos += new Vector3(0, 1.0f, -0.5f);
                            SceneUtils.addGemTag(pos, objBox.parent, GameFlow.EXTRA_TOOLBAR_ITEM_TAG, GameFlow.TOOLBAR_LAYER, Inventory.GET_TOOLBAR_ITEM_GEMS[theme2 - 1].getGems());
                        }
                        xInitialPos += 1.3f;
                    }
                }
            }

            // inventory
            if (level.getInventory() != null) {
                // Inventory boxes mirror the toolbar on the left side at x -7.18 with the same 1.3
                // spacing. Their index is always 0, so addItem gets true for the alternation flag
                // on every inventory box.
                xInitialPos = 0.0f;
                IList<LevelObject> currentItems = level.getInventory().getCurrentObjects();
                for (int i = 0; i < currentItems.Count; i++) {
                    LevelObject levelObject = currentItems[i];
                    if (levelObject != null) {
                        pos = new Vector3(-7.18f, 0f, 3.4f - xInitialPos);
                        Transform objBox = instantiateSceneObject(levelObject, pos, false, levelObject.isActive(), 0.0f, "I" + i, 0, false);
                        objBox.parent.GetComponents<ObjectHalo>()[Colors.AVAILABLE_HALO_INDEX].setHaloMaterial(haloGreen);
                        // Both the item and its box get the EMPTY action, so tapping an inventory
                        // box does not act like a toolbar item. Activation is only shown through
                        // OnInventoryObjectActivaded.
                        objBox.GetComponent<SceneObject>().action = GameAction.EMPTY;
                        objBox.parent.GetComponent<SceneObject>().action = GameAction.EMPTY;
                        Transform tipNew = SceneUtils.addTip(objBox.parent, LevelObjectsInfos.getTextKey(levelObject), ETipType.AVAILABLE);
                        tipNew.localScale *= 1.7f;
                        tipNew.GetComponent<ObjectNewLabel>().group = "InventoryTip";
                        tipNew.localPosition += new Vector3(0.8f, 0f, 0f);
                        // Registering the box lets OnInventoryObjectActivaded animate it when the
                        // model reports the item activated. Adding the same model object twice
                        // would make Dictionary.Add throw.
                        inventoryObjects.Add(levelObject, objBox);
                        Vector3 posEffect = new Vector3(0, 1.0f, 0);
                        Transform inventoryStart = Object.Instantiate(inventoryEffect, Vector3.zero, Quaternion.identity) as Transform;
                        inventoryStart.parent = objBox.parent;
                        inventoryStart.localPosition = posEffect;
                        xInitialPos += 1.3f;
                        // The box's root and its tip's root both get the name Root plus the box
                        // name, so the pair can be found by one name.
                        objBox.root.name = "Root" + objBox.name;
                        tipNew.root.name = objBox.root.name;
                        // A LIGHT item in the inventory calls moreLight, which lifts and widens
                        // the level light around the main ball.
                        if (levelObject.getType() == ELevelObjectType.LIGHT) {
                            moreLight(levelLight, mainBallObj);
                        }
                    }
                }
            }

            // fx Direction Inverter
            if (dirInverterEffect != null) {
                // The live inverter effect is scaled three times, spins about Z with step 15, and
                // sits 2.5 above the main ball on the dynamic layer. This needs a ball in the
                // level, because mainBallObj.position is read.
                dirInverterEffect.localScale *= 3f;
                ObjectAnimatorRotate objRotate = dirInverterEffect.gameObject.AddComponent<ObjectAnimatorRotate>();
                objRotate.animationDelta = 15;
                objRotate.rotateAxis = SceneAxis.Z;
                dirInverterEffect.transform.position = mainBallObj.position + new Vector3(0f, 2.5f, 0f);
                SceneUtils.setLayer(dirInverterEffect.gameObject, GameFlow.DYNAMIC_LAYER);
            }

            // HINT -> Honor Show Hint when Success for Buttons Back, Retry, Inventory, Fast and Play
            if (levelId >= Levels.FIRST_HINTS_LEVEL && ScenePromptManager.isToShowLevelHint(level)) {
                SceneUtils.changeButton("ButtonInventory", GameAction.SHOW_HINTS_PROMPT, true);
                SceneUtils.changeButton("ButtonRetry", GameAction.SHOW_HINTS_PROMPT, true);
                SceneUtils.changeButton("ButtonBack", GameAction.SHOW_HINTS_PROMPT, true);
                SceneUtils.changeButton("ButtonFast", GameAction.SHOW_HINTS_PROMPT, true);
                SceneUtils.changeButton("ButtonPlay", GameAction.SHOW_HINTS_PROMPT, true);
            }

            // buttons social - if not already liked
            if (!Configs.isFacebookAlreadyLiked()) {
                GameObject socialButton = GameObject.Find("ButtonSocialMedia");
                socialButton.GetComponent<SceneObject>().action = GameAction.SHOW_FACEBOOK_LIKE_PROMPT;
                GameObject objGemsParent = GameObject.Find("ButtonSocialMediaGemsParent");
                Transform trans = objGemsParent.transform;
                pos = trans.position + new Vector3(0f, 0.7f, -0.4f);
                Transform gemTag = SceneUtils.addGemTag(pos, trans, GameFlow.UNTAGGED, GameFlow.MAIN_LAYER, Inventory.FACEBOOK_LIKE_GEMS.getGems(), "+");
                gemTag.localScale *= 0.75f;
                gemTag.name = "GemTagButtonSocialMedia";
            }

            // next level
            int nextLevelId = Levels.getNextLevelId(levelId);
            int nextPackId = Levels.getPackId(nextLevelId);
            bool onlyAvailableInFutureUpdate = Levels.onlyAvailableInFutureUpdate(nextLevelId);
            // The next-level button data is filled only when the next level is in the same pack as
            // the raw pack id and is not reserved for a future update. Otherwise
            // nextLevelGemsNeeded keeps its default of 0.
            if (theme == nextPackId && !onlyAvailableInFutureUpdate) {
                Transform trans = GameObject.Find("ButtonNextParent").transform;
                nextLevelGemsNeeded = addLevelButtonInfo(nextLevelId, trans, GameFlow.HIDDEN_LAYER);
            }

            // show a phrase at the end of the Tutorial
            if (levelId == Levels.LAST_TUTORIAL_LEVEL) {
                GameObject objComplete = GameObject.Find("LevelEndOKTitle");
                objComplete.GetComponent<Object3DText>().textKey = "TUTORIAL_COMPLETE_TITLE";
            }

            // 1# transition moves
            GameObject objBackLevelEnd = GameObject.Find("ButtonBackLevelEnd");
            SceneUtils.prepareTransitions(objBackLevelEnd, true);
            GameFlow.saveTime();
            printTimes();
        }

        // notify once that the scene has been loaded
        private void Update() {
            if (loaded) {
                return;
            }
            GameFlow.SceneLoaded();
            loaded = true;
        }

        // get position of the LevelObject in the UNITY scenario
        public Vector3 getPos(LevelObject levelObject) {
            Level lv = levelObject.getLevel();
            ELevelSizes lvSize = lv.getLevelSizes();
            float cellSize = lvSize.getCellSize();
            float xFloor = -lv.getCols() / 2f * GameFlow.LEVEL_CELL_SIZE + GameFlow.LEVEL_CELL_SIZE / 2;
            float zFloor = lv.getRows() / 2f * GameFlow.LEVEL_CELL_SIZE - GameFlow.LEVEL_CELL_SIZE / 2;
            return new Vector3(xFloor + (levelObject.getX() / cellSize) * GameFlow.LEVEL_CELL_SIZE, -0.3f, zFloor - (levelObject.getY() / cellSize) * GameFlow.LEVEL_CELL_SIZE);
        }

        // When a model.Shot is generated
        private void OnLevelObjectAdded(LevelObject levelObject) {
            PerformAction.changeBackRetryButtons();
            if (levelObject != null) {
                if (levelObject.getType() == model.ELevelObjectType.BOMB) {
                    Vector3 pos = getPos(levelObject);
                    pos.y += 28;
                    Transform sceneObject = instantiateSceneObject(levelObject, pos, true, true, 0f, "bomb", 0, false);
                    ObjectAnimatorMoveOnce objAnimatorMove = sceneObject.gameObject.AddComponent<ObjectAnimatorMoveOnce>();
                    objAnimatorMove.animationRatio = -10;
                    objAnimatorMove.animationDelta = 20;
                    objAnimatorMove.destroy = false;
                    objAnimatorMove.moveAxis = SceneAxis.Y;
                }
            }
        }

        // when the Ball is Near or away from a Roof or a Star/Moneybox, Launch the effect on the Object
        private void OnBallNearFarRoof(LevelObjectBall ball, LevelObjectRoof roof, bool near) {
            Transform sceneObject;
            if (roofs.TryGetValue(roof, out sceneObject)) {
                ParticleSystem ps = sceneObject.GetChild(0).GetComponent<ParticleSystem>();
                var em = ps.emission;
                em.enabled = !near;
            }
        }

        /// <summary>
        /// Handles magnet pickups. The first child tagged Effect under the star or coin is moved to
        /// the ball's position, reparented under the ball holder so it travels with the ball, and
        /// started. Once reparented it is no longer a child of the pickup, so a second call finds
        /// nothing to move.
        /// </summary>
        private void OnBallNearObject(LevelObjectBall ball, LevelObject levelObject) {
            Transform sceneObject;
            if (nearObjects.TryGetValue(levelObject, out sceneObject)) {
                Transform trBall;
                balls.TryGetValue(ball, out trBall);
                Transform effect = null;
                for (int i = 0; i < sceneObject.childCount; i++) {
                    Transform child = sceneObject.GetChild(i);
                    if ("Effect".Equals(child.tag)) {
                        effect = child;
                        break;
                    }
                }
                if (effect != null) {
                    effect.position = getPos(ball);
                    effect.parent = trBall.parent;
                    // The effect lasts one cell's travel time in steps, using integer division: a
                    // cell size of 20 and a normal speed of 4 give 5 steps, and fast mode halves
                    // that to 2.
                    int animationDelta = level.getCellSize() / level.getLevelSizes().getSpeedNormal();
                    effect.GetComponent<EffectController>().StartEffect(GameFlow.fast ? animationDelta / 2 : animationDelta);
                }
            }
        }

        // LevelObject has been Activated
        private void OnInventoryObjectActivaded(LevelObject levelObject) {
            Transform sceneObject;
            if (inventoryObjects.TryGetValue(levelObject, out sceneObject)) {
                ObjectAnimatorHalo animatorHalo = sceneObject.parent.gameObject.AddComponent<ObjectAnimatorHalo>();
                animatorHalo.animationDelta = 15;
                animatorHalo.animationRatio = 1f;
                ObjectAnimatorEffect animatorEffect = sceneObject.parent.gameObject.AddComponent<ObjectAnimatorEffect>();
                animatorEffect.animationDelta = 15;
                animatorEffect.animationRatio = 1f;
                ObjectAnimatorScaleOnce animator = sceneObject.parent.gameObject.AddComponent<ObjectAnimatorScaleOnce>();
                animator.animationDelta = 10;
                animator.animationRatio = 1.5f;
                animator.destroy = true;
                animator.animationStepToEnd = 620;
                animator.scaleAxis1 = SceneAxis.X;
                animator.scaleAxis2 = SceneAxis.Y;
                animator.scaleAxis3 = SceneAxis.Z;
            }
        }

        // when user/inventory are adding new items at the end of the Level, update Current Stars
        private void OnNewObjectAdded(LevelObject levelObject) {
            // Stars refresh the star counter through the component on MainObject. Coins refresh
            // the coin counter with the saved total. Other new objects change nothing here.
            if (levelObject.getType() == ELevelObjectType.STAR) {
                SceneLevelManager manager = GameObject.Find("MainObject").GetComponent<SceneLevelManager>();
                manager.UpdateStars(false);
            } else if (levelObject.getType() == ELevelObjectType.COIN) {
                SceneUtils.updateCoins(false, level, Configs.getTotalCoins());
            }
        }

        // when the Ball is Exploded because of bad LevelObject
        private void OnBallStatusChanged(LevelObjectBall ball) {
            Transform sceneObject;
            if (balls.TryGetValue(ball, out sceneObject)) {
                MainCharAnimation theEffect = sceneObject.GetComponent<MainCharAnimation>();
                if (ball.getExplosionStatus() == 1 || ball.getFailStatus() == 1) {
                    // Force stop checking FAST when we lose
                    GameFlow.fast = false;

                    // Effects are started
                    if (ball.getExplosionStatus() == 1) {
                        // The explosion effect runs for three cells of travel time. A cell size of
                        // 20 and a normal speed of 4 give maxStep 3 * 20 / 4 = 15.
                        theEffect.maxStep = 3 * level.getCellSize() / level.getLevelSizes().getSpeedNormal();

                        // hide all labels FAIL
                        int children = sceneObject.parent.parent.childCount;
                        for (int i = 0; i < children; i++) {
                            Transform child = sceneObject.parent.parent.GetChild(i);
                            if (child.name.Contains("Fail")) {
                                child.tag = "Untagged";
                            }
                        }

                        // hide all labels OK
                        children = sceneObject.parent.childCount;
                        for (int i = 0; i < children; i++) {
                            Transform child = sceneObject.parent.GetChild(i);
                            if (child.name.Contains("Star")) {
                                child.tag = "Untagged";
                            }
                        }
                        theEffect.StartEffect(true);
                    }

                    SceneLevelManager manager = GameObject.Find("MainObject").GetComponent<SceneLevelManager>();

                    // move and rotate the camera when Exploded
                    Transform cameraTr = GameObject.Find("DynamicCamera").transform;
                    Vector3 origPos = cameraTr.position;
                    Vector3[] positions = new Vector3[2];
                    Vector3[] rotations = new Vector3[2];
                    positions[0] = origPos;
                    rotations[0] = cameraTr.rotation.eulerAngles;
                    Vector3 newPos, newRot;
                    // The camera path starts at the camera's current position and rotation and
                    // ends at the pose SceneUtils computes for this ball at distance 2.0. It is
                    // played with step 4.
                    SceneUtils.fillCameraPositionAndRotation(ball, origPos, out newPos, out newRot, 2.0f);
                    positions[1] = newPos;
                    rotations[1] = newRot;
                    CameraTransitionPath move = cameraTr.gameObject.AddComponent<CameraTransitionPath>();
                    move.animationDelta = 4;
                    move.positions = positions;
                    move.rotations = rotations;
                } else if (ball.getExplosionStatus() == 2) {
                    theEffect.StopEffect();
                }
            }
        }

        // when a LevelObject want tells that a sound is to be played
        private void OnLevelPlaySound(LevelObject levelObject, GameSound sound) {
            GameManager.getGameManager().PlaySound(sound);
        }

        // Reproducing walls length
        private Transform generateCorner(Level level, float x, float y, float z) {
            float lvScale = GameFlow.LEVEL_CELL_SIZE;
            float width = level.getCols() * GameFlow.LEVEL_CELL_SIZE;
            float length = level.getRows() * GameFlow.LEVEL_CELL_SIZE;
            float xFloor = -level.getCols() / 2f * GameFlow.LEVEL_CELL_SIZE + GameFlow.LEVEL_CELL_SIZE / 2;
            float zFloor = level.getRows() / 2f * GameFlow.LEVEL_CELL_SIZE - GameFlow.LEVEL_CELL_SIZE / 2;
            Vector3 pos = new Vector3(x, y, z);
            Transform obj = (Object.Instantiate(levelBorder, pos, FLOOR_ROTATION) as Transform);
            obj.localScale = new Vector3(1, 1, 1);
            return obj;
        }

        // mark a path point for the cell, growing the list as needed
        private void setPoint(IList<int> hasPoints, Level level, int col, int row, int enabled) {
            int pos = col + row * level.getCols();
            for (int i = hasPoints.Count; i <= pos; i++) {
                hasPoints.Add(0);
            }
            hasPoints[pos] = enabled;
        }

        private void moreLight(Transform levelLight, Transform mainBall) {
            if (levelLight == null) {
                return;
            }
            // Lifts the light to 5 cells above the ball's X and Z and sets its range to 20 cells
            // at intensity 1. The LevelLight object must carry a Light component and a main ball
            // must exist.
            levelLight.position = new Vector3(mainBall.position.x, 5f * GameFlow.LEVEL_CELL_SIZE, mainBall.position.z);
            Light light = levelLight.GetComponent<Light>();
            light.range = 20f * GameFlow.LEVEL_CELL_SIZE;
            light.intensity = 1f;
        }

        /**
     * Instantiate an object based on the type of LevelObject model.
     * @param levelObject
     * @return
     */
        protected Transform instantiateSceneObject(LevelObject levelObject) {
            Transform sceneObject = null;
            if (levelObject.getType() == ELevelObjectType.BALL) {
                sceneObject = Object.Instantiate(ball);
                // Balls, roofs and magnet-affected pickups are added with Dictionary.Add, so
                // instantiating the same model object twice throws ArgumentException.
                balls.Add((LevelObjectBall)levelObject, sceneObject);
            } else if (levelObject.getType() == ELevelObjectType.BLOCK) {
                sceneObject = Object.Instantiate(levelObject.getGroupId() > 0 ? blockGroup : block);
            } else if (levelObject.getType() == ELevelObjectType.MOVABLE_BLOCK) {
                sceneObject = Object.Instantiate(levelObject.getGroupId() > 0 ? blockGroup : block);
            } else if (levelObject.getType() == ELevelObjectType.DOOR) {
                LevelObjectDoor door = (LevelObjectDoor)levelObject;
                if (door.getKeyType() == EKeyType.GOLD) {
                    sceneObject = Object.Instantiate(doorGold);
                } else if (door.getKeyType() == EKeyType.SILVER) {
                    sceneObject = Object.Instantiate(doorSilver);
                } else if (door.getKeyType() == EKeyType.BRONZE) {
                    sceneObject = Object.Instantiate(doorBronze);
                }
            } else if (levelObject.getType() == ELevelObjectType.BLOCK_ENERGY) {
                LevelObjectBlockEnergy blockEnergy = (LevelObjectBlockEnergy)levelObject;
                sceneObject = Object.Instantiate(this.blockEnergy);
                updateBlockEnergy(sceneObject, blockEnergy);
            } else if (levelObject.getType() == ELevelObjectType.ENEMY) {
                // Enemies and refills are wrapped in an empty parent with the prefab at local
                // zero, so the parent can be positioned and animated separately from the mesh.
                sceneObject = new GameObject().transform;
                Transform obj = Object.Instantiate(enemy);
                obj.parent = sceneObject;
                obj.localPosition = Vector3.zero;
            } else if (levelObject.getType() == ELevelObjectType.FIRE) {
                sceneObject = Object.Instantiate(fire);
                addAudioSource(sceneObject, GameSound.LEVEL_FIRE, false);
            } else if (levelObject.getType() == ELevelObjectType.ICE) {
                sceneObject = Object.Instantiate(ice);
                addAudioSource(sceneObject, GameSound.LEVEL_ICE, true);
            } else if (levelObject.getType() == ELevelObjectType.SNOW) {
                sceneObject = Object.Instantiate(snow);
            } else if (levelObject.getType() == ELevelObjectType.LIGHTNING) {
                sceneObject = Object.Instantiate(lightning);
                addAudioSource(sceneObject, GameSound.LEVEL_LIGHTNING, false);
            } else if (levelObject.getType() == ELevelObjectType.WATER) {
                LevelObjectWater water = (LevelObjectWater)levelObject;
                if (water.isClockwise()) {
                    sceneObject = Object.Instantiate(this.water);
                } else {
                    sceneObject = Object.Instantiate(water2);
                }
                addAudioSource(sceneObject, GameSound.LEVEL_WATER, false);
            } else if (levelObject.getType() == ELevelObjectType.RAIN) {
                sceneObject = Object.Instantiate(rain);
            } else if (levelObject.getType() == ELevelObjectType.MINE) {
                sceneObject = Object.Instantiate(mine);
            } else if (levelObject.getType() == ELevelObjectType.SPOT) {
                sceneObject = Object.Instantiate(spot);
                LevelObjectSpot o = (LevelObjectSpot)levelObject;
                if (!o.isActive()) {
                    sceneObject.GetComponent<MeshRenderer>().material = spotDisabled;
                }
            } else if (levelObject.getType() == ELevelObjectType.SPOT_BOMB) {
                sceneObject = Object.Instantiate(spotBomb);
            } else if (levelObject.getType() == ELevelObjectType.STAR) {
                sceneObject = Object.Instantiate(star);
                if (levelObject.getLevel().getInventory().isCurrentLevelObjectMagnet()) {
                    Transform magnetObj = Object.Instantiate(magnetEffect);
                    magnetObj.parent = sceneObject;
                    nearObjects.Add(levelObject, sceneObject);
                }
            } else if (levelObject.getType() == ELevelObjectType.COIN) {
                LevelObjectCoin coin = (LevelObjectCoin)levelObject;
                // A coin with total 1 uses the single-coin prefab, and any other total uses the
                // triple-coin prefab.
                sceneObject = Object.Instantiate(coin.getTotal() == 1 ? coin1 : coin3);
                if (levelObject.getLevel().getInventory().isCurrentLevelObjectMagnet()) {
                    Transform magnetObj = Object.Instantiate(magnetEffect);
                    magnetObj.parent = sceneObject;
                    nearObjects.Add(levelObject, sceneObject);
                }
            } else if (levelObject.getType() == ELevelObjectType.ARROW) {
                // An arrow is an empty holder at the origin. instantiateArrow puts the arrow mesh
                // under it as child 0, which refreshArrow then reads.
                sceneObject = new GameObject().transform;
                sceneObject.position = Vector3.zero;
                LevelObjectArrow arrowObj = (LevelObjectArrow)levelObject;
                Transform arrowElement = instantiateArrow(sceneObject, arrowObj);
            } else if (levelObject.getType() == ELevelObjectType.TELEPORT) {
                LevelObjectTeleport teleportObj = (LevelObjectTeleport)levelObject;
                if (teleportObj.isEnabled()) {
                    sceneObject = Object.Instantiate(teleport);
                    addAudioSource(sceneObject, GameSound.LEVEL_TELEPORT_NEAR, false);
                }
            } else if (levelObject.getType() == ELevelObjectType.SWITCH) {
                sceneObject = Object.Instantiate(switchObj);
            } else if (levelObject.getType() == ELevelObjectType.REFILL) {
                sceneObject = new GameObject().transform;
                Transform obj = Object.Instantiate(refill);
                obj.parent = sceneObject;
                obj.localPosition = Vector3.zero;
            } else if (levelObject.getType() == ELevelObjectType.REMOVER) {
                sceneObject = Object.Instantiate(removerObject);
                LevelObjectRemover remover = (LevelObjectRemover)levelObject;
                refreshRemover(sceneObject.gameObject, remover);
            } else if (levelObject.getType() == ELevelObjectType.ROOF) {
                sceneObject = Object.Instantiate(fog);
                roofs.Add((LevelObjectRoof)levelObject, sceneObject);
            }
            return sceneObject;
        }

        /// <summary>
        /// Adds a looping, fully 3D AudioSource (spatialBlend 1, spread 0) with the near or far
        /// distances, registers it with the GameManager, and starts the given sound on it at once.
        /// </summary>
        private void addAudioSource(Transform obj, GameSound sound, bool near) {
            AudioSource source = obj.gameObject.AddComponent<AudioSource>();
            if (near) {
                source.maxDistance = SOUND_MAX_DISTANCE_NEAR;
                source.minDistance = SOUND_MIN_DISTANCE_NEAR;
                source.rolloffMode = AudioRolloffMode.Linear;
            } else {
                source.maxDistance = SOUND_MAX_DISTANCE;
                source.minDistance = SOUND_MIN_DISTANCE;
            }
            source.loop = true;
            source.spatialBlend = 1f;
            source.spread = 0f;
            GameManager gameManager = GameManager.getGameManager();
            gameManager.addAudioSource(source);
            gameManager.PlaySound(sound, source);
        }

        /// <summary>
        /// Picks the material for energy 3, 2 or 1. Any other value leaves the prefab's own
        /// material in place.
        /// </summary>
        public void updateBlockEnergy(Transform sceneObject, LevelObjectBlockEnergy block) {
            if (block.getEnergy() == 3) {
                sceneObject.GetComponent<MeshRenderer>().material = blockEnergy3;
            } else if (block.getEnergy() == 2) {
                sceneObject.GetComponent<MeshRenderer>().material = blockEnergy2;
            } else if (block.getEnergy() == 1) {
                sceneObject.GetComponent<MeshRenderer>().material = blockEnergy1;
            }
        }

        /// <summary>
        /// Swaps to the enabled spot material. The spot argument is not read, and spotEnabled is
        /// only loaded when some spot started inactive.
        /// </summary>
        public void activateSpot(Transform sceneObject, LevelObjectSpot spot) {
            sceneObject.GetComponent<MeshRenderer>().material = spotEnabled;
        }

        // Configure the Objecte arrow with or without multiple directions
        // Position, scale and configuring the object animator for the child arrow to match the active direction
        private int getDirectionActive(LevelObjectArrow.EDirectionSet active) {
            // Maps ACTIVE to 1, INACTIVE to 0 and any other value, such as UNSET, to -1.
            if (active == LevelObjectArrow.EDirectionSet.ACTIVE) {
                return 1;
            } else if (active == LevelObjectArrow.EDirectionSet.INACTIVE) {
                return 0;
            }
            return -1;
        }

        private Transform instantiateArrow(Transform parent, LevelObjectArrow levelObjectArrow) {
            // Multi-direction clockwise arrows use arrow1, multi-direction counter-clockwise ones
            // use arrow2, and single-direction ones use arrow. A one-shot Z rotation animator with
            // end step 250 is attached before refreshArrow runs with onLoad true, which snaps the
            // rotation at once instead of animating it.
            Transform result = Object.Instantiate(levelObjectArrow.hasMultipleDirections() ? levelObjectArrow.isClockwise() ? arrow1 : arrow2 : arrow);
            result.parent = parent;
            ObjectAnimatorRotateOnce animator = result.gameObject.AddComponent<ObjectAnimatorRotateOnce>();
            animator.animationStepToEnd = 250;
            animator.rotateAxis = SceneAxis.Z;
            refreshArrow(parent.gameObject, levelObjectArrow, true);
            return result;
        }

        // Create object and animations, prepare box header for inventory or toolbar
        private Transform instantiateSceneObject(LevelObject levelObject, Vector3 posArg, bool level, bool available, float rotateX, string id, int index, bool toolbar) {
            Vector3 scale = new Vector3(GameFlow.LEVEL_SCALE.x, GameFlow.LEVEL_SCALE.y, GameFlow.LEVEL_SCALE.z);
            Vector3 pos = new Vector3(posArg.x, posArg.y, posArg.z);
            bool hasScaleUpDown = false;
            bool hasScaleX = false;
            bool hasRotation = false;
            Transform baseObject = new GameObject().transform;
            // The shared instantiateSceneObjectCommun is tried first, and the local type switch
            // runs only when it returns null. With neither able to build the type, the result is
            // null.
            Transform sceneObject = instantiateSceneObjectCommun(levelObject);
            if (sceneObject == null) {
                sceneObject = instantiateSceneObject(levelObject);
            }
            if (sceneObject == null) {
                return null;
            }
            sceneObject.parent = baseObject;
            // Adjusts pos and scale for the object's type before any child effect is placed, so
            // effects spawn at the adjusted position.
            computePositionScaleAndRotation(levelObject, ref pos, ref scale);
            if (levelObject.getType() == ELevelObjectType.BALL) {
                // The ball gets an extra holder between root and mesh, giving the layout root >
                // holder (child 0), fail effect (child 1) and explosion (child 2). refreshBall
                // adds the energy indicator as child 3 and relies on this order.
                Transform ballObject = new GameObject().transform;
                ballObject.position = pos;
                baseObject.position = pos;
                ballObject.parent = baseObject;
                sceneObject.parent = ballObject;
                Transform obj = (Object.Instantiate(ballFailEffect, pos, Quaternion.identity) as Transform);
                obj.parent = baseObject;
                SceneUtils.setLayer(obj.gameObject, GameFlow.DYNAMIC_LAYER);
                obj = (Object.Instantiate(explosion1, pos, Quaternion.identity) as Transform);
                obj.parent = baseObject;
                SceneUtils.setLayer(obj.gameObject, GameFlow.DYNAMIC_LAYER);
                refreshBall(ballObject.gameObject, (LevelObjectBall)levelObject);
                ObjectAnimatorWalkJump stBallJump = sceneObject.gameObject.AddComponent<ObjectAnimatorWalkJump>();
                stBallJump.animationDelta = 20;
                stBallJump.animationRatio = 0.5f;
                stBallJump.variableSpeed = true;
                // The AudioListener sits on the ball's root, so the 3D loops from addAudioSource
                // are heard relative to the ball.
                baseObject.gameObject.AddComponent<AudioListener>();
            } else if (levelObject.getType() == ELevelObjectType.ENEMY) {
                Transform ballObject = new GameObject().transform;
                ballObject.position = pos;
                baseObject.position = pos;
                ballObject.parent = baseObject;
                sceneObject.parent = ballObject;
                // The enemy's fail effect goes under the enemy holder, not the root, and only it
                // and its direct children are moved to the level layer.
                Transform obj = (Object.Instantiate(ballFailEffect, pos, Quaternion.identity) as Transform);
                obj.parent = sceneObject.parent;
                obj.gameObject.layer = GameFlow.LEVEL_LAYER;
                for (int j = 0; j < obj.childCount; j++) {
                    obj.GetChild(j).gameObject.layer = GameFlow.LEVEL_LAYER;
                }
                ObjectAnimatorWalkJump stBallJump = sceneObject.gameObject.AddComponent<ObjectAnimatorWalkJump>();
                stBallJump.animationDelta = 12;
                stBallJump.animationRatio = 0.75f;
                stBallJump.variableSpeed = true;
            } else if (levelObject.getType() == ELevelObjectType.ARROW) {
                LevelObjectArrow objArrow = (LevelObjectArrow)levelObject;
                if (objArrow.hasMultipleDirections()) {
                    Vector3 posArrowEffect = new Vector3(0f, -0.4f, 0f);
                    Transform arrowEffectTr = Object.Instantiate(arrowEffect, Vector3.zero, Quaternion.identity) as Transform;
                    arrowEffectTr.parent = sceneObject.parent;
                    arrowEffectTr.localPosition = posArrowEffect;
                }
            } else if (levelObject.getType() == ELevelObjectType.SWITCH) {
                Vector3 posSwitchEffect = new Vector3(0f, -0.4f, 0f);
                Transform switchEffectTr = Object.Instantiate(switchEffect, Vector3.zero, Quaternion.identity) as Transform;
                switchEffectTr.parent = sceneObject.parent;
                switchEffectTr.localPosition = posSwitchEffect;
            } else if (levelObject.getType() == ELevelObjectType.MOVABLE_BLOCK || levelObject.getType() == ELevelObjectType.BLOCK) {
                if (levelObject.getGroupId() > 0) {
                    Transform obj = (Object.Instantiate(blockEffect, pos, Quaternion.identity) as Transform);
                    obj.parent = sceneObject.parent;
                }
            } else if (levelObject.getType() == ELevelObjectType.MINE) {
                hasRotation = true;
            } else if (levelObject.getType() == ELevelObjectType.REMOVER) {
                Transform obj = (Object.Instantiate(removerEffectOn, pos, Quaternion.identity) as Transform);
                obj.parent = sceneObject.parent;
                obj.localPosition = Vector3.zero;
                LevelObjectRemover remover = (LevelObjectRemover)levelObject;
                if (!remover.isEnabled()) {
                    SceneUtils.setLayer(obj.gameObject, GameFlow.HIDDEN_LAYER);
                }
            } else if (levelObject.getType() == ELevelObjectType.REFILL) {
                // Refills spin about X at 3 or 4 steps in a random direction. In a toolbar or
                // inventory box the big effect is disabled, and a small effect named ToHide is
                // added, both on the toolbar layer. The activated effect is added in every case
                // and is moved to the toolbar layer only for boxes.
                ObjectAnimatorRotate refillAnimator = sceneObject.gameObject.AddComponent<ObjectAnimatorRotate>();
                refillAnimator.animationDelta = getRandomPosNeg(3, 5);
                refillAnimator.rotateAxis = SceneAxis.X;
                Transform obj = (Object.Instantiate(refillEffect, pos, Quaternion.identity) as Transform);
                obj.parent = sceneObject;
                obj.localPosition = Vector3.zero;
                if (!level) {
                    obj.gameObject.SetActive(false);
                    SceneUtils.setLayer(obj.gameObject, GameFlow.TOOLBAR_LAYER);
                    obj = (Object.Instantiate(refillEffectSmall, pos, Quaternion.identity) as Transform);
                    obj.parent = sceneObject;
                    obj.localPosition = Vector3.zero;
                    obj.name = "ToHide";
                    SceneUtils.setLayer(obj.gameObject, GameFlow.TOOLBAR_LAYER);
                }
                obj = (Object.Instantiate(refillEffectActivated, pos, Quaternion.identity) as Transform);
                obj.parent = sceneObject;
                obj.localPosition = Vector3.zero;
                if (!level) {
                    SceneUtils.setLayer(obj.gameObject, GameFlow.TOOLBAR_LAYER);
                }
            } else if (levelObject.getType() == ELevelObjectType.STAR) {
                hasScaleUpDown = true;
                applyPickAnimation(pos, sceneObject);
            } else if (levelObject.getType() == ELevelObjectType.COIN) {
                hasScaleUpDown = true;
                applyPickAnimation(pos, sceneObject);
            } else if (levelObject.getType() == ELevelObjectType.SHIELD) {
                hasScaleUpDown = true;
                applyPickAnimation(pos, sceneObject);
            } else if (levelObject.getType() == ELevelObjectType.ROOF_VIEWER) {
                hasScaleUpDown = true;
                applyPickAnimation(pos, sceneObject);
            } else if (levelObject.getType() == ELevelObjectType.KEY) {
                hasScaleUpDown = true;
                applyPickAnimation(pos, sceneObject);
            } else if (levelObject.getType() == ELevelObjectType.DIRECTION_INVERTER) {
                hasScaleUpDown = true;
                applyPickAnimation(pos, sceneObject);
            } else if (levelObject.getType() == ELevelObjectType.SPOT) {
                LevelObjectSpot spot = (LevelObjectSpot)levelObject;
                // An inactive spot gets a SpotEnabledEffect sibling on the dynamic layer under the
                // root, ready to be shown when the spot is enabled.
                if (!spot.isActive()) {
                    Transform spotEffects = Object.Instantiate(spotEnabledEffect, pos, Quaternion.identity) as Transform;
                    spotEffects.parent = baseObject;
                    spotEffects.name = "SpotEnabledEffect";
                    SceneUtils.setLayer(spotEffects.gameObject, GameFlow.DYNAMIC_LAYER);
                }
            } else if (levelObject.getType() == ELevelObjectType.SPOT_ENABLER) {
                hasScaleUpDown = true;
                applyPickAnimation(pos, sceneObject);
            } else if (levelObject.getType() == ELevelObjectType.MAGNET) {
                hasScaleUpDown = true;
                applyPickAnimation(pos, sceneObject);
            } else if (levelObject.getType() == ELevelObjectType.BOMB) {
                hasScaleX = true;
                Transform obj = (Object.Instantiate(explosion1, pos, Quaternion.identity) as Transform);
                obj.parent = sceneObject.parent;
                obj.gameObject.layer = GameFlow.LEVEL_LAYER;
                for (int j = 0; j < obj.childCount; j++) {
                    obj.GetChild(j).gameObject.layer = GameFlow.LEVEL_LAYER;
                }
            } else if (levelObject.getType() == ELevelObjectType.DOOR) {
                Transform obj = (Object.Instantiate(blockRemovedEffect, pos, Quaternion.identity) as Transform);
                obj.parent = sceneObject.parent;
            } else if (levelObject.getType() == ELevelObjectType.BLOCK_ENERGY) {
                LevelObjectBlockEnergy blockEnergy = (LevelObjectBlockEnergy)levelObject;
                // The energy effect is added only while energy is above 1. The removal effect is
                // added for every energy block.
                if (blockEnergy.getEnergy() > 1) {
                    Transform objEnergy = Object.Instantiate(blockEnergyEffect, pos, Quaternion.identity) as Transform;
                    objEnergy.parent = sceneObject.parent;
                    objEnergy.localPosition = Vector2.zero;
                    objEnergy.name = "BlockEnergyEffect";
                }
                Transform obj = (Object.Instantiate(blockRemovedEffect, pos, Quaternion.identity) as Transform);
                obj.parent = sceneObject.parent;
            }
            if (sceneObject != null) {
                // For the ball this moves the holder, not the root, because sceneObject.parent was
                // changed above. Both were already placed at pos, so the result is the same.
                sceneObject.parent.position = pos;
                if (level) {
                    sceneObject.gameObject.AddComponent<SceneLevelObject>();
                    SceneUtils.setLayer(sceneObject.gameObject, GameFlow.LEVEL_LAYER);
                    // Spinning pickups are first tilted by rotateX, then spin about Y at 5 steps
                    // in a random direction, then tilt further about their own X: -80 for bombs
                    // and -20 for the rest. Both tilts are about local X, so they add up: with
                    // rotateX 30 a pickup ends at 10 degrees and a bomb at -50.
                    if (hasScaleUpDown || hasScaleX) {
                        int animationDelta = UnityEngine.Random.Range(0, 2);
                        // level
                        sceneObject.Rotate(rotateX, 0.0f, 0.0f);
                        ObjectAnimatorRotate objAnimator = sceneObject.gameObject.AddComponent<ObjectAnimatorRotate>();
                        objAnimator.animationDelta = animationDelta == 0 ? 5 : -5;
                        objAnimator.rotateAxis = SceneAxis.Y;
                        if (hasScaleX) {
                            sceneObject.Rotate(-80f, 0f, 0f);
                        } else {
                            sceneObject.Rotate(-20f, 0f, 0f);
                        }
                    }
                    // Mines get two spin animators, about Z (1 or 2 steps) and about X (2 to 5
                    // steps), and a pulsing scale of ratio 0.1. Each has a random sign from
                    // getRandomPosNeg.
                    if (hasRotation) {
                        ObjectAnimatorRotate objAnimator = sceneObject.gameObject.AddComponent<ObjectAnimatorRotate>();
                        objAnimator.animationDelta = getRandomPosNeg(1, 3);
                        objAnimator.rotateAxis = SceneAxis.Z;
                        objAnimator = sceneObject.gameObject.AddComponent<ObjectAnimatorRotate>();
                        objAnimator.animationDelta = getRandomPosNeg(2, 6);
                        objAnimator.rotateAxis = SceneAxis.X;
                        ObjectAnimatorScale objAnimatorScale = sceneObject.gameObject.AddComponent<ObjectAnimatorScale>();
                        objAnimatorScale.animationDelta = getRandomPosNeg(2, 6);
                        objAnimatorScale.animationRatio = 0.1f;
                        objAnimatorScale.scaleAxis1 = SceneAxis.X;
                        objAnimatorScale.scaleAxis2 = SceneAxis.Y;
                        objAnimatorScale.scaleAxis3 = SceneAxis.Z;
                    }
                    SceneLevelObject sceneLevelObject = sceneObject.GetComponent<SceneLevelObject>();
                    sceneLevelObject.setLevelObject(levelObject);
                    sceneObject.localScale = scale;
                } else {
                    // Boxes use the toolbar or inventory prefab named with the id suffix, for
                    // example "T0" or "I2". addItem lays out the object inside at pos.x and pos.z.
                    // Only toolbar boxes get SceneLevelMovableObject.
                    Transform newBoxInventory = Object.Instantiate(toolbar ? objectBoxToolbar : objectBoxInventory);
                    newBoxInventory.name = newBoxInventory.name + id;
                    SceneUtils.addItem(newBoxInventory, null, sceneObject, levelObject, pos.x, pos.z, BOX_SCALE, BOX_BACK_WIDTH_RATIO, GameAction.TOOLBAR_ITEM, available, index % 2 == 0, "NONE");
                    newBoxInventory.parent = baseObject;
                    if (toolbar) {
                        newBoxInventory.gameObject.AddComponent<SceneLevelMovableObject>();
                    }
                }
                sceneObject.gameObject.SetActive(true);
            }
            return sceneObject;
        }

        // Apply star with pick animation
        private void applyPickAnimation(Vector3 pos, Transform sceneObject) {
            // The pick spark is spawned at pos as a sibling of the object, under the object's
            // current parent.
            Transform obj = (Object.Instantiate(pickAnimation, pos, Quaternion.identity) as Transform);
            obj.parent = sceneObject.parent;
        }

        // Get a value between min and max. The value can be negative.
        private int getRandomPosNeg(int min, int max) {
            // Random.Range with ints excludes max, so getRandomPosNeg(3, 5) returns 3 or 4 with a
            // random sign: -4, -3, 3 or 4. With min above 0 the result is never 0.
            int abs = UnityEngine.Random.Range(min, max);
            int x = UnityEngine.Random.Range(0, 2) == 0 ? -1 : 1;
            return abs * x;
        }

        // Animation when a new object is placed to a spot
        public void updateNewObjectInSpot(Transform sceneObject, LevelObject levelObject) {
            // load spot enabled animation effect
            Transform spotObj = Object.Instantiate(spotEffect, Vector3.zero, Quaternion.identity) as Transform;
            spotObj.parent = null;
            // arrow has a different position
            if (levelObject.getType() == ELevelObjectType.ARROW) {
                spotObj.position = sceneObject.transform.position + new Vector3(0f, -0.5f, 0f);
            } else {
                spotObj.position = sceneObject.transform.position;
            }
            spotObj.gameObject.SetActive(true);
        }

        // Scale and position for object type
        public bool computePositionScaleAndRotation(LevelObject levelObject, ref Vector3 pos, ref Vector3 scale) {
            bool needFixRotation = true;
            if (levelObject.getType() == ELevelObjectType.BALL) {
                scale.Set(GameFlow.LEVEL_BALL_SIZE, GameFlow.LEVEL_BALL_SIZE, GameFlow.LEVEL_BALL_SIZE);
                needFixRotation = false;
            } else if (levelObject.getType() == ELevelObjectType.BLOCK) {
                pos.Set(pos.x, pos.y - 0.15f * GameFlow.LEVEL_CELL_SIZE, pos.z);
                scale.Set(0.75f * GameFlow.LEVEL_CELL_SIZE, 0.5f * GameFlow.LEVEL_CELL_SIZE, 0.75f * GameFlow.LEVEL_CELL_SIZE);
                needFixRotation = false;
            } else if (levelObject.getType() == ELevelObjectType.MOVABLE_BLOCK) {
                pos.Set(pos.x, pos.y - 0.15f * GameFlow.LEVEL_CELL_SIZE, pos.z);
                scale.Set(0.75f * GameFlow.LEVEL_CELL_SIZE, 0.5f * GameFlow.LEVEL_CELL_SIZE, 0.75f * GameFlow.LEVEL_CELL_SIZE);
                needFixRotation = false;
            } else if (levelObject.getType() == ELevelObjectType.DOOR) {
                pos.Set(pos.x, pos.y - 0.15f * GameFlow.LEVEL_CELL_SIZE, pos.z);
                scale.Set(0.75f * GameFlow.LEVEL_CELL_SIZE, 0.5f * GameFlow.LEVEL_CELL_SIZE, 0.75f * GameFlow.LEVEL_CELL_SIZE);
                needFixRotation = false;
            } else if (levelObject.getType() == ELevelObjectType.BLOCK_ENERGY) {
                pos.Set(pos.x, pos.y - 0.15f * GameFlow.LEVEL_CELL_SIZE, pos.z);
                scale.Set(0.75f * GameFlow.LEVEL_CELL_SIZE, 0.5f * GameFlow.LEVEL_CELL_SIZE, 0.75f * GameFlow.LEVEL_CELL_SIZE);
                needFixRotation = false;
            } else if (levelObject.getType() == ELevelObjectType.ENEMY) {
                scale.Set(GameFlow.LEVEL_ENEMY_SIZE, 0.9f * GameFlow.LEVEL_ENEMY_SIZE, GameFlow.LEVEL_ENEMY_SIZE);
                needFixRotation = false;
            } else if (levelObject.getType() == ELevelObjectType.STAR) {
                scale.Set(GameFlow.LEVEL_SCALE_SMALL.x, GameFlow.LEVEL_SCALE_SMALL.y, GameFlow.LEVEL_SCALE_SMALL.z);
            } else if (levelObject.getType() == ELevelObjectType.COIN) {
                scale.Set(GameFlow.LEVEL_SCALE_SMALL.x, GameFlow.LEVEL_SCALE_SMALL.y, GameFlow.LEVEL_SCALE_SMALL.z);
            } else if (levelObject.getType() == ELevelObjectType.SHIELD) {
                scale.Set(GameFlow.LEVEL_SCALE_SMALL.x, GameFlow.LEVEL_SCALE_SMALL.y, GameFlow.LEVEL_SCALE_SMALL.z);
            } else if (levelObject.getType() == ELevelObjectType.ROOF_VIEWER) {
                scale.Set(GameFlow.LEVEL_SCALE_SMALL.x, GameFlow.LEVEL_SCALE_SMALL.y, GameFlow.LEVEL_SCALE_SMALL.z);
            } else if (levelObject.getType() == ELevelObjectType.KEY) {
                scale.Set(GameFlow.LEVEL_SCALE_SMALL.x, GameFlow.LEVEL_SCALE_SMALL.y, GameFlow.LEVEL_SCALE_SMALL.z);
            } else if (levelObject.getType() == ELevelObjectType.LIGHT) {
                scale.Set(GameFlow.LEVEL_SCALE_SMALL.x, GameFlow.LEVEL_SCALE_SMALL.y, GameFlow.LEVEL_SCALE_SMALL.z);
            } else if (levelObject.getType() == ELevelObjectType.ARROW) {
                scale.Set(GameFlow.LEVEL_SCALE_SMALL.x, GameFlow.LEVEL_SCALE_SMALL.y, GameFlow.LEVEL_SCALE_SMALL.z);
                pos.Set(pos.x, pos.y - 0.3f * GameFlow.LEVEL_CELL_SIZE, pos.z);
                needFixRotation = false;
            } else if (levelObject.getType() == ELevelObjectType.CORNER) {
                scale.Set(GameFlow.LEVEL_SCALE_SMALL.x, GameFlow.LEVEL_SCALE_SMALL.y, GameFlow.LEVEL_SCALE_SMALL.z);
                pos.Set(pos.x, pos.y - 0.3f * GameFlow.LEVEL_CELL_SIZE, pos.z);
                needFixRotation = false;
            } else if (levelObject.getType() == ELevelObjectType.DIRECTION_INVERTER) {
                scale.Set(GameFlow.LEVEL_SCALE_SMALL.x, GameFlow.LEVEL_SCALE_SMALL.y, GameFlow.LEVEL_SCALE_SMALL.z);
            } else if (levelObject.getType() == ELevelObjectType.SPOT_ENABLER) {
                scale.Set(GameFlow.LEVEL_SCALE_SMALL.x, GameFlow.LEVEL_SCALE_SMALL.y, GameFlow.LEVEL_SCALE_SMALL.z);
            } else if (levelObject.getType() == ELevelObjectType.MAGNET) {
                scale.Set(GameFlow.LEVEL_SCALE_SMALL.x, GameFlow.LEVEL_SCALE_SMALL.y, GameFlow.LEVEL_SCALE_SMALL.z);
            } else if (levelObject.getType() == ELevelObjectType.BOMB) {
                scale.Set(GameFlow.LEVEL_SCALE_SMALL.x, GameFlow.LEVEL_SCALE_SMALL.y, GameFlow.LEVEL_SCALE_SMALL.z);
            } else if (levelObject.getType() == ELevelObjectType.REFILL) {
                scale.Set(GameFlow.LEVEL_SCALE_SMALL.x, GameFlow.LEVEL_SCALE_SMALL.y, GameFlow.LEVEL_SCALE_SMALL.z);
            } else {
                scale.Set(GameFlow.LEVEL_SCALE.x, GameFlow.LEVEL_SCALE.y, GameFlow.LEVEL_SCALE.z);
            }
            return needFixRotation;
        }

        private void OnDestroy() {
            // Clears the shared level reference when the scene object is destroyed, so later code
            // in GameFlow cannot reach a level whose scene is gone.
            GameFlow.level = null;
        }

        // Updating the position and direction of the arrow on the scene
        public void refreshArrow(GameObject parent, LevelObjectArrow levelObjectArrow, bool onLoad) {
            // Raises the arrow child (child 0 of the holder) to the active height and scale, then
            // points it at the next direction. With delta 0 the world position keeps the holder's
            // X and Z. The four yaws differ by 90 degrees: UP 180, RIGHT 270, DOWN 0, LEFT 90.
            float zPos = ARROW_ELEMENT_HEIGHT_ACTIVE;
            float delta = 0;
            Transform child = parent.transform.GetChild(0);
            child.localPosition = new Vector3(child.localPosition.x, zPos, child.localPosition.z);
            child.localScale = new Vector3(ARROW_ELEMENT_ACTIVE_SCALE, ARROW_ELEMENT_ACTIVE_SCALE, 1f);
            bool clockwise = levelObjectArrow.isClockwise();
            EDirection nextDirection = levelObjectArrow.getNextDirection();
            Vector3 pos = parent.transform.position;
            if (nextDirection == EDirection.UP) {
                child.transform.position = new Vector3(pos.x, pos.y + zPos, pos.z + delta);
                Quaternion rotationChoosed = Quaternion.Euler(270, 180, 0);
                // At load the rotation is set directly. Later updates replay the one-shot rotate
                // animator toward the new rotation with step 4 when clockwise and -4 otherwise.
                if (onLoad) {
                    child.rotation = rotationChoosed;
                } else {
                    child.GetComponent<ObjectAnimatorRotateOnce>().Reset(clockwise ? 4 : -4, rotationChoosed, true);
                }
            } else if (nextDirection == EDirection.RIGHT) {
                child.transform.position = new Vector3(pos.x + delta, pos.y + zPos, pos.z);
                Quaternion rotationChoosed = Quaternion.Euler(270, 270, 0);
                if (onLoad) {
                    child.rotation = rotationChoosed;
                } else {
                    child.GetComponent<ObjectAnimatorRotateOnce>().Reset(clockwise ? 4 : -4, rotationChoosed, true);
                }
            } else if (nextDirection == EDirection.DOWN) {
                child.transform.position = new Vector3(pos.x, pos.y + zPos, pos.z - delta);
                Quaternion rotationChoosed = Quaternion.Euler(270, 0, 0);
                if (onLoad) {
                    child.rotation = rotationChoosed;
                } else {
                    child.GetComponent<ObjectAnimatorRotateOnce>().Reset(clockwise ? 4 : -4, rotationChoosed, true);
                }
            } else if (nextDirection == EDirection.LEFT) {
                child.transform.position = new Vector3(pos.x - delta, pos.y + zPos, pos.z);
                Quaternion rotationChoosed = Quaternion.Euler(270, 90, 0);
                if (onLoad) {
                    child.rotation = rotationChoosed;
                } else {
                    child.GetComponent<ObjectAnimatorRotateOnce>().Reset(clockwise ? 4 : -4, rotationChoosed, true);
                }
            }
            // The arrow child must have a component that GetComponent<ObjectAnimatorRotate>()
            // returns, or this line throws. Whatever it returns is disabled after every refresh.
            child.gameObject.GetComponent<ObjectAnimatorRotate>().enabled = false;
        }

        // Animate ball when inverting or deactivating directions
        public void refreshBallDirInverted(GameObject gameObject, LevelObjectBall ball) {
            // Ignores both parameters and animates the single inverter effect made in
            // loadResources with a one-shot scale by 1.5 (destroy set, end step 620) plus a Y move
            // with ratio -2. It needs a DIRECTION_INVERTER in the inventory, or dirInverterEffect
            // is null.
            ObjectAnimatorScaleOnce animateInverter = dirInverterEffect.gameObject.AddComponent<ObjectAnimatorScaleOnce>();
            animateInverter.animationDelta = 10;
            animateInverter.animationRatio = 1.5f;
            animateInverter.scaleAxis1 = SceneAxis.X;
            animateInverter.scaleAxis2 = SceneAxis.Y;
            animateInverter.scaleAxis3 = SceneAxis.Z;
            animateInverter.destroy = true;
            animateInverter.animationStepToEnd = 620;
            ObjectAnimatorMoveOnce animateMove = dirInverterEffect.gameObject.AddComponent<ObjectAnimatorMoveOnce>();
            animateMove.animationDelta = 12;
            animateMove.animationRatio = -2f;
            animateMove.moveAxis = SceneAxis.Y;
        }

        // Show the energy if the status needs to be shown
        public void refreshBall(GameObject gameObject, LevelObjectBall ball) {
            // The ball root keeps holder, fail effect and explosion as children 0 to 2. Any child
            // at index 3 is taken to be the old energy indicator and is destroyed before the new
            // one is added.
            int childrenNum = gameObject.transform.parent.childCount;
            if (childrenNum > 3) {
                Object.DestroyObject(gameObject.transform.parent.GetChild(3).gameObject);
            }
            if (showBallEnergy) {
                Transform energyObject = null;
                // Energy 3 and 2 get their own indicator, and any other value, including 0, shows
                // the energy 1 indicator. It sits 1.5 up and 0.52 cells ahead of the root at 0.8
                // of its size. energy1..3 must have been loaded by loadResource for this to work.
                int energy = ball.getEnergy();
                if (energy == 3) {
                    energyObject = Object.Instantiate(energy3);
                } else if (energy == 2) {
                    energyObject = Object.Instantiate(energy2);
                } else {
                    energyObject = Object.Instantiate(energy1);
                }
                energyObject.parent = gameObject.transform.parent;
                energyObject.localPosition = new Vector3(0f, 1.5f, GameFlow.LEVEL_CELL_SIZE * 0.52f);
                energyObject.localScale *= 0.8f;
            }
        }

        // Activate or Deactivate Remover
        public void refreshRemover(GameObject gameObject, LevelObjectRemover rem) {
            // A disabled remover gets the red material on its child 1, its animator stopped, and
            // the on-effect hidden. An enabled one gets green, a restarted animator and the effect
            // on the dynamic layer. The effect is the root's child 1, added by
            // instantiateSceneObject. On the first call the remover has no parent yet, so the
            // layer change is skipped here and done in instantiateSceneObject.
            if (!rem.isEnabled()) {
                gameObject.transform.GetChild(1).GetComponent<MeshRenderer>().material = redMaterial;
                gameObject.GetComponent<ObjectAnimator>().enabled = false;
                Transform parentTransform = gameObject.transform.parent;
                if (parentTransform != null) {
                    SceneUtils.setLayer(parentTransform.GetChild(1).gameObject, GameFlow.HIDDEN_LAYER);
                }
            } else {
                gameObject.transform.GetChild(1).GetComponent<MeshRenderer>().material = greenMaterial;
                int posOrNeg = Random.Range(0, 2);
                // Each enabling call may flip the sign of animationDelta at random, so the spin
                // direction can change every time the remover is enabled again.
                gameObject.GetComponent<ObjectAnimator>().animationDelta *= posOrNeg == 0 ? -1 : 1;
                gameObject.GetComponent<ObjectAnimator>().enabled = true;
                Transform parentTransform = gameObject.transform.parent;
                if (parentTransform != null) {
                    SceneUtils.setLayer(parentTransform.GetChild(1).gameObject, GameFlow.DYNAMIC_LAYER);
                }
            }
        }

        // get Which is the active element in the animator that shows only the directions available
        private int getArrowChildIndex(LevelObjectArrow levelObjectArrow) {
            // Counts only the directions that are set, in the order UP, RIGHT, DOWN, LEFT, and
            // returns the position of the next direction among them. With UP unset and the rest
            // set, next DOWN returns 1. If next is not among the set directions, the result is the
            // number of set directions.
            EDirection next = levelObjectArrow.getNextDirection();
            int childIndex = 0;
            if (levelObjectArrow.getDirectionUp() != LevelObjectArrow.EDirectionSet.UNSET) {
                if (next == EDirection.UP) {
                    return childIndex;
                }
                childIndex++;
            }
            if (levelObjectArrow.getDirectionRight() != LevelObjectArrow.EDirectionSet.UNSET) {
                if (next == EDirection.RIGHT) {
                    return childIndex;
                }
                childIndex++;
            }
            if (levelObjectArrow.getDirectionDown() != LevelObjectArrow.EDirectionSet.UNSET) {
                if (next == EDirection.DOWN) {
                    return childIndex;
                }
                childIndex++;
            }
            if (levelObjectArrow.getDirectionLeft() != LevelObjectArrow.EDirectionSet.UNSET) {
                if (next == EDirection.LEFT) {
                    return childIndex;
                }
                childIndex++;
            }
            return childIndex;
        }

        public void animateSwitch(GameObject gameObject, int step) {
            int mod = step % 20;
        }

        // Used for Spot bomb - put the bomb shadow according to the animation
        public void animateSpotBomb(GameObject gameObject, int step) {
            // Runs a 20-step cycle that switches material every 10 steps: step % 20 equal to 19
            // shows the second bomb material, and 9 shows the first. Step 29 gives 9, so the first
            // material.
            int mod = step % 20;
            if (mod == 19) {
                gameObject.GetComponent<MeshRenderer>().material = spotBomb2;
            } else if (mod == 9) {
                gameObject.GetComponent<MeshRenderer>().material = spotBomb1;
            }
        }

        // load animation for support's halo with two intensities
        public void animateHalo(GameObject gameObject, int step) {
            // Uses the same 10-step alternation as animateSpotBomb to swap two halos. The object
            // must carry at least two ObjectHalo components, and the first one shows on the 9
            // beat.
            int mod = step % 20;
            if (mod == 19) {
                ObjectHalo[] lights = gameObject.GetComponents<ObjectHalo>();
                lights[0].hide();
                lights[1].show();
            } else if (mod == 9) {
                ObjectHalo[] lights = gameObject.GetComponents<ObjectHalo>();
                lights[0].show();
                lights[1].hide();
            }
        }

        // When Level is solved and SceneLevelEnd is shown, this function creates and set position of the NewObjects won by the user
        // Accepted stars and coins are not showd although they are handled as newObjects
        public List<Transform> ShowLevelEndOKNewObjects() {
            // Builds boxes at level end for each newly won object except stars and coins. Each is
            // parked at z -1000, moved to the main layer, given green halos and a tip, and
            // returned for the caller to place. SceneLoaded is reported only when the list of new
            // objects is not null.
            List<Transform> objNewInventoryObjects = new List<Transform>();
            GameObject cam = GameObject.Find("MainCamera");
            int numNewObject = 0;
            IList<LevelObject> newInventoryObjects = GameFlow.level.getInventory().getNewObjects();
            if (newInventoryObjects != null) {
                foreach (LevelObject levelObjectNew in newInventoryObjects) {
                    if (levelObjectNew.getType() != ELevelObjectType.STAR && levelObjectNew.getType() != ELevelObjectType.COIN) {
                        numNewObject++;
                        // The object's removed flag is cleared before it is built, so its model is
                        // no longer marked removed when its scene copy is created.
                        levelObjectNew.setRemoved(false);
                        Vector3 pos = new Vector3(0, 0, -1000f);
                        Transform objectNew = instantiateSceneObject(levelObjectNew, pos, false, true, 0.0f, "LevelEndNewObject" + numNewObject, 0, false);
                        objectNew.gameObject.layer = GameFlow.MAIN_LAYER;
                        objectNew.parent.gameObject.layer = GameFlow.MAIN_LAYER;
                        objectNew.parent.position = pos;
                        objectNew.parent.GetComponent<SceneLevelObject>().enabled = false;
                        foreach (ObjectHalo objectHalo in objectNew.parent.GetComponents<ObjectHalo>()) {
                            objectHalo.setHaloMaterial(haloGreen);
                            objectHalo.setIsObject();
                            objectHalo.setLayer(GameFlow.MAIN_LAYER);
                            objectHalo.ForceUpdate(cam);
                        }
                        objectNew.GetComponent<SceneLevelObject>().enabled = false;
                        Transform tipNew = SceneUtils.addTip(objectNew.parent, LevelObjectsInfos.getTextKey(levelObjectNew), ETipType.AVAILABLE);
                        tipNew.localScale *= 1.5f;
                        tipNew.GetComponent<ObjectNewLabel>().group = "NewInventoryObjects";
                        tipNew.parent = objectNew.parent;
                        objNewInventoryObjects.Add(objectNew);
                        objectNew.parent.parent = null; // the parent will be scaled only, so we need to set it to null
                    }
                }
                GameFlow.SceneLoaded();
            }
            return objNewInventoryObjects;
        }

        // Update stars. It is used when levelObject is involved, on add or show
        public void UpdateStars(bool onLoad) {
            // Redraws the three star slots Stars1 to Stars3. At load, slot n lights up when the
            // saved count is at least n, and slots above it get a focus spark. Later calls add the
            // stars among the inventory's new objects to the saved count. Reads GameFlow.level,
            // not the field.
            Level level = GameFlow.level;
            int levelId = level.getLevelId();
            int starsOnLoadNewValue = starsOnLoad;
            // If not loaded, update counter
            if (!onLoad) {
                IList<LevelObject> newInventoryObjects = level.getInventory().getNewObjects();
                if (newInventoryObjects != null) {
                    for (int i = 0; i < newInventoryObjects.Count; i++) {
                        if (newInventoryObjects[i].getType() == ELevelObjectType.STAR) {
                            starsOnLoadNewValue++;
                        }
                    }
                }
            }
            if (onLoad || starsOnLoadNewValue >= 1) {
                GameObject go = GameObject.Find("Stars1");
                // Saved 1 at load: Stars1 lights up, while Stars2 and Stars3 get sparks. Picking
                // up one star later gives 2, so Stars2 lights up, and because 2 is above lastStars
                // 1, its first child (the spark) is activated. lastStars then becomes 2, so
                // repeating the same call activates nothing.
                if (onLoad && starsOnLoadNewValue < 1) {
                    Transform objAddStar = Object.Instantiate(focusAnimation, go.transform.position, Quaternion.identity) as Transform;
                    objAddStar.gameObject.layer = GameFlow.TOOLBAR_LAYER;
                    objAddStar.parent = go.transform;
                }
                if (starsOnLoadNewValue >= 1) {
                    go.GetComponent<MeshRenderer>().material = starOn;
                    go.GetComponent<ObjectAnimator>().enabled = true;
                    if (starsOnLoadNewValue > lastStars && go.transform.childCount > 0) {
                        go.transform.GetChild(0).gameObject.SetActive(true);
                    }
                }
            }
            if (onLoad || starsOnLoadNewValue >= 2) {
                GameObject go = GameObject.Find("Stars2");
                if (onLoad && starsOnLoadNewValue < 2) {
                    Transform objAddStar = Object.Instantiate(focusAnimation, go.transform.position, Quaternion.identity) as Transform;
                    objAddStar.gameObject.layer = GameFlow.TOOLBAR_LAYER;
                    objAddStar.parent = go.transform;
                }
                if (starsOnLoadNewValue >= 2) {
                    go.GetComponent<MeshRenderer>().material = starOn;
                    go.GetComponent<ObjectAnimator>().enabled = true;
                    if (starsOnLoadNewValue > lastStars && go.transform.childCount > 0) {
                        go.transform.GetChild(0).gameObject.SetActive(true);
                    }
                }
            }
            if (onLoad || starsOnLoadNewValue >= 3) {
                GameObject go = GameObject.Find("Stars3");
                if (onLoad && starsOnLoadNewValue < 3) {
                    Transform objAddStar = Object.Instantiate(focusAnimation, go.transform.position, Quaternion.identity) as Transform;
                    objAddStar.gameObject.layer = GameFlow.TOOLBAR_LAYER;
                    objAddStar.parent = go.transform;
                }
                if (starsOnLoadNewValue >= 3) {
                    go.GetComponent<MeshRenderer>().material = starOn;
                    go.GetComponent<ObjectAnimator>().enabled = true;
                    if (starsOnLoadNewValue > lastStars && go.transform.childCount > 0) {
                        go.transform.GetChild(0).gameObject.SetActive(true);
                    }
                }
            }
            lastStars = starsOnLoadNewValue;
        }

        // animate hints where the Ball on the Toolbar must start and where the Arrow is placed to reach the Goal (SPOT with attachedObject)
        public void showHints() {
            // Animates one hand pointer for each hint viewed. It returns early when the level has
            // no hints or none has been viewed. It finishes by calling GameFlow.AppPausing.
            int countSolutions = level.getHintsCount();

            // if there is no Hints, nothing to do
            if (countSolutions < 1) {
                return;
            }

            int hintsViewed = Configs.getLevelSolutionHints(level.getLevelId(), level.getCurrentSolutionId());
            // if user has not viewed any hint, nothing to show
            if (hintsViewed < 1) {
                return;
            }

            // if there are hints, show them one by one
            SceneObjectEnableDisable objectEnDisable = GameObject.Find("HintsInfo").GetComponent<SceneObjectEnableDisable>();
            objectEnDisable.reset();

            for (int i = 0; i < hintsViewed; i++) {
                // Each hint is "toolbarIndex,spotIndex". For example, "2,0" pairs toolbar item 2
                // with spot 0. A malformed number makes int.Parse throw FormatException, and
                // hintsViewed must not be larger than the number of hint strings.
                string solution = level.getHints()[i];
                string[] movements = solution.Split(',');
                int posToolbar = int.Parse(movements[0]);
                int posSpot = int.Parse(movements[1]);
                LevelObject obj1 = level.getToolbar().getItems()[posToolbar];
                LevelObject obj2 = level.getLevelObject(ELevelObjectType.SPOT, posSpot);

                // create a helper with a ball to be moved to the Toolbar position
                Transform move = SceneUtils.addNewHandArrow(level, obj1, EPointerType.MOVING_HAND, EDirection.UP, EDirection.RIGHT, 1f, ELevelTipType.LEVEL_OBJECT);
                // The pointer's own move and scale animators are turned off and replaced by a
                // move-and-scale animator (ratio 0.2, step 10) aimed at the spot.
                move.gameObject.GetComponent<ObjectAnimatorMove>().enabled = false;
                move.gameObject.GetComponent<ObjectAnimatorScale>().enabled = false;

                // replace animators position to Toolbar and its position relative to the Dynamic camera
                ObjectAnimatorMoveAndScale animatorMoveAndScale = move.gameObject.AddComponent<ObjectAnimatorMoveAndScale>();
                animatorMoveAndScale.animationRatio = 0.2f;
                animatorMoveAndScale.animationDelta = 10;
                animatorMoveAndScale.horizontal = true;
                animatorMoveAndScale.pointerType = EPointerType.MOVING_HAND;

                Transform arrow = SceneUtils.addNewHandArrow(level, obj2, EPointerType.MOVING_HAND, EDirection.UP, EDirection.RIGHT, 0.5f, ELevelTipType.LEVEL_OBJECT);

                InputManager manager = GameManager.getGameManager().getInputManager();
                // The spot pointer's world position is turned into screen coordinates with the
                // dynamic camera and back into world coordinates with the toolbar camera, so the
                // hand moves to where the spot appears on screen and keeps its own Y. The helper
                // pointer is destroyed once its position and rotation are read.
                Vector3 screenPos = manager.getDynamicCamera().WorldToScreenPoint(arrow.position);
                Vector3 toolbarPos = manager.getToolbarCamera().ScreenToWorldPoint(screenPos);
                animatorMoveAndScale.endPos = new Vector3(toolbarPos.x, move.position.y, toolbarPos.z);
                animatorMoveAndScale.endRot = arrow.localRotation;
                Object.DestroyObject(arrow.gameObject);

                // start the hand animation
                ObjectHand handObject = move.gameObject.GetComponent<ObjectHand>();
                if (handObject != null) {
                    handObject.blocking = true;
                    handObject.Start();
                    handObject.setEnabled(true);
                }

                // Pointers start on the hidden layer and are handed to the panel's enable and
                // disable controller, which shows them as its start call proceeds.
                move.name = "HintObject";
                SceneUtils.setLayer(move.gameObject, GameFlow.HIDDEN_LAYER);
                objectEnDisable.addSceneObj(move);
            }
            objectEnDisable.start();

            GameFlow.AppPausing();
        }

        public void resetObjectPositionAndScale(Transform obj, Vector3 pos, Vector3 scale) {
            // The GameManager's busy counter is set to the number of steps moveObject reports for
            // the move, so isBusy stays true until the move has finished.
            GameManager.getGameManager().setBusySteps(SceneUtils.moveObject(obj, obj.localPosition, pos, false, GameFlow.TOOLBAR_LAYER));
            SceneUtils.scaleObject(obj, obj.localScale, scale);
        }

        // cant interact while moving or animating
        private bool isBusy() {
            // True while the GameManager counts busy steps, such as the ones
            // resetObjectPositionAndScale sets.
            return GameManager.getGameManager().isBusy();
        }

        /// <summary>
        /// Gems the next level needs, as set in Awake. It is 0 when the next level is in another
        /// pack or is reserved for a future update.
        /// </summary>
        public int getNextLevelGemsNeeded() {
            return nextLevelGemsNeeded;
        }

        public bool getIgnoreNextLevelPrompt() {
            return ignoreNextLevelPrompt;
        }

        public void setIgnoreNextLevelPrompt(bool ignoreNextLevelPrompt) {
            this.ignoreNextLevelPrompt = ignoreNextLevelPrompt;
        }
    }
}
