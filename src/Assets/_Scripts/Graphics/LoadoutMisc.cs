/*
 * Runs the ship loadout screen. Start loads saved memory, wiping it when the stored version string
 * differs, and sets the start-stage label and the fade from black. It colours and parks the hero
 * ship, then finds the hardpoints and the armor and fire-rate plus/minus buttons and hooks their
 * callbacks. Each edit writes into Memory.GAME_MEMORY, saves it and re-enables buttons against a
 * level-based budget. That budget is spent on armor, on both weapon slots and on fire-rate
 * changes. Start also switches the music to the loadout theme.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadoutMisc : MonoBehaviour {

	private const int MIN_POINTS = 30;
	private const int HARDPOINTS = 3;

	private PlusMinus armorPlus, armorMinus, fireRatePlus, fireRateMinus;
	private int loadoutPoints;
	/// <summary>
	/// Static, so it keeps its value across scene loads; the StartGame panel appears only on the
	/// first Start.
	/// </summary>
	private static bool launched = false;

	// HeroShip loadout parts
	public GameObject heroShip;
	public HeroShip heroShipComponent;
	public Animator rightLeg, leftLeg, centerLeg;
	public ParticleSystem dustBelow;
	public HardpointUI hardpointCenter, hardpointLeft, hardpointRight;
	public ModalWindow weaponsWindow;

	private void Awake () {
		GameGraphics.LoadLoadoutResources();
		Resources.UnloadUnusedAssets();
	}
	
	private void Start () {

		string version = "1.1.2a Beta";

		BlackFade bf = GameGraphics.CANVAS.transform.Find("BlackFade").GetComponent<BlackFade>();

		Memory.GAME_MEMORY.loadData();
		// On a mismatch, memory is purged and reloaded, then the new version is stored and saved
		// so the check passes next time.
		if(Memory.GAME_MEMORY.version != version){
			Memory.GAME_MEMORY.purge();
			Memory.GAME_MEMORY.loadData();
			Memory.GAME_MEMORY.version = version;
			Memory.GAME_MEMORY.saveData();
		}

        // Temporarily fixed start stage number.
        int tmpStage = Memory.GAME_MEMORY.currentMission + 1;

		if(!launched){
			GameGraphics.CANVAS.transform.Find("StartGame").gameObject.SetActive(true);
			launched = true;
		}

        // A currentMission of 0 shows START STAGE 1, and any value of 4 or more shows START STAGE
        // 4.
        GameGraphics.CANVAS.transform.Find("StartStage").GetChild(0).gameObject.GetComponent<Text>().text = (tmpStage < 5)? "START STAGE " + tmpStage : "START STAGE 4";


		// BlackFade (fade out)
		bf.fadeDirection = BlackFade.OUT;
		bf.destroy = true;

		// Hero ship loadout
		heroShip = GameObject.Find("HeroShip");
		heroShipComponent = heroShip.GetComponent<HeroShip>();
		heroShipComponent.setLoadout(true);
		// m is reused, first for the body hull and then for the stroke hull; each colour also goes
		// to the matching engine.
		Material m = heroShipComponent.bodyHull;
		Color c = Memory.GAME_MEMORY.bodyColor;
		heroShipComponent.bodyEngine.color = c;
		m.color = c;
		m = heroShipComponent.strokeHull;
		c = Memory.GAME_MEMORY.strokeColor;
		heroShipComponent.strokeEngine.color = c;
		m.color = c;
		heroShipComponent.startEngines = false;

		rightLeg = heroShip.transform.Find("LegRight").gameObject.GetComponent<Animator>();
		leftLeg = heroShip.transform.Find("LegLeft").gameObject.GetComponent<Animator>();
		centerLeg = heroShip.transform.Find("LegCenter").gameObject.GetComponent<Animator>();
		dustBelow = GameObject.Find("DustBelow").GetComponent<ParticleSystem>();
		hardpointCenter = GameGraphics.CANVAS.transform.Find("HardpointCenter").gameObject.GetComponent<HardpointUI>();
		hardpointLeft = GameGraphics.CANVAS.transform.Find("HardpointLeft").gameObject.GetComponent<HardpointUI>();
		hardpointRight = GameGraphics.CANVAS.transform.Find("HardpointRight").gameObject.GetComponent<HardpointUI>();
		weaponsWindow = GameGraphics.CANVAS.transform.Find("WeaponChoice").GetComponent<ModalWindow>();

		rightLeg.StopPlayback();
		leftLeg.StopPlayback();
		centerLeg.StopPlayback();
		dustBelow.Stop();

		// Loadout points for player.
		loadoutPoints = ShipLoadout.getLoadoutPoints(Memory.GAME_MEMORY.level);

		GameGraphics.ARMOR_TEXT.text = Memory.GAME_MEMORY.armor.ToString();
		// Assigning through the setter formats the fire-rate label, refreshes the point labels and
		// saves memory.
		frqMod = Memory.GAME_MEMORY.fireFrqMod;

		armorPlus = GameObject.Find("ArmorPlus").GetComponent<PlusMinus>();
		armorMinus = GameObject.Find("ArmorMinus").GetComponent<PlusMinus>();
		fireRatePlus = GameObject.Find("RatePlus").GetComponent<PlusMinus>();
		fireRateMinus = GameObject.Find("RateMinus").GetComponent<PlusMinus>();

		// Onchange call-back
		armorPlus.onChange += changeArmor;
		armorMinus.onChange += changeArmor;
		fireRatePlus.onChange += changeFireRate;
		fireRateMinus.onChange += changeFireRate;

		reflectLoadoutPoints();
		reflectArmor();
		reflectFireRate();
		reflectWeapons();

		// Reflect player level
		GameGraphics.LEVEL_BADGE.reflectLevel();

		// if GameSound is playing then stop and replay;
		if(GameSound.Silva.isPlaying || GameSound.SilvaLoop.isPlaying){
			GameGraphics.GAME_SOUND.cancelInvoke();
			GameSound.fadeOut = (GameSound.Silva.isPlaying)? GameSound.Silva : GameSound.SilvaLoop;

			// Dirty fix
			if(GameSound.Win.isPlaying){
				GameSound.fadeOut.Stop();
				GameSound.fadeOut = null;
			}
		}

		// The win track becomes the one fading out; the block above already stopped any Silva
		// track in that case.
		if(GameSound.Win.isPlaying){
			GameGraphics.GAME_SOUND.cancelInvoke();
			GameSound.fadeOut = GameSound.Win;
		}

		// The loadout theme starts only when its loop isn't already playing, so returning here
		// doesn't restart it.
		if(!GameSound.LoadoutThemeLoop.isPlaying){
			GameSound.fadeIn = GameSound.LoadoutTheme;
			GameGraphics.GAME_SOUND.Play(GameSound.LoadoutTheme, GameSound.LoadoutThemeLoop);
		}

	}
	
	private void Update () {
		// The dust follows only the ship's z; x and y keep their scene values.
		dustBelow.transform.position = new Vector3(dustBelow.transform.position.x, dustBelow.transform.position.y, heroShip.transform.position.z);
	}

	private void changeArmor(PlusMinus but){
		// The armor setter saves memory and refreshes the labels; both button states are then
		// rechecked, since armor and fire rate share one budget.
		armor = armor + but.direction;
		reflectFireRate();
		reflectArmor();
	}

	private void changeFireRate(PlusMinus but){
		frqMod = frqMod + ShipLoadout.FRQ_FIRE_INCREMENT * but.direction;
		reflectFireRate();
		reflectArmor();
	}

	public void reflectArmor(){
		
		// We want the player at least to have armor 1.
		armorMinus.enable = (armor > 1);
		// Plus stays enabled only while another HP_POINTS step still fits in the budget.
		armorPlus.enable = (pointsLoaded + ShipLoadout.HP_POINTS <= loadoutPoints);

	}

	public void reflectFireRate(){
		int cost = 15;
		// With a budget of 40 and frqPoints 0, 40 - 15 = 25 < 30, so minus is disabled. Plus needs
		// 15 free points.
		fireRateMinus.enable = ( loadoutPoints + frqPoints - cost >= MIN_POINTS );
		fireRatePlus.enable =  ( pointsLoaded + cost <= loadoutPoints );
	}

	// Reflect player loadout points on canvas.
	private void reflectLoadoutPoints(){
		// A negative total shows as 0, while pointsLeft uses the unclamped value.
		int loaded = (pointsLoaded < 0)? 0 : pointsLoaded;
		GameGraphics.POINTS_AVAILABLE_TEXT.text = "" + pointsLeft;
		GameGraphics.POINTS_LOADED_TEXT.text = "" + loaded;
	}

	// Reflect weapon icon on hardpoints.
	public void reflectWeapons(){
		hardpointCenter.icon = Memory.GAME_MEMORY.centerWeapon;
		// Both sides share one weapon setting, so pointsLoaded counts its cost twice.
		hardpointLeft.icon = hardpointRight.icon = Memory.GAME_MEMORY.sideWeapon;
		this.reflectLoadoutPoints();
	}

	private int pointsLoaded{
    	get{
    		int p = ShipLoadout.getHpPointsOver(this.armor);
    		p = p + ShipLoadout.WEAPONS[Memory.GAME_MEMORY.centerWeapon].weaponPoints;
    		p = p + ShipLoadout.WEAPONS[Memory.GAME_MEMORY.sideWeapon].weaponPoints * 2;
    		p = p + this.frqPoints;
    		// The cap keeps pointsLeft at zero or above; a budget of 60 with a raw sum of 70
    		// reports 60 loaded and 0 left.
    		if(p > loadoutPoints){
    			p = loadoutPoints;
    		}
    		return p;
    	}
    }

    public int pointsLeft{
    	get{
    		return loadoutPoints - pointsLoaded;
    	}
    }

	private int armor{
    	get{
    		return Memory.GAME_MEMORY.armor;
    	}
    	set{
    		Memory.GAME_MEMORY.armor = value;
    		GameGraphics.ARMOR_TEXT.text = value.ToString();
    		this.reflectLoadoutPoints();
    		Memory.GAME_MEMORY.saveData();
    	}
    }
    private int frqPoints{
    	get{
    		return ShipLoadout.getFrqPointsOver(frqMod) * 3;
    	}
    }

    private float frqMod{
    	get{
    		return Memory.GAME_MEMORY.fireFrqMod;
    	}

    	set{
    		string sign = string.Empty;
    		// Non-negative values get a plus sign: 0.25 shows as +0.25 and -0.1 as -0.10.
    		if(value >= 0) sign = sign + "+";
    		Memory.GAME_MEMORY.fireFrqMod = value;
    		GameGraphics.FIRE_RATE_TEXT.text = sign + value.ToString("0.00");
    		this.reflectLoadoutPoints();
            Memory.GAME_MEMORY.saveData();
    	}
    }

    public int frqPenaltyCapacityInPoints{
    	get{
    		// Returns the gap between the 30-point floor and the budget, divided by 3; a budget of
    		// 60 gives 10.
    		return Mathf.Abs(MIN_POINTS - this.loadoutPoints) / 3;
    	}
    }

}
