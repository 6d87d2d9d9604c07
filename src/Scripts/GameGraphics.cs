/*
 * Holds the game's shared colors, fixed positions and limits, along with references to scene
 * objects and assets loaded from Resources, all as static fields. Three loaders fill these fields.
 * LoadGeneralResources finds the canvas, the camera component, the weapon prefabs, the loading
 * sprites and the sound component. LoadStageResources and LoadLoadoutResources each call it first,
 * then fill their own group, much of it looked up under CANVAS, so the canvas must be found before
 * those lookups run. A field stays null until the loader that sets it has run in a scene holding
 * the named objects. trace joins its arguments into one log line.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.PostProcessing;

/// <summary>
/// Static fields live for the whole process and outlast scene loads, but scene objects they point
/// to are destroyed with their scene, so those references are only valid after the current scene's
/// loader has run again.
/// </summary>
public static class GameGraphics {

	#region COLORS
	/// <summary>
	/// Components given as 120/255f ≈ 0.47, 140/255f ≈ 0.55 and 150/255f ≈ 0.59; the three-argument
	/// Color constructor sets alpha to 1.
	/// </summary>
	public static Color DAY_ATMOSPHERE_COLOR = new Color(120 / 255f, 140 / 255f, 150 / 255f);
	public static Color NIGHT_ATMOSPHERE_COLOR = new Color(0.0f, 0.07f, 0.15f, 1);
	public static Color RED_EMISSION = new Color(0.8f, 0.3f, 0.3f, 1f);
	public static Color COLOR_MAT_BLACK = new Color(0.03f, 0.03f, 0.03f);
	public static Color COLOR_MAT_ORANGE = new Color(0.85f, 0.37f, 0.03f);
	public static Color COLOR_RED_ORANGE = new Color(1.0f, 0.3f, 0.0f, 1.0f);
	public static Color COLOR_MAT_CYAN = new Color(0.15f, 0.73f, 0.72f); 
	/// <summary>
	/// Same hue as COLOR_MAT_CYAN, except green is 0.72 instead of 0.73, with alpha 0.5 for half
	/// transparency.
	/// </summary>
	public static Color COLOR_BLUE_HALFOP = new Color(0.15f, 0.72f, 0.72f, 0.5f); 
	public static Color COLOR_MAT_GREEN = new Color(0.25f, 0.45f, 0.07f); 
	public static Color COLOR_MAT_GREEN_BRIGHT = new Color(0, 0.9f, 0);
	public static Color COLOR_LIGHT_BLUE = new Color(0, 0.56f, 0.64f);
	public static Color COLOR_MAT_RED = new Color(0.7f, 0, 0);
	public static Color COLOR_MAT_ROSE = new Color(0.88f, 0, 0.47f);
	
	public static Color COLOR_UI_ORANGE = new Color(1.0f, 0.58f, 0.0f, 1.0f);
	public static Color COLOR_UI_RED = new Color(1.0f, 0.2f, 0.1f, 1.0f);
	public static Color COLOR_UI_VIVIDBLUE = new Color(0.0f, 1.0f, 1.0f, 1.0f);


	/// <summary>
	/// Static initializers run in textual order, so the color fields above are already set here.
	/// Color is a struct, so the array holds copies: reassigning COLOR_MAT_CYAN later does not
	/// change MAT_COLORS[0].
	/// </summary>
	public static Color[] MAT_COLORS = {COLOR_MAT_CYAN, COLOR_MAT_GREEN, COLOR_MAT_ORANGE, COLOR_MAT_RED, COLOR_MAT_ROSE, COLOR_MAT_BLACK };
	#endregion

	public static GameObject GAME_STAGE;
	public static GameStage GAME_STAGE_COMPONENT;
	public static GameObject CANVAS;
	public static StageCamera MAIN_CAMERA;
	public static MainLightsDeem MAIN_LIGHTS_DEEM;
	public static StageTerrain TERRAIN;

	/// <summary>
	/// These are compile-time constants, unlike the static Color and Vector3 fields, which any code
	/// can reassign at runtime. Z_ENEMY_MIN and Z_ENEMY_MAX bound a span of 1 to 16 units.
	/// </summary>
	public const float Z_ENEMY_MAX = 16.00f;
	public const float Z_ENEMY_MIN = 1;
	public const float SCREEN_BOTTOM = -7;
	public const float X_LIMIT = 7.00f;
	public const float MAIN_LIGHT_I = 2.57f;

	#region CAMERA_POSITIONS
	public static Vector3 STAGE_CAMERA_DEFAULT_POS = new Vector3(0, 18.7f, 4.21f);
	/// <summary>
	/// Quaternion.Euler takes degrees, so an 87-degree turn about X tilts the camera placed 18.7
	/// units up almost straight down.
	/// </summary>
	public static Quaternion STAGE_CAMERA_DEFAULT_ROT = Quaternion.Euler(new Vector3(87, 0.0f, 0.0f));
	public static Vector3 STAGE_CAMERA_DEFAULT_POS_1ST_PERSON = new Vector3(-0.5f, -0.8f, -12.6f);
	public static Quaternion STAGE_CAMERA_DEFAULT_ROT_1ST_PERSON = Quaternion.Euler(new Vector3(10, 0.0f, 10));
	public const float HERO_SHIP_Y_1ST_PERSON = -3.5f;

	public static Vector3 BASE_CAMERA_DEFAULT_POS = new Vector3(0, 9.77f, -2.6f);
	/// <summary>
	/// A 75-degree tilt from a lower height of 9.77, so this view is less steep than the stage
	/// view.
	/// </summary>
	public static Quaternion BASE_CAMERA_DEFAULT_ROT = Quaternion.Euler(new Vector3(75, 0.0f, 0.0f));
	public static Vector3 BASE_CAMERA_DEFAULT_POS_1ST_PERSON = new Vector3(1.85f, 2.38f, 6.52f);
	public static Quaternion BASE_CAMERA_DEFAULT_ROT_1ST_PERSON = Quaternion.Euler(new Vector3(164, 14, -180));
	public static Vector3 CRUISER_CAMERA_DEFAULT_POS = new Vector3(0.76f, 2.0f, 4.8f);
	public static Quaternion CRUISER_CAMERA_DEFAULT_ROT = Quaternion.Euler(new Vector3(43, -24.5f, 0.0f));
	public static Vector3 CRUISER_CAMERA_INTRO_POS = new Vector3(2.4f, -1.4f, 7.4f);
	/// <summary>
	/// A point 20 units out on every axis, kept as a plain position value.
	/// </summary>
	public static Vector3 STAGE_OUTSIDE_POS = new Vector3(20, 20, 20);
	#endregion

	public static Quaternion QUATERNION_ZERO;
	public static float INTERUPTION_ROTATION = 30.0f;

	#region SOUND_RESOURCES
	public static GameSound GAME_SOUND;
	#endregion

	#region VISUAL_RESOURCES
	public static GameObject LOADING;
	public static GameObject GARRETT;
	public static GameObject STATE_FAIL;
	public static Tween STATE_FAIL_TWEEN;
	public static GameObject STATE_SUCCESS;
	public static Tween STATE_SUCCESS_TWEEN;
	public static Text TEXT_HI_SCORES;
	public static Text TEXT_SCORES;
	public static GameObject COLLECTIBLE_RESTORE;
	public static GameObject COLLECTIBLE_BOOM;
	public static GameObject COLLECTIBLE_XP;
	public static GameObject TOP_PANEL;
	public static RectTransform TOP_PANEL_TRANSFORM;
	/// <summary>
	/// Set in code, not read from the scene, so moving the panel in the editor does not change this
	/// value.
	/// </summary>
	public static Vector3 TOP_PANEL_IN_ACTION_POS = new Vector3(.0f, 140.0f, .0f);
	public static GameObject ARMOR_PREFAB;
	public static GameObject PROGRESS_BAR;
	public static GameObject CONTROL_SHIP_UI;
	public static GameObject MESSAGE_UI;
	public static GameObject WARNING_UI;
	public static GameObject SPEED_LANE;
	public static GameObject RAM_INDICATOR;
	public static GameObject BLOCK_SHIP;
	public static GameObject CRU_MODULE;
	public static GameObject DEFENDER_BOT;
	public static GameObject DEFENDER_BOT_BROKEN;
	#endregion

	#region SPRITES RESURSES
	public static Sprite SCORES_10;
	public static Sprite SCORES_50;
	public static Sprite SCORES_70;
	public static Sprite SCORES_100;
	public static Sprite SCORES_200;

	public static Sprite WAVE_CLEARED;
	public static Sprite AWESOME;
	public static Sprite BOOM;
	public static Sprite ICON_LASER;
	public static Sprite PROXY_LASER;
	public static Sprite ICON_PULSE;
	public static Sprite PROXY_PULSE;
	public static Sprite ICON_ARC;
	public static Sprite PROXY_ARC;
	public static Sprite ICON_BEAM;
	public static Sprite PROXY_BEAM;
	public static Sprite MOUNT_IND_CENTER;
	public static Sprite MOUNT_IND_SIDES;
	public static Sprite RANK_A;
	public static Sprite RANK_B;
	public static Sprite RANK_C;
	public static Sprite RANK_D;
	public static Sprite RANK_S;
	public static Sprite LOADING_PIT;
	public static Sprite LOADING_MAP;
	public static Sprite LOADING_SILVA;
	public static Texture CRUISER_SUCCESS;
	public static Texture CRUISER_FAIL;
	#endregion

	#region PREFAB_INSTANCES
	public static LoadoutMisc LOADOUT_MISC;
	public static GameObject BASE_HARDPOINT_CENTER;
	public static GameObject BASE_HARDPOINT_LEFT;
	public static GameObject BASE_HARDPOINT_RIGHT;
	public static GameObject BASE_START_STAGE;
	public static GameObject BASE_STAR_MAP;
	public static GameObject BASE_PAINT;
	public static GameObject BASE_ARMOR_CONTAINER;
	public static GameObject BASE_FIRERATE_CONTAINER;
	public static GameObject BASE_ARMOR_PLUS;
	public static GameObject BASE_ARMOR_MINUS;
	public static GameObject BASE_LEVEL_BAR_CONTAINER;
	public static RectTransform BASE_LEVEL_BAR;
	public static LevelBadge LEVEL_BADGE;
	public static GameObject BASE_ARMOR;
	public static GameObject BASE_RATE_PLUS;
	public static GameObject BASE_RATE_MINUS;
	public static GameObject BASE_FIRE_RATE;
	public static GameObject BASE_TABS;
	public static GameObject BASE_EXIT_PAINT;
	public static GameObject BASE_PAINT_BODY;
	public static GameObject BASE_PAINT_STROKE;
	#endregion

	#region PREFAB_RESURSES
	public static GameObject TURRET_PREFAB;
	public static GameObject INTERSEPTOR_PREFAB;
	public static GameObject REWARD_BOT_PREFAB;
	public static GameObject WEAPON_LASER;
	public static GameObject WEAPON_PULSE;
	public static GameObject WEAPON_ARC;
	public static GameObject WEAPON_BEAM;
	public static GameObject WEAPON_TURRET;
	public static Material MAT_RED;
	public static Material MAT_RED_BRIGHT;
	public static Material MAT_WHITE;
	public static Material MAT_OCHRA;
	public static Material MAT_GREEN;
	public static Material MAT_BLACK_TRANSPARENT;
	public static GameObject PS_CHARGE;
	public static GameObject TERRAIN_PATCH_RESURRECTION;
	public static GameObject PS_TO_COLLECT;
	public static GameObject PS_TO_AVOID;
	public static GameObject TYPOGRAPHY_COLLECT;
	public static GameObject TYPOGRAPHY_GET_HIM;
	public static GameObject TYPOGRAPHY_LEVEL_BADGE;
	public static GameObject TYPOGRAPHY_0;
	public static GameObject TYPOGRAPHY_1;
	public static GameObject TYPOGRAPHY_2;
	public static GameObject TYPOGRAPHY_3;
	public static GameObject TYPOGRAPHY_4;
	public static GameObject TYPOGRAPHY_5;
	public static GameObject TYPOGRAPHY_6;
	public static GameObject TYPOGRAPHY_7;
	public static GameObject TYPOGRAPHY_8;
	public static GameObject TYPOGRAPHY_9;
	public static GameObject TERRAIN_GENERATION_TRIGGER;
	public static GameObject DIRECTION;
	public static GameObject DIRECTION_ADDON;
	public static GameObject FLOOR;
	public static GameObject GARRETT_LIGHT;
	public static Text ARMOR_TEXT;
	public static Text FIRE_RATE_TEXT;
	public static TextMesh POINTS_AVAILABLE_TEXT;
	public static TextMesh POINTS_LOADED_TEXT;
	public static GameObject DAMAGE;
	#endregion

	#region RESOURCE_PATHS
	/// <summary>
	/// These are paths, not assets: nothing here loads them, so callers pass them to Resources.Load
	/// themselves. Paths are relative to a Resources folder and carry no file extension.
	/// </summary>
	public static string PS_IMPACT = "Prefabs/Particles/PSImpact";
	public static string PS_EXPLOSION = "Prefabs/Particles/PSExplosion";
	public static string TERRAIN_PATCH_SILVA_1 ="Prefabs/Terrain/Silva/SilvaPatch1";
	public static string TERRAIN_PATCH_SILVA_2 ="Prefabs/Terrain/Silva/SilvaPatch2";
	public static string TERRAIN_PATCH_SILVA_3 ="Prefabs/Terrain/Silva/SilvaPatch3";
	public static string TERRAIN_PATCH_SILVA_CAVE_1 = "Prefabs/Terrain/Silva/SilvaCavePatch1";
	public static string STAGE_TRIGGER = "Prefabs/Triggers/StageTrigger";
	public static string EXPLOSION_LIGHT = "Prefabs/Lights/ExplosionLight";
	#endregion

	#region POSTPROCESSING_PROFILES
	public static PostProcessingProfile PROFILE_CARTOON;
	public static PostProcessingProfile PROFILE_CARTOON_DEFEAT;
	#endregion

	#region LOADING METHODS
	/// <summary>
	/// CANVAS and GAME_SOUND are only looked up when null, while the weapon prefabs and loading
	/// sprites are reassigned on every call. Unity reports a destroyed object as == null, so after
	/// a scene change both guarded fields are looked up again.
	/// </summary>
	public static void LoadGeneralResources(){

		// LOAD CANVAS
		if(CANVAS == null)
			CANVAS = GameObject.FindGameObjectWithTag ("MainCanvas");

		// Camera.main is the camera tagged MainCamera. If there is none, this line throws; if that
		// camera lacks a StageCamera, MAIN_CAMERA becomes null.
		MAIN_CAMERA = Camera.main.GetComponent<StageCamera> ();

		// LOAD WEAPONS RESURCES
		WEAPON_LASER = Resources.Load("Prefabs/Weapons/Laser") as GameObject;
		// Each `as GameObject` load yields null instead of throwing when the path is missing or
		// holds another asset type, so a bad path only shows up later, where the field is used.
		WEAPON_PULSE = Resources.Load("Prefabs/Weapons/Pulse") as GameObject;
		WEAPON_ARC = Resources.Load("Prefabs/Weapons/Arc") as GameObject;
		WEAPON_BEAM = Resources.Load("Prefabs/Weapons/Beam") as GameObject;

		// Loaded as a prefab asset, not found in the scene, so anyone who wants it on screen must
		// instantiate it.
		LOADING = Resources.Load("Prefabs/UI/Loading") as GameObject;
		LOADING_PIT = Resources.Load<Sprite>("Prefabs/Maps/UI_maps/pit");
		LOADING_MAP = Resources.Load<Sprite>("Prefabs/Maps/UI_maps/star-map");
		LOADING_SILVA = Resources.Load<Sprite>("Prefabs/Maps/UI_maps/silva");

		// Found by object name across active scene objects. If no active object has that name,
		// Find returns null and the GetComponent call throws.
		if(GAME_SOUND == null){ 
			GAME_SOUND = GameObject.Find("SharedSounds").GetComponent<GameSound>();
		}

	}

	/// <summary>
	/// Must call LoadGeneralResources first: the CANVAS lookups below dereference CANVAS directly
	/// and would throw if it were still null.
	/// </summary>
	public static void LoadStageResources(){

		LoadGeneralResources();
		
		// If no object carries this tag, the result is null and the next line throws. With several
		// tagged objects, Unity returns just one of them.
		GAME_STAGE = GameObject.FindGameObjectWithTag("GameStage"); // Only one instance!
		GAME_STAGE_COMPONENT = GAME_STAGE.GetComponent<GameStage>();
		MAIN_LIGHTS_DEEM = GameObject.Find("MainLights").GetComponent<MainLightsDeem>();
		// StageTerrain and GameStage are read from the same GAME_STAGE object, so both components
		// must sit on it.
		TERRAIN = GAME_STAGE.GetComponent<StageTerrain> ();
		GARRETT =  Resources.Load("Prefabs/Characters/Garrett") as GameObject;

		// Transform.Find with a plain name searches only direct children, so StateFail must be an
		// immediate child of the canvas.
		STATE_FAIL = CANVAS.transform.Find("StateFail").gameObject;
		// The Tween is taken from the first child of StateFail, so reordering that object's
		// children changes which component is read.
		STATE_FAIL_TWEEN = STATE_FAIL.transform.GetChild(0).GetComponent<Tween>();
		STATE_SUCCESS = CANVAS.transform.Find("StateSuccess").gameObject;
		STATE_SUCCESS_TWEEN = STATE_SUCCESS.transform.GetChild(0).GetComponent<Tween>();


		// Tag lookups are case-sensitive; these two tags differ in capitalization, and each must
		// match exactly.
		TEXT_SCORES = GameObject.FindGameObjectWithTag("Scores").GetComponent<Text>();
		TEXT_HI_SCORES = GameObject.FindGameObjectWithTag("highScores").GetComponent<Text>();
		TOP_PANEL = CANVAS.transform.Find("TopPanel").gameObject;
		// Cached here so code that moves the top panel does not need to call GetComponent again.
		TOP_PANEL_TRANSFORM = TOP_PANEL.GetComponent<RectTransform>();

		TERRAIN_PATCH_RESURRECTION = Resources.Load("Prefabs/Terrain/Resurrection/ResurrectionPlane") as GameObject;
		PS_TO_COLLECT = Resources.Load("Prefabs/Particles/PSToCollect") as GameObject;
		// The field named for objects to avoid loads the asset stored at PSArray, not one named
		// after the field.
		PS_TO_AVOID = Resources.Load("Prefabs/Particles/PSArray") as GameObject;

		TYPOGRAPHY_COLLECT = Resources.Load("Prefabs/Typography/CollectTypography") as GameObject;
		TYPOGRAPHY_GET_HIM = Resources.Load("Prefabs/Typography/GetHimTypography") as GameObject;
		TYPOGRAPHY_LEVEL_BADGE = Resources.Load("Prefabs/Typography/LevelBadge") as GameObject;
		TYPOGRAPHY_0 = Resources.Load("Prefabs/Typography/0") as GameObject;
		TYPOGRAPHY_1 = Resources.Load("Prefabs/Typography/1") as GameObject;
		TYPOGRAPHY_2 = Resources.Load("Prefabs/Typography/2") as GameObject;
		TYPOGRAPHY_3 = Resources.Load("Prefabs/Typography/3") as GameObject;
		TYPOGRAPHY_4 = Resources.Load("Prefabs/Typography/4") as GameObject;
		TYPOGRAPHY_5 = Resources.Load("Prefabs/Typography/5") as GameObject;
		TYPOGRAPHY_6 = Resources.Load("Prefabs/Typography/6") as GameObject;
		TYPOGRAPHY_7 = Resources.Load("Prefabs/Typography/7") as GameObject;
		TYPOGRAPHY_8 = Resources.Load("Prefabs/Typography/8") as GameObject;
		TYPOGRAPHY_9 = Resources.Load("Prefabs/Typography/9") as GameObject;
		// Unlike the typography prefabs around it, DAMAGE is an existing object under the canvas,
		// so it is shown or hidden rather than instantiated.
		DAMAGE = CANVAS.transform.Find("Damage").gameObject;

		COLLECTIBLE_RESTORE = Resources.Load("Prefabs/Collectibles/CollectibleRestore") as GameObject;
		COLLECTIBLE_BOOM = Resources.Load("Prefabs/Collectibles/CollectibleBoom") as GameObject;
		COLLECTIBLE_XP = Resources.Load("Prefabs/Collectibles/CollectibleXP") as GameObject;
		ARMOR_PREFAB = Resources.Load("Prefabs/UI/ShipArmorContainer") as GameObject;
		PROGRESS_BAR = Resources.Load("Prefabs/UI/ProgressBar") as GameObject;
		// Not dereferenced here, so a missing or inactive shipControl leaves the field null
		// instead of throwing at load time.
		CONTROL_SHIP_UI = GameObject.Find("shipControl");

		MESSAGE_UI  =  Resources.Load("Prefabs/UI/MessageUI") as GameObject;
		WARNING_UI = Resources.Load("Prefabs/UI/WarningUI") as GameObject;
		SPEED_LANE = Resources.Load("Prefabs/UI/SpeedLane") as GameObject;
		RAM_INDICATOR = Resources.Load("Prefabs/UI/RamInd") as GameObject;


		// The resource paths for these ships come from constants on Ship, so renaming those assets
		// means updating Ship, not this file.
		BLOCK_SHIP = Resources.Load(Ship.BLOCKADE_SHIP) as GameObject;
		CRU_MODULE = Resources.Load(Ship.CRUISER_MODULE) as GameObject;
		DEFENDER_BOT = Resources.Load(Ship.BOT) as GameObject;
		DEFENDER_BOT_BROKEN = Resources.Load(Ship.BOT_BROKEN) as GameObject;


		
		SCORES_10 = Resources.Load<Sprite>("Prefabs/Maps/UI_maps/scores-10");
		SCORES_50 = Resources.Load<Sprite>("Prefabs/Maps/UI_maps/scores-50");
		SCORES_70 = Resources.Load<Sprite>("Prefabs/Maps/UI_maps/scores-70");
		SCORES_100 = Resources.Load<Sprite>("Prefabs/Maps/UI_maps/scores-100");
		SCORES_200 = Resources.Load<Sprite>("Prefabs/Maps/UI_maps/scores-200");

		WAVE_CLEARED = Resources.Load<Sprite>("Prefabs/Maps/UI_maps/state-wave-cleared");
		AWESOME = Resources.Load<Sprite>("Prefabs/Maps/UI_maps/awesome");
		BOOM = Resources.Load<Sprite>("Prefabs/Maps/UI_maps/state-boom");
		// Loaded as Texture, not Sprite, so these two fit texture-based UI such as RawImage, not
		// Image.
		CRUISER_SUCCESS = Resources.Load("Prefabs/Maps/UI_maps/state-success-cruiser") as Texture;
		CRUISER_FAIL = Resources.Load("Prefabs/Maps/UI_maps/state-fail-cruiser") as Texture;
		

		// Same pattern as the ship prefabs above: the paths live on Ship and a failed load leaves
		// the field null.
		TURRET_PREFAB = Resources.Load (Ship.TURRET) as GameObject;
		INTERSEPTOR_PREFAB = Resources.Load (Ship.INTERSEPTOR) as GameObject;
		REWARD_BOT_PREFAB = Resources.Load (Ship.REWARD_BOT) as GameObject;

		WEAPON_TURRET = Resources.Load("Prefabs/Weapons/Turret") as GameObject;
		GARRETT_LIGHT = Resources.Load("Prefabs/Lights/GarrettSpotlight") as GameObject;
		TERRAIN_GENERATION_TRIGGER = Resources.Load("Prefabs/Triggers/TerrainGeneratorTrigger") as GameObject;

		DIRECTION =  Resources.Load("Prefabs/Triggers/Direction") as GameObject;
		DIRECTION_ADDON =  Resources.Load("Prefabs/Triggers/DirectionAddon") as GameObject;
		FLOOR =  Resources.Load("Prefabs/Triggers/Floor") as GameObject;
		
		// MAT_RED_BRIGHT is loaded from the asset named Pulse, so the field and asset names
		// differ.
		MAT_RED = Resources.Load("Prefabs/Materials/Red") as Material;
		MAT_RED_BRIGHT = Resources.Load("Prefabs/Materials/Pulse") as Material;
		MAT_WHITE = Resources.Load("Prefabs/Materials/White") as Material;
		MAT_OCHRA = Resources.Load("Prefabs/Materials/Ochra") as Material;
		MAT_GREEN = Resources.Load("Prefabs/materials/Green") as Material;
		MAT_BLACK_TRANSPARENT = Resources.Load("Prefabs/materials/BlackTransaparent") as Material;

		RANK_A = Resources.Load<Sprite>("Prefabs/Maps/UI_maps/Ranks/A");
		RANK_B = Resources.Load<Sprite>("Prefabs/Maps/UI_maps/Ranks/B");
		RANK_C = Resources.Load<Sprite>("Prefabs/Maps/UI_maps/Ranks/C");
		RANK_D = Resources.Load<Sprite>("Prefabs/Maps/UI_maps/Ranks/D");
		RANK_S = Resources.Load<Sprite>("Prefabs/Maps/UI_maps/Ranks/S");

		PS_CHARGE = Resources.Load("Prefabs/Particles/Charge") as GameObject;

		// Profiles from the UnityEngine.PostProcessing stack; a post-processing behaviour can swap
		// between these two at runtime.
		PROFILE_CARTOON = Resources.Load("Prefabs/PostProfiles/Cartoon") as PostProcessingProfile;
		PROFILE_CARTOON_DEFEAT = Resources.Load("Prefabs/PostProfiles/CartoonDefeat") as PostProcessingProfile;
	}

	/// <summary>
	/// Mirrors LoadStageResources: the general load runs first because almost every lookup below is
	/// a child of CANVAS.
	/// </summary>
	public static void LoadLoadoutResources(){

		LoadGeneralResources();
		
		// Found by name; if the object is absent or inactive, Find returns null and GetComponent
		// throws.
		LOADOUT_MISC = GameObject.Find("LoadoutMisc").GetComponent<LoadoutMisc>();

		BASE_HARDPOINT_CENTER = CANVAS.transform.Find("HardpointCenter").gameObject;
		BASE_HARDPOINT_LEFT = CANVAS.transform.Find("HardpointLeft").gameObject;
		BASE_HARDPOINT_RIGHT = CANVAS.transform.Find("HardpointRight").gameObject;
		BASE_START_STAGE = CANVAS.transform.Find("StartStage").gameObject;
		BASE_STAR_MAP = CANVAS.transform.Find("StarMap").gameObject;
		BASE_PAINT = CANVAS.transform.Find("Paint").gameObject;
		BASE_EXIT_PAINT = CANVAS.transform.Find("ExitPaint").gameObject;

		BASE_LEVEL_BAR_CONTAINER = CANVAS.transform.Find("LevelBar").gameObject;
		// The level bar's fill is taken as the container's first child, so that child must carry a
		// RectTransform and stay first.
		BASE_LEVEL_BAR = BASE_LEVEL_BAR_CONTAINER.transform.GetChild(0).gameObject.GetComponent<RectTransform>();
		// Find returns a Transform, and GetComponent is called on it directly, so Level must be a
		// direct canvas child holding a LevelBadge.
		LEVEL_BADGE = CANVAS.transform.Find("Level").GetComponent<LevelBadge>();

		BASE_ARMOR_CONTAINER =CANVAS.transform.Find("ArmorValue").gameObject;
		BASE_FIRERATE_CONTAINER = CANVAS.transform.Find("FireRateValue").gameObject;

		// Searched under the armor container, not the canvas, so ArmorPlus, ArmorMinus and Armor
		// must be its direct children.
		BASE_ARMOR_PLUS = BASE_ARMOR_CONTAINER.transform.Find("ArmorPlus").gameObject;
		BASE_ARMOR_MINUS = BASE_ARMOR_CONTAINER.transform.Find("ArmorMinus").gameObject;
		BASE_ARMOR =BASE_ARMOR_CONTAINER.transform.Find("Armor").gameObject;
		// The armor value text is the first child of Armor; a new object placed before it would be
		// read instead.
		ARMOR_TEXT = BASE_ARMOR.transform.GetChild(0).GetComponent<Text>();

		// Same layout rule as the armor group: RatePlus, RateMinus and FireRate are direct
		// children of FireRateValue, and the text is FireRate's first child.
		BASE_RATE_PLUS = BASE_FIRERATE_CONTAINER.transform.Find("RatePlus").gameObject;
		BASE_RATE_MINUS= BASE_FIRERATE_CONTAINER.transform.Find("RateMinus").gameObject;
		BASE_FIRE_RATE = BASE_FIRERATE_CONTAINER.transform.Find("FireRate").gameObject;
		FIRE_RATE_TEXT = BASE_FIRE_RATE.transform.GetChild(0).GetComponent<Text>();

		BASE_TABS = CANVAS.transform.Find("Tabs").gameObject;
		BASE_PAINT_BODY = CANVAS.transform.Find("PaintUIBody").gameObject;
		BASE_PAINT_STROKE = CANVAS.transform.Find("PaintUIStroke").gameObject;


		//WEAPON EXHIBIT
		ICON_LASER = Resources.Load<Sprite>("Prefabs/Maps/UI_maps/Loadout/Weapons/laserUI");
		// Each weapon has two sprites, an ICON_ and a PROXY_, loaded from separate files in the
		// same folder.
		PROXY_LASER = Resources.Load<Sprite>("Prefabs/Maps/UI_maps/Loadout/Weapons/weapon-laser");
		ICON_PULSE= Resources.Load<Sprite>("Prefabs/Maps/UI_maps/Loadout/Weapons/pulseUI");
		PROXY_PULSE = Resources.Load<Sprite>("Prefabs/Maps/UI_maps/Loadout/Weapons/weapon-pulse");
		ICON_ARC = Resources.Load<Sprite>("Prefabs/Maps/UI_maps/Loadout/Weapons/arcUI");
		PROXY_ARC= Resources.Load<Sprite>("Prefabs/Maps/UI_maps/Loadout/Weapons/weapon-arc");
		ICON_BEAM = Resources.Load<Sprite>("Prefabs/Maps/UI_maps/Loadout/Weapons/beamUI");
		PROXY_BEAM = Resources.Load<Sprite>("Prefabs/Maps/UI_maps/Loadout/Weapons/weapon-beam");
		// The last pair of sprites for the mount indicator, one for the center mount and one for
		// the sides.
		MOUNT_IND_CENTER= Resources.Load<Sprite>("Prefabs/Maps/UI_maps/Loadout/Weapons/loadout-center-ui");
		MOUNT_IND_SIDES= Resources.Load<Sprite>("Prefabs/Maps/UI_maps/Loadout/Weapons/loadout-sides-ui");


		// These are TextMesh components, shown as 3D text in the world rather than as UI Text.
		// Each is found by name among active objects, so a missing one throws here.
		POINTS_AVAILABLE_TEXT = GameObject.Find("PointsAvailable").GetComponent<TextMesh>();
		POINTS_LOADED_TEXT = GameObject.Find("PointsLoaded").GetComponent<TextMesh>(); 
	}

	public static void DestroyGameStage(){
	}
	#endregion

	/// <summary>
	/// Joins each argument's string form with a trailing space and logs the result once. For
	/// example, trace("hp", 3) logs "hp 3 ". A null argument adds nothing but its space, so
	/// trace("a", null) logs "a  ", and no arguments logs an empty string.
	/// </summary>
	public static void trace(params object[] list){
		string str = "";

		for (int i = 0; i < list.Length; i++) {
			// Builds a new string on every pass, which is fine for the short argument lists this
			// is called with.
			str = str + list[i] + " ";
		}
		
		Debug.Log(str);
	}

	public static float CURRENT_SPAWN_Y = 0;
}
