/*
 * Boss cruiser segment that, by stage level, sets up side and centre turret groups, two beam
 * turrets and a ship landed on its deck. Each of their destructions is fed into the wave's
 * defeated-unit count. Awake caches child parts by name; Start builds the turret groups, and 0.1
 * seconds later setupTurrets wires the units and adds them to the wave total. startPattern then
 * alternates which group fires, while dropShields, openDoors and the hero trigger drive the later
 * phases.
 */
using System.Collections.Generic;
using UnityEngine;

public class CruiserModule : Ship {
	public static float SIZE = 10.1f;
	
	public const string SIDES = "sideTurrets";
	public const string CENTER = "centerTurrets";
	public const string GARRETT_POINT = "GarrettPoint";
	public const string BEAM_DEF_TAG = "BeamDefence";	
	
	private static int[] SIDE1 = {1, 7};
	private static int[] SIDE2 = {0, 2, 6, 8};
	private static int[] CENTER1 = {4};
	private static int[] CENTER2 = {5, 6};

	public int addonsDestroyed;
	public int addonsTotal;
	public Ship beam1, beam2, shipAddon;
	private Quaternion shipRot = Quaternion.Euler(0f, 180f, 0f);
	
	// doors movement
	public MoveTo shield1;
	public MoveTo shield2;
	private AlphaBatchMat roofMat;
	public MoveTo doorL;
	private MoveTo doorR;
	public Transform landinPos;
	public GameObject cruiserFront;
	public GameObject cruiserBack;
	public GameObject beamDefence;
	public GameObject beamDefence2;
	public bool isBeamDefence;
	public bool isActive;

	void Awake() {
		// get the animation component to control glow door to open
		shield1 = transform.Find("CruiserBeamShield1").GetComponent<MoveTo>();
		shield2 = transform.Find("CruiserBeamShield2").GetComponent<MoveTo>();
		roofMat = transform.Find("Roof").GetComponent<AlphaBatchMat>();
		doorL = transform.Find("DoorL").GetComponent<MoveTo>();
		doorR = transform.Find("DoorR").GetComponent<MoveTo>();
		cruiserFront = transform.Find("CruiserFront").gameObject;
		cruiserBack = transform.Find("CruiserBack").gameObject;
		
		beam1 = transform.Find("Beam1").GetComponent<Ship>();
		beam2 = transform.Find("Beam2").GetComponent<Ship>();
		beamDefence = transform.Find(BEAM_DEF_TAG).gameObject;
		beamDefence.SetActive(false);
		beamDefence2 = transform.Find("BeamDefence2").gameObject;
		beamDefence2.SetActive(false);
		landinPos = transform.Find("LandingPos");
	}
	
	void Start() {
		// setup turrets, ballance and addons count
		int[] side;
		int[] center;
		
		// by game difficulty
		if(GameGraphics.GAME_STAGE_COMPONENT.squadLink.sb.level < 5) {
			side = SIDE1;
			center = CENTER1;
			// addonsTotal matches the chosen index counts: 2 side plus 1 centre here, and 4 plus 2
			// in the next branch.
			addonsTotal = 3;
		} else if(GameGraphics.GAME_STAGE_COMPONENT.squadLink.sb.level < 10) {
			side = SIDE2;
			center = CENTER2;
			addonsTotal = 6;
		} else {
			side = null;
			center = null;
			addonsTotal = 9;
		}
		
		// turret setup
		setupAddons(SIDES, TURRET, 0.25f, side);
		setupAddons(CENTER, TURRET, 0.25f, center);
		Invoke("setupTurrets", 0.1f);
	}
	
	public void startPattern(bool show = true) {
		commandAddons(CENTER, true, show);
		commandAddons(SIDES, false, show);
		beam1.startFire();
		beam2.startFire();
		// The first pattern call runs 0.3 seconds after start and swaps the groups, so the centre
		// fires only briefly before the sides take over. After that the groups swap every 8
		// seconds.
		InvokeRepeating("pattern", 0.3f, 8f);
	}
	
	public void stopPattern(bool show = true) {
		commandAddons(SIDES, false, show);
		commandAddons(CENTER, false, show);
		beam1.stopFire(false);
		beam2.stopFire(false);
		CancelInvoke("pattern");
	}
	
