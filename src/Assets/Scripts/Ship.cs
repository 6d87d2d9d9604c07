/*
 * Runs every ship in a battle: the hero, enemies, and addon ships attached to a parent ship.
 * Update moves a ship each frame through whichever movement flags are set: fly in or out, floating
 * bob, fear retreat, formation sliding, vertical moves, and binding to a point. OnTriggerStay
 * lowers the Armor of touching ships from the other side. The Armor setter then refreshes the
 * health bars and, at zero, handles scoring, XP, wave and squad counters, collectibles, addon
 * bookkeeping and destruction. The last enemy of a chasing wave switches the stage into chasing
 * mode, and the wave's end leads to the boss or to the success state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Ship : MonoBehaviour
{
	// Const
	public const float flightCompensation = 0.8f;
	public static string HERO_SHIP        = "Prefabs/Ships/HeroShip";
	public static string FIGHTER_I        = "Prefabs/Ships/FighterI";
	public static string FIGHTER_III      = "Prefabs/Ships/FighterIII";
	public static string PLATE_I          = "Prefabs/Ships/PlateI";
	public static string FIGHTER_V        = "Prefabs/Ships/FighterV";
	public static string INTERSEPTOR      = "Prefabs/Ships/Interseptor";
	public static string TURRET           = "Prefabs/Ships/TurretBase";
	public static string BLOCKADE_SHIP    = "Prefabs/Ships/BlockShip";
	public static string CRUISER_MODULE   = "Prefabs/Ships/CruiserModule";
	public static string BOT              = "Prefabs/Ships/DefenderBot";
	public static string BOT_BROKEN       = "Prefabs/Ships/DefenceBotBroken";
	public static string REWARD_BOT       = "Prefabs/Ships/RewardBot";

	public static string ENEMY_TAG = "Enemy";
	/// <summary>
	/// These strings name the methods restoreObjectPosition and sliding for Invoke and
	/// CancelInvoke, so renaming either method breaks its repeating calls.
	/// </summary>
	private static string RESTORE_OBJ_POS = "restoreObjectPosition";
	private static string SLIDING = "sliding";

	// Variables declare
	public delegate void Misc();

	/// <summary>
	/// Define object that able to hit all the ships
	/// </summary>
	public bool berserk = false;
	/// <summary>
	/// Sets the ship's side: OnTriggerStay only deals damage between different sides unless berserk
	/// is set, and OnEnable moves enemies to layer 2.
	/// </summary>
	public bool isEnemy = true;
	public bool castExplosion = true;
	public bool shakeOnDestroy = true;
	public bool isSlidingAllowed = false;
	public bool isAddon = false;
	public float maneuverability;
	
	public bool isInteruptable = false;
	/// <summary>
	/// Set by interrupt and cleared by restoreObjectPosition; startFire passes it on to each
	/// weapon.
	/// </summary>
	public bool isInterupted = false;
	public bool isMovableOnHit = false;

	public List<Weapon> Weapons = new List<Weapon>();
	public float forwardSpeed  = 5f;
	public float moveDownY     = -3.5f;
	public Vector3 ramOffset = new Vector3(0f,0f,-9f);
	public float liftSpeed   = .01f;
	public float startFireDelay;

	public Transform[] WeaponPoints;
	public Transform[] AddonPoints;
	public Dictionary<string, AddonsGroup> Addons;
	/// <summary>
	/// For an addon, referencePointID indexes the father's AddonPoints, addonID indexes the group's
	/// array, and addonGroup is the key into the father's Addons.
	/// </summary>
	public int referencePointID = 0;
	public int addonID = 0;
	public string addonGroup;
	public Ship father   = null;
	public Transform bindPoint = null;
	CruiserModule cruiserModule;
	
	private Vector3 floatingPosition = new Vector3(0f, 0f, 0f);
	private Vector3 slidingVector    = new Vector3(0f, 0f, 0f);
	/// <summary>
	/// Repeat interval, in seconds, of the sliding invoke scheduled after fly-in.
	/// </summary>
	private int formationChangeSpeed = 2;
	/// <summary>
	/// Candidate formation positions; sliding only picks entries whose x differs from the current
	/// x.
	/// </summary>
	public Vector3[] RawMove;
	Vector3[] AvailableMoves; 
	public GameObject ramInd;

	public int armor;
	public int scoresWorth;
	public int level;
	
	// Action modes
	public bool flyIn       = false;
	public bool flyOut      = false;
	public bool moveToTarget= false;
	public bool flyForward  = false;
	public bool flyWithFear = false;
	public bool groundObject= false;
	public bool moveDown    = false; 
	public bool moveUp      = false; 
	public float moveUpY;
	public Vector3 targetPosition;
	public float speed;
	public Wave WaveConnect         = null;
	public QueenSquad AddsConnect   = null;
	public Quaternion baseRotation;
	public Quaternion interruptRotation;
	public bool blockStartFire;
	public ShipLoadout shipLoadout  = new ShipLoadout();
	public bool immune              = false;
	bool lastStanding               = false;
	float interruptRotationLerp     = 0;

	private const float floatingAmp = 0.005f;
	private const uint floatingSpeed = 2;
	private int slideValue          = 0;
	private float slideLerpValue    = 0f;
	private float yMoveTime         = 0f;
	/// <summary>
	/// Fraction of loadout HP left, used as the x scale of the bars; for example armor 3 of HP 10
	/// gives 0.3.
	/// </summary>
	public float armorPercent {
		get {
			return (float)armor/(float)shipLoadout.HP;
		}
	}
	private Vector3 armorScale      = new Vector3();
	public ArmorUI armorUI;
	public bool armorUIenabled      = true;
	
	GameObject collidingObj   = null;
	Ship ship                 = null;
	public bool dropsCollectible    = false;
	GameObject collectible;
	public string collectibleType;

	public bool LastStanding {
		get {
			// True for a non-addon enemy of the last wave when it is the only unit not yet passed,
			// e.g. unitsCount 5 and unitsPassed 4. The result is also cached in lastShip, which
			// the fly-out branch reads.
			lastShip = WaveConnect != null && isEnemy && WaveConnect.isLast && WaveConnect.unitsCount - 1 == WaveConnect.unitsPassed && !isAddon;
			return lastShip;
		}
	}

	bool lastShip                   = false;
	bool chasingTriggered           = false;

	public virtual int Armor {
		get {
			return armor;
		}
		set {
			// Negative values clamp to 0. Every set, not only a killing one, spawns impact
			// particles for 2 s and refreshes both bars.
			armor = value < 0 ? 0 : value;

			if (armorUIenabled)
			{
				armorScale.Set(armorPercent, 1, 1);
				armorUI.armor = armorScale;
			}

			if(GameGraphics.GAME_STAGE_COMPONENT.heroShip != null)
				GameGraphics.GAME_STAGE_COMPONENT.heroShipHpUI.localScale = new Vector3(GameGraphics.GAME_STAGE_COMPONENT.heroShipComponent.armorPercent, 1, 1);

			GameObject BUBBLES = Instantiate(GameStage.psImpact, transform.position, transform.rotation);
			Destroy(BUBBLES,2f);

			if (armor == 0)
			{
				GameGraphics.GAME_STAGE_COMPONENT.scores += scoresWorth;
				
                GameSound.Explosion.Play();

				if(castExplosion)
				{
					createExplosion();
				}
					
				GameObject messageUI;
				if (isEnemy) {

					// The score popup appears at the ship's screen position, is parented to the
					// canvas, and shows scoresWorth.
					messageUI = Instantiate(GameGraphics.MESSAGE_UI, Camera.main.WorldToScreenPoint(transform.position), GameGraphics.QUATERNION_ZERO, GameGraphics.CANVAS.transform);
					messageUI.GetComponent<FadeAndSlide>().sprite = scoresWorth;
					Memory.GAME_MEMORY.xp += shipLoadout.xpWorth;
					reflectXP();
					// Destroy takes effect only at the end of the frame, so immunity stops further
					// trigger contacts from running this death branch again for the same enemy.
					immune = true;
				}
				else
				{
					if(GameGraphics.GAME_STAGE_COMPONENT.heroShipComponent != null){
						// When the hero dies, XP earned is rolled back to oldXp before stateFail
						// is called.
						Memory.GAME_MEMORY.xp = Memory.GAME_MEMORY.oldXp;
						GameGraphics.GAME_STAGE_COMPONENT.stateFail(2f);
					}
				}

				// A destroyed wave unit counts as both defeated and passed.
				if(WaveConnect != null){
					
					WaveConnect.sb.defeatedUnits ++;
					WaveConnect.unitsDefeated++;
					WaveConnect.unitsPassed ++;

					// Once every unit has passed, the wave ends. If chasing already started,
					// bossCase runs; otherwise the wave is marked complete only when the camera
					// isOnTop. In both cases a 200 point bonus is added with its popup.
					if (WaveConnect.unitsCount==WaveConnect.unitsPassed)
					{
						if(chasingTriggered){
							bossCase();
						}
						else if(GameGraphics.MAIN_CAMERA.isOnTop){
							WaveConnect.waveCompleted = true;
						}

						messageUI = Instantiate(GameGraphics.MESSAGE_UI, GameGraphics.CANVAS.transform);
						messageUI.GetComponent<FadeAndSlide>().sprite = 200;
						GameGraphics.GAME_STAGE_COMPONENT.scores += 200;
					}
				}

				if(dropsCollectible){
					createCollectible();
				}

				if(isAddon){
					// Clearing the slot keeps the father's OnDestroy from destroying this addon
					// again, and the father's Armor path treats it as gone.
					father.Addons[addonGroup].AddonGroup[addonID] = null;

					if(cruiserModule != null){
						cruiserModule.addonsDestroyed ++;

						// Shields drop on the last addon's death, e.g. the fourth when addonsTotal
						// is 4.
						if(cruiserModule.addonsDestroyed == cruiserModule.addonsTotal){
							cruiserModule.dropShields();
						}
					}
				}

				if (AddsConnect!=null)
				{
					AddsConnect.unitsDefeated ++;
				
					// The squad drops a collectible when its last member dies.
					if (AddsConnect.unitsDefeated==AddsConnect.unitsCount)
					{
						createCollectible();
					}
				}
			
				if(shakeOnDestroy)
					GameGraphics.MAIN_CAMERA.shakeFor(.7f, .3f);
				// The callback runs before Destroy, while the object is still intact.
				if(onDestroyMisc != null)
					onDestroyMisc();
				Destroy(this.gameObject);
			}
		}
	}
	
	/// <summary>
	/// Lazily creates the armor bar and the Addons dictionary. setupAddons relies on the dictionary
	/// already existing, and OnDestroy relies on it whenever AddonPoints is not empty.
	/// </summary>
	void OnEnable()
	{
		if(armorUIenabled && armorUI == null){
			armorUI = gameObject.AddComponent<ArmorUI>();
			armorUI.getArmorUI();
		}

		if(AddonPoints.Length != 0 && Addons == null){
			Addons = new Dictionary<string, AddonsGroup>();
		}

		if(isField && fieldFx == null){
			// A field ship needs a child named "fieldFx"; OnTriggerStay activates it when an
			// immune field ship is hit.
			fieldFx = transform.Find("fieldFx").gameObject;
		}

		if(isEnemy){
			// Layer 2 is Unity's built-in Ignore Raycast layer.
			this.gameObject.layer = 2;
		}
	}

	GameObject warning;
	GameObject getHim;
	public GameObject fieldFx;
	public bool isField = false;
	/// <summary>
	/// Computed when the field initializes, from CURRENT_SPAWN_Y at that moment. Fear evasion first
	/// retreats toward fearPosOut (5 higher, z -7), then returns to fearPos (z 11).
	/// </summary>
	private Vector3 fearPos = new Vector3(0, GameGraphics.CURRENT_SPAWN_Y, 11f);
	private Vector3 fearPosOut = new Vector3(0, GameGraphics.CURRENT_SPAWN_Y+5, -7f);
	private float flyFearSpeed = .11f;
	private float flyFearNow;
	private float flyFearOutNow;
	bool phaseEnd = false;

	void Update () {
		if(GameStage.IS_PAUSED)
			return;

		// proceed some things
		targetPosition.y = GameGraphics.CURRENT_SPAWN_Y;
		
		if (LastStanding && WaveConnect.isChasing && !chasingTriggered)
		{	
			initChasing();
		}

		// move object
		if(flyForward)
			transform.position += (Vector3.forward * forwardSpeed * Time.deltaTime);

		// action mode ( perform actions on activate flags)
		if (flyIn || flyOut || moveToTarget)
		{	
			// The fraction speed*deltaTime gives an exponential approach; with speed 2 at 60 fps,
			// each frame covers about 3.3% of the remaining distance.
			transform.position = Vector3.Lerp(transform.position, targetPosition, speed * Time.deltaTime);
		}
		
		if(flyIn)
		{
			// Assumes the ship approaches the target from larger z. On arrival, firing starts
			// unless blocked, and formation sliding is scheduled after 4 s when the ship has a
			// wave and moves.
			if (transform.position.z <= targetPosition.z + flightCompensation)
			{
				flyIn = flyOut = false;

				if(!blockStartFire){
					startFire();
				}

				if(WaveConnect != null && RawMove != null && RawMove.Length > 0){
					InvokeRepeating(SLIDING, 4, formationChangeSpeed);
				}
			}
		}
		else if (flyOut)
		{
			isSlidingAllowed = false;	
			if(RawMove != null)
				CancelInvoke(SLIDING);
			if (transform.position.z <= targetPosition.z + flightCompensation)
			{	
				// Destroy is deferred, so the counting and boss check below still run this frame.
				Destroy(this.gameObject);
				flyIn = flyOut = false;

				if(WaveConnect != null){
					WaveConnect.unitsPassed++;
				}

				if (lastShip)
				{
					bossCase();
				}
			}
		}


		// float thrust
		if(!flyIn && !flyOut && !groundObject)
		{
			// The sine offset is added to the current z every frame rather than to a fixed base.
			// Fly-in, fly-out and ground objects skip it.
			floatingPosition.Set(this.gameObject.transform.position.x,
				this.gameObject.transform.position.y, //should be unchanged
				this.gameObject.transform.position.z + floatingAmp * Mathf.Sin(Time.time * floatingSpeed)); //moving
			
			transform.position = floatingPosition;
		}


		// evasion from fear
		if(flyWithFear){
			if(warning != null){
				warning.transform.position = armorUI.armorUIparentTrans.position;
			}

			// Phase one lerps toward fearPosOut while z is above -7, with its fraction growing
			// 0.11 per second. phaseEnd then switches permanently to phase two, which resets
			// rotation and lerps toward fearPos until z reaches 11 and snaps there.
			if(transform.position.z > fearPosOut.z && !phaseEnd){
				transform.position = Vector3.Lerp(transform.position, fearPosOut, flyFearOutNow);
				flyFearOutNow += flyFearSpeed * Time.deltaTime;
			}
			else{
				phaseEnd = true;
				transform.rotation = Quaternion.Euler(0, 0, 0);
				transform.position = Vector3.Lerp(transform.position, fearPos, flyFearNow);
				flyFearNow += flyFearSpeed * Time.deltaTime;
				
				if(transform.position.z >= fearPos.z){
					transform.position = fearPos;
					flyWithFear = false;
				}
			}
		}
		// sliding
		if (isSlidingAllowed)
		{	
			// The slide fraction grows 0.6 per second, so after about 1.5 s (0.9 / 0.6) the ship
			// snaps to the slot. targetPosition.x follows the slide so later lerps toward
			// targetPosition keep the new column.
			slidingVector.Set(AvailableMoves[slideValue].x, GameGraphics.CURRENT_SPAWN_Y, AvailableMoves[slideValue].z);
			transform.position = Vector3.Lerp(transform.position, slidingVector, slideLerpValue);
			slideLerpValue        += 0.6f * Time.deltaTime;
			targetPosition.x = transform.position.x;
			if (slideLerpValue >= 0.9f)
			{
				isSlidingAllowed = false;
				slideLerpValue = 0;
				transform.position = slidingVector;
			}
		}

		// move down effect
		if (moveDown)
		{
			transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, moveDownY, transform.position.z), yMoveTime);
			// The increment is liftSpeed plus deltaTime, not their product; with liftSpeed .01 at
			// 60 fps that is about 0.027 per frame, finishing in roughly 38 frames. moveUp shares
			// yMoveTime with moveDown.
			yMoveTime += liftSpeed + Time.deltaTime;
			
			// reset lerp variable
			if (yMoveTime >= 1)
			{
				yMoveTime  = 0;
				moveDown = false;
			}
		}

		// move to some point
		if (moveUp)
		{
			transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, moveUpY, transform.position.z), yMoveTime);
			yMoveTime += liftSpeed + Time.deltaTime;
			
			// reset lerp variable
			if (yMoveTime >= 1)
			{
				yMoveTime = 0;
				moveUp = false;
			}
		}

		if(ramInd != null)
			ramInd.transform.position = transform.position + ramOffset;

		// Binding is applied after every movement mode, so a bound ship ignores them; addons then
		// snap to their father's point.
		if(bindPoint != null){
			transform.position = bindPoint.position;
		}


		addonsUpdateMisc();
	}

	/// <summary>
	/// Dedicated function that corrects boss mode
	/// </summary>
	void bossCase(){
		// If there is no boss or it was already called, the hero becomes immune and the stage
		// succeeds; otherwise the boss is spawned.
		HeroShip.zMax = 10f;

		if(WaveConnect.sb.boss == null || WaveConnect.sb.bossCalled) {
			GameGraphics.GAME_STAGE_COMPONENT.heroShipComponent.immune = true;
			GameGraphics.GAME_STAGE_COMPONENT.stateSuccess(2f);
		}
		else{
			callBoss();
		}
	}

	/// <summary>
	/// The function that initialize chasing entry before last enemy
	/// </summary>
	void initChasing(){

		// force battle properties
		this.chasingTriggered = true;
		this.stopFire(false);
		this.blockStartFire = true;
		this.immune = true;
		this.isInteruptable = false;

		HeroShip.zMax = 5f; // back step deny param
		GameGraphics.GAME_STAGE_COMPONENT.heroShipComponent.stopFire(false);
		GameGraphics.GAME_STAGE_COMPONENT.heroShipComponent.blockStartFire = true;

		// set terrain lanes into chasing mode
		GameGraphics.TERRAIN.replaceGround();
		GameGraphics.TERRAIN.stopGenerateGround = true;
		GameGraphics.TERRAIN.Speed /= 1.8f;

		// generate lanes!
		(GameGraphics.GAME_STAGE.GetComponent<ChasingWave> ()).generateLanes(10, 46f);

		// force move with fear
		flyWithFear = true;
		flyIn = flyOut = false;
		isSlidingAllowed = false;

		// Stop wave doings
		WaveConnect.stop();

		Invoke("getHimLaunch", 2);

		// alert player with some magic tricks
		warning = Instantiate(GameGraphics.WARNING_UI, GameGraphics.CANVAS.transform, armorUI.armorUIparentTrans != null);
		GameSound.FlyOut.Play();

		if(GameSound.CriticalDamage.isPlaying){
			GameSound.CriticalDamage.Stop();
		}

		GameSound.WeaponsDisabled.Play();
		GameGraphics.GAME_SOUND.Limit(GameSound.WeaponsDisabled, .5f);
	}

	/// <summary>
	/// Call boss after some time for preparation
	/// </summary>
	void callBoss(){
		// The boss inherits the wave and starts with chasingTriggered set. When it dies, the
		// wave's passed count reaches 1 and bossCase runs again, now seeing bossCalled and ending
		// in success.
		Ship boss  = Instantiate(Resources.Load(WaveConnect.sb.boss) as GameObject).GetComponent<Ship>();
		boss.WaveConnect = WaveConnect;
		boss.chasingTriggered = true;

		WaveConnect.sb.bossCalled = true;
		WaveConnect.sb.totalUnits ++;
		WaveConnect.stop();

		// Hadle wave properties to acceptalbe
		WaveConnect.Units[0]      = boss.gameObject;
		WaveConnect.unitsCount    = 1;
		WaveConnect.unitsDefeated = 0;
		WaveConnect.unitsPassed   = 0;

		HeroShip.repairTime = 0;
	}

	void getHimLaunch(){
		getHim = Instantiate(GameGraphics.TYPOGRAPHY_GET_HIM);
		Destroy(getHim, 6f);
	}

	void createCollectible(){
		// An empty type is replaced by a random toss, and that toss is stored for later calls.
		if(collectibleType == string.Empty){
			collectibleType = Collectible.tossType();
		}

		switch(collectibleType){
			case Collectible.COL_BOOM:
				collectible = Instantiate(GameGraphics.COLLECTIBLE_BOOM, transform.position, transform.rotation);
				break;
			case Collectible.COL_RESTORE:
				collectible = Instantiate(GameGraphics.COLLECTIBLE_RESTORE, transform.position, transform.rotation);
				break;
			case Collectible.COL_XP:
				collectible = Instantiate(GameGraphics.COLLECTIBLE_XP, transform.position, transform.rotation);
				break;
		}

		collectible.GetComponent<Collectible>().type = collectibleType;
	}

	protected void createExplosion(){
		GameObject explosion = Instantiate(GameStage.psExplosion, transform.position, transform.rotation);

		GameObject light = Instantiate(GameStage.explosionLight, explosion.transform);
		light.GetComponent<ExplosionLight>().runExplosionLight = true;

		Destroy(explosion, 3);
	}

	public void reflectXP(){
		// Consumes XP level by level. For example, with 250 XP and requirements of 100, 120 and
		// 140: the level rises twice and 30 XP is left, because 30 / 140 is 0. The result is
		// saved, a badge shows unless resurrecting, and the level bar updates in every case.
		int xp = ShipLoadout.getXpAmountForLevel (Memory.GAME_MEMORY.level);
		int counter = 1;

		if (Memory.GAME_MEMORY.xp >= xp) {
			while(counter > 0){
				Memory.GAME_MEMORY.level ++;
				Memory.GAME_MEMORY.xp -= xp;
				xp = ShipLoadout.getXpAmountForLevel(Memory.GAME_MEMORY.level);
				counter = Memory.GAME_MEMORY.xp / xp;
			}

			Memory.GAME_MEMORY.saveData();

			if(!GameGraphics.GAME_STAGE_COMPONENT.isResurrection){
				LevelUpAnimation messageUi = Instantiate(GameGraphics.TYPOGRAPHY_LEVEL_BADGE).GetComponent<LevelUpAnimation>();
				messageUi.launch(Memory.GAME_MEMORY.level);
			}
		}

		GameGraphics.GAME_STAGE_COMPONENT.heroShipLevelUI.localScale = new Vector3 (Memory.GAME_MEMORY.levelPercent, 1f, 1f);
	}	

	/// <summary>
	/// Replaces the point's first existing child, mounts the new weapon under the point on the
	/// given side, and appends it to Weapons.
	/// </summary>
	protected void addWeapon(WeaponBallance _wb, Transform _weaponPoint, bool _isEnemy, bool _customLaunch = false) {

		if(_weaponPoint.gameObject.transform.childCount > 0){
			Destroy(_weaponPoint.gameObject.transform.GetChild (0).gameObject);
		}

		Weapon weapon  = Instantiate(_wb.sample, _weaponPoint).GetComponent<Weapon>();
		weapon.isEnemy = _isEnemy;
		weapon.setWeapon(_wb, startFireDelay, _customLaunch);
		Weapons.Add(weapon);
	}

	public virtual void setLoadout(int _shipLevel, string _focus = null, Dictionary<string, WeaponBallance> _Weapons = null, bool _customLaunch = false) {
		// WeaponsOutput needs at least one entry per weapon point. armor is written to the field
		// directly, skipping the setter's UI and impact effects; Weapons is appended to, not
		// cleared.
		shipLoadout.getLoadout(WeaponPoints.Length, _shipLevel, _focus, _Weapons);
		
		armor = shipLoadout.HP;
		for (int i = 0; i < WeaponPoints.Length; i++) {
			addWeapon(shipLoadout.WeaponsOutput[i], WeaponPoints[i], isEnemy, _customLaunch);
		}
	}
	/// <summary>
	/// Sets XP reward and HP without generating weapons, also bypassing the Armor setter.
	/// </summary>
	public void setLoadout(int _xpWorth, int _armor) {
		shipLoadout.xpWorth = _xpWorth;
		shipLoadout.HP      = armor = _armor;
	}

	public void startFire() {
		for (int i = 0, count = Weapons.Count;i < count; i++) {
			// Entries for destroyed weapons compare equal to null and are skipped.
			if (Weapons[i] != null) {
				var _weapon = Weapons[i].GetComponent<Weapon>();
				_weapon.isInterrupted = isInterupted;
				_weapon.startFireDelay = startFireDelay;
				_weapon.startFire();
			}
		}
	}
	public void stopFire(bool _isInterrupted = false) {
		for (int i = 0, count = Weapons.Count; i < count; i++) {
			if (Weapons[i] != null) {
				var _weapon = Weapons[i].GetComponent<Weapon>();
				_weapon.isInterrupted = _isInterrupted;
				_weapon.stopFire();
			}
		}
	}
	public void interrupt (){
			// Turns at most INTERUPTION_ROTATION degrees toward interruptRotation, then silences
			// the weapons. Restarting the repeat does not reset interruptRotationLerp, so a
			// repeated hit continues the restore from its current fraction.
			gameObject.transform.rotation = Quaternion.RotateTowards (
				gameObject.transform.rotation,
				interruptRotation,
				GameGraphics.INTERUPTION_ROTATION
			);
			stopFire(true);
			isInterupted = true;
			// start count before restore from interuption
			CancelInvoke (RESTORE_OBJ_POS);
			InvokeRepeating (RESTORE_OBJ_POS, 0.1f, 0.05f);
	}

	/// <summary>
	/// Called every 0.05 s, adding 0.05 each time, so about 20 calls (around 1 s) restore
	/// baseRotation. Firing then resumes unless blocked or resurrecting.
	/// </summary>
	void restoreObjectPosition() {
		// rotate object
		gameObject.transform.rotation = Quaternion.Lerp(
			gameObject.transform.rotation,
			baseRotation,
			interruptRotationLerp
		);

		// increment lerp cycle
		interruptRotationLerp += 0.05f;

		// checker
		if (interruptRotationLerp >= 1)
		{
			CancelInvoke(RESTORE_OBJ_POS);
			interruptRotationLerp = 0;
			isInterupted = false;

			// And start firing from here!
			if(!blockStartFire && !GameGraphics.GAME_STAGE_COMPONENT.isResurrection){
				startFire();
			}
		}
	}

	/// <summary>
	/// Repeats on the formation timer; it cancels itself once the wave is chasing.
	/// </summary>
	void sliding() {
		if(WaveConnect.isChasing){
			CancelInvoke(SLIDING);
			return;
		}

		// Only the first count entries are filled, and Random.Range with int arguments excludes
		// count, so the pick always comes from those entries.
		AvailableMoves = new Vector3[RawMove.Length];
		int count = 0;
		for (int i = 0; i < RawMove.Length; i++) {
			if(RawMove[i].x != transform.position.x){
				AvailableMoves[count] = RawMove[i];
				count ++;
			}
		}
		slideValue = UnityEngine.Random.Range(0, count);

		isSlidingAllowed = true;
	}

	/// <summary>
	/// Implements addons adding to a main object (relatively)
	/// </summary>
	protected void setupAddons(string _name, string _resourcePath, float _addonsScale = 0, int[] _PointIDs = null){
		int count  = _PointIDs == null ? AddonPoints.Length : _PointIDs.Length;
		int _index;

		Vector3 scaleVector = new Vector3(_addonsScale, _addonsScale, _addonsScale);
		GameObject PREFAB = Resources.Load(_resourcePath) as GameObject;

		Addons[_name] = new AddonsGroup();
		Addons[_name].AddonGroup = new AddonsGroupItem[count];

		for(int i = 0; i < count; i++){
			_index = (_PointIDs == null) ? i : _PointIDs[i];

			GameObject addon = Instantiate(PREFAB, AddonPoints[_index].position, AddonPoints[_index].rotation);
			Ship cComp       = addon.GetComponent<Ship>();

			if(_addonsScale != 0){
				addon.transform.localScale = scaleVector;
			}

			Addons[_name].AddonGroup[i] = new AddonsGroupItem(
				addon, 
				cComp
			);
			cComp.isAddon = true;
			cComp.referencePointID = _index;
			cComp.father = this.gameObject.GetComponent<Ship>();
			cComp.cruiserModule = this.gameObject.GetComponent<CruiserModule>();
			cComp.addonID = i;
			cComp.addonGroup = _name;
			cComp.groundObject = true;
			cComp.stopFire();
			cComp.blockStartFire = true;
		}
	}

	/// <summary>
	/// Ports to daddy position.
	/// </summary>
	protected void addonsUpdateMisc(){
		// Addons follow their father's point every frame.
		if(isAddon && father != null){
			transform.position = father.AddonPoints[referencePointID].position;
		}
	}

	void OnTriggerStay (Collider obj)
	{
		// Runs every physics step while overlapping, so a long contact drains one armor point per
		// step from a non-immune hostile ship, which is interrupted if it survives.
		ship = obj.gameObject.GetComponent<Ship> ();
		if (ship != null ) {
			if ((isEnemy != ship.isEnemy) || berserk) {
				if(!ship.immune){
					GameGraphics.MAIN_CAMERA.shakeFor(.5f, .2f);
					ship.Armor --;

					if(ship.armor > 0){
						ship.interrupt();
					}
				}
				else if(ship.isField){
					ship.fieldFx.SetActive(true);
				}
			}
		}
	}

	public Ship.Misc onDestroyMisc;
	protected bool isBoss = false;
	public bool alternateFlyOutSound = false;

	public void OnDestroy ()
	{
		// Unregisters the ship from its squad and wave, destroys the addons still in their slots,
		// cancels sliding, and removes the armor bar and ram indicator.
		stopFire (false);
		if(AddsConnect != null){
			AddsConnect.Units.Remove(gameObject);
		}
		
		if(AddonPoints.Length > 0){
			foreach (string key in Addons.Keys) {
				AddonsGroupItem[] list = Addons[key].AddonGroup;

				for(int i = 0; i < list.Length; i++){
					if(list[i] != null){
						Destroy(list[i].gameObject);
					}
				}
			}
		}

		if(WaveConnect != null){
			WaveConnect.Units.Remove(gameObject);
		}

		if(RawMove != null){
			CancelInvoke(SLIDING);
			isSlidingAllowed = false;
		}
	
		if(armorUIenabled){
			DestroyImmediate(armorUI.armorUIObject);
			armorUI.armorUIScale  = null;
		}

		if(ramInd != null)
			Destroy(ramInd);
	}
}
/// <summary>
/// Holds one group's addons indexed by addonID; a null entry means that addon was destroyed.
/// </summary>
public class AddonsGroup {
	public AddonsGroupItem[] AddonGroup;
	public bool isFiring = false;
}
/// <summary>
/// Pairs an addon's GameObject with its Ship component.
/// </summary>
public class AddonsGroupItem {
	public GameObject gameObject = null;
	public Ship component        = null;

	public AddonsGroupItem(GameObject _gm, Ship _comp){
		gameObject  = _gm;
		component = _comp;
	}
}