	private void setupTurrets() {
		// keys
		AddonsGroupItem[] key;
		
		// addon settings
		Turret turret;
		
		// choose turrets to be placed
		Dictionary<string, WeaponBallance> wb = new Dictionary<string, WeaponBallance>();
		wb.Add("Beam", ShipLoadout.getIndependentWeaponBallance("Beam"));
		
		// Picks the ship to land from the wave's ship list, choosing at random when there is more
		// than one.
		GameObject unit =  WaveConnect.Ships.Count > 1 ? WaveConnect.Ships[Random.Range(0, WaveConnect.Ships.Count)] : WaveConnect.Ships[0];
		int stage = GameGraphics.GAME_STAGE_COMPONENT.squadLink.sb.level;
		
		// init units
		foreach (string _addon in Addons.Keys) {
			key = Addons[_addon].AddonGroup;
		
			for(int i = 0; i < key.Length; i++) {
				turret = key[i].gameObject.GetComponent<Turret>();
				// Each turret destruction adds one to the wave's defeated units through
				// countDefeated.
				turret.onDestroyMisc += countDefeated;
				turret.Weapons[0].weaponBalance.speed = 5f;
			}
			// Every addon item counts toward the wave total, matching the countDefeated hook on
			// each item.
			WaveConnect.sb.totalUnits += key.Length; 
		}
		
		// add tree top turrets
		WaveConnect.sb.totalUnits += 3;
		
		// ship onboard
		GameObject go = Instantiate(unit, landinPos.position, shipRot);
		shipAddon = go.GetComponent<Ship>();
		shipAddon.bindPoint = landinPos;
		shipAddon.setLoadout(stage, null, null, true);
		shipAddon.onDestroyMisc = countDefeated;
		
		// beam turrets
		beam1.setLoadout(stage + 15, ShipBallance.BALLANCE_FOCUS, wb, true);
		beam2.setLoadout(stage + 15, ShipBallance.BALLANCE_FOCUS, wb, true);
		beam1.armorUI.armorUIObject.SetActive(false);
		beam2.armorUI.armorUIObject.SetActive(false);
		beam1.Weapons[0].transform.GetChild(2).gameObject.SetActive(false);
		beam2.Weapons[0].transform.GetChild(2).gameObject.SetActive(false);
		beam1.onDestroyMisc = countDefeated;
		beam2.onDestroyMisc = countDefeated;
	}
	
	private void pattern() {
		// Reads the centre flag before either call changes it. If the centre was firing, the sides
		// start and the centre stops; otherwise the reverse.
		commandAddons(SIDES, Addons[CENTER].isFiring);
		commandAddons(CENTER, !Addons[CENTER].isFiring);
	}
	
	public void commandAddons(string _key, bool _startFire, bool show = true) {
		// key
		AddonsGroupItem[] key = Addons[_key].AddonGroup;
		int i;
		int s = key.Length;
		
		// setup focused CANNON fire
		Addons[_key].isFiring = _startFire;
		for(i = 0; i < s; i++) {
			if(key[i] != null) {
				if(_startFire) {
					key[i].component.startFire();
					
				}else {
					key[i].component.stopFire(true);
				}
				// Whether the turret and its armour bar are visible follows show, separately from
				// whether it fires.
				key[i].gameObject.SetActive(show);
				key[i].component.armorUI.armorUIObject.SetActive(show);
			}
		}
	}
	
	public void resurrectionMode(bool show) {
		// Hiding stops the pattern and hides both groups. Showing restarts the pattern only if
		// isActive; otherwise both groups are shown but idle.
		if(!show) {
			stopPattern(false);
		} else {
			if(isActive) {
				startPattern();
			} else {
				commandAddons(SIDES, false);
				commandAddons(CENTER, false);
			}
		}
	}
	
	public void dropShields() {
		shield1.AllowAnimation = shield2.AllowAnimation = true;
		beam1.armorUI.armorUIObject.SetActive(true);
		beam2.armorUI.armorUIObject.SetActive(true);
		// This is the only place in this class where the beams' immune flag is cleared; their
		// armour bars were hidden in setupTurrets.
		beam1.immune = beam2.immune = false;
	}
	
	public void openDoors() {
		// transparent
		
		MeshRenderer mr = roofMat.gameObject.GetComponent<MeshRenderer>();
		Color roofColor = new Color(0.9f, 0.9f, 0.9f, 0f);
		// Renderer.materials hands back a copy, so the edited array is assigned back below for the
		// change to take effect.
		Material[] roofMaterials = mr.materials;
		doorL.AllowAnimation = doorR.AllowAnimation = true;
		for(int i = 0; i < roofMaterials.Length; i++) {
			roofMaterials[i] = GameGraphics.MAT_BLACK_TRANSPARENT;
			roofMaterials[i].color = roofColor;
		}
		mr.materials = roofMaterials;
		roofMat.Animate = true;
		cruiserFront.GetComponent<AlphaBatchMat>().Animate = true;
		cruiserBack.GetComponent<AlphaBatchMat>().Animate = true;
	}
	
	void OnTriggerEnter(Collider other) {
		// When the hero reaches the cruiser, the landed ship is released: it rises, unbinds from
		// the landing point and starts firing.
		if(other.gameObject.tag == HeroShip.TAG) {
			shipAddon.moveUp = true;
			shipAddon.bindPoint = null;
			shipAddon.groundObject = false;
			shipAddon.startFire();
			
			Invoke("dismissShip", 7f);
			
			// Disabling the trigger collider means this release runs only once.
			GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	private void dismissShip() {
		// The landed ship may already have been destroyed during the 7 seconds.
		if(shipAddon != null) {
			shipAddon.targetPosition.Set(shipAddon.transform.position.x, shipAddon.transform.position.y, -7f);
			shipAddon.flyOut = true;
		}
	}
	
	private void countDefeated() {
		WaveConnect.sb.defeatedUnits++;
	}
}
