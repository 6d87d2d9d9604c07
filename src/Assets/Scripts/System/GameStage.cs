/*
 * Controls one stage. Awake loads shared prefabs and finds the HUD pieces. Start spawns and colors
 * the hero ship, sets the music and starts the squad two seconds later. Update plays the light
 * flash and the fog fade when flagged. isResurrection switches between normal play and the repair
 * sequence driven by PSArray, and stateFail and stateSuccess end the stage. Most state lives in
 * statics on GameGraphics, HeroShip, GameSound and Memory.GAME_MEMORY, which OnDestroy resets
 * because they outlive the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStage : MonoBehaviour {
	public static bool IS_PAUSED = false;

	private const string START_STAGE = "startStage";
	public Squad squadLink;

	public static GameObject psImpact;
	public static GameObject psExplosion;
	public static GameObject explosionLight;
	private Light lightComponent;

	public RectTransform heroShipHpUI;
	public Text heroShipHpTextUI;
	public RectTransform heroShipLevelUI;
	public GameObject heroShipLevelIconUI;
	public Transform heroShipGravUI;
	public GameObject heroShipGravIconUI;
	public RectTransform stageProgress;
	public Text stageProgressUI;
	public Text lanesCounter;
	public GameObject exitStage;

	public bool playLight = false;
	public bool deemFog = false;

	/// <summary>
	/// The score is stored in the current stage's mission data. Every set also refreshes the HUD
	/// text, so other components update the display just by adding to scores.
	/// </summary>
	public int scores {
		get {
			return Memory.GAME_MEMORY.getMission (Squad.CURRENT_STAGE).scores;
		}
		set {
			Memory.GAME_MEMORY.getMission (Squad.CURRENT_STAGE).scores = value;
			GameGraphics.TEXT_SCORES.text = value.ToString ();
		}
	}

	public GameObject heroShip;
	public HeroShip heroShipComponent;
	public GameObject Garrett;
	public Garrett GarrettComponent;

	public GameObject psToAvoid;
	public PSArray psToAvoidComp;
	public ResurrectionUI resurrectionUI;

	public GameObject garrettFire;
	public GameObject garrettStrafe;

	private bool _isResurrection;
	public bool isResurrection {
		get {
			return _isResurrection;
		}
		set {
			// Setting true pauses the squad and the terrain, enables the hero collider and spawns
			// a new repair array. Setting false undoes this, gives two seconds of immunity and
			// empties both bars. The false branch uses the psToAvoidComp from the last true call.
			_isResurrection = value;
			// Tag lookup finds only active objects, so this runs before getHim is deactivated
			// below.
			GameObject getHim = GameObject.FindGameObjectWithTag ("GetHim");

			resurrectionUI.active = value;
			fade.fadeDirection = BlackFade.OUT;
			if (value) {
				squadLink.commandSquadPause (false, false);
				GameGraphics.TERRAIN.stopTerrain (true);
				heroShipComponent.GetComponent<BoxCollider> ().enabled = true;
				psToAvoid = Instantiate (GameGraphics.PS_TO_AVOID);
				psToAvoidComp = psToAvoid.GetComponent<PSArray> ();
				if (getHim != null) {
					getHim.SetActive (false);
				}
				// With the camera on top, the hero may go further in z and the array stays
				// visible. Otherwise the array ship is hidden and is later removed quietly on
				// success.
				if (GameGraphics.MAIN_CAMERA.isOnTop) {
					HeroShip.zMax = 12f;
				} else {
					psToAvoidComp.hideShip ();
				}
			} else {
				squadLink.commandSquadPause (true);
				GameGraphics.TERRAIN.startTerrain (true);
				heroShipComponent.GetComponent<BoxCollider> ().enabled = false;
				heroShipComponent.briefImmunity (2f);
				if (!heroShipComponent.blockStartFire) {
					heroShipComponent.startFire ();
				}
				psToAvoidComp.immune = false;
				// Only an active chasing wave sets zMax here, to 5.
				if (GameGraphics.GAME_STAGE.GetComponent<ChasingWave>().activated) {
					HeroShip.zMax = 5f;
				}
				resurrectionUI.badTransformFiller.transform.localScale = new Vector2 (0, 1);
				resurrectionUI.goodTransformFiller.transform.localScale = new Vector2 (0, 1);
			}
		}
	}

	public BlackFade fade;

	private void Awake () {
		// Loads the stage resources before any of the GameGraphics members below are read.
		GameGraphics.LoadStageResources ();
		psImpact = Resources.Load (GameGraphics.PS_IMPACT) as GameObject;
		psExplosion = Resources.Load (GameGraphics.PS_EXPLOSION) as GameObject;
		explosionLight = Resources.Load (GameGraphics.EXPLOSION_LIGHT) as GameObject;

		// Each tag lookup needs its tagged object to be present and active. Otherwise the lookup
		// returns null and the chained call throws.
		lightComponent = GameObject.FindGameObjectWithTag ("MainLight").GetComponent<Light> ();

		heroShipHpUI = GameObject.FindGameObjectWithTag ("heroShipArmor").GetComponent<RectTransform> ();
		heroShipLevelUI = GameObject.FindGameObjectWithTag ("HeroShipLevel").GetComponent<RectTransform> ();
		heroShipGravUI = GameObject.FindGameObjectWithTag ("GravUI").transform;
		stageProgress = GameObject.FindGameObjectWithTag ("StageProgress").GetComponent<RectTransform> ();
		squadLink = gameObject.GetComponent<Squad> ();

		heroShipGravIconUI = GameGraphics.TOP_PANEL.transform.Find ("Grav").gameObject;
		heroShipHpTextUI = GameGraphics.TOP_PANEL.transform.Find ("Armor").GetChild (0).GetComponent<Text>();
		heroShipLevelIconUI = GameGraphics.TOP_PANEL.transform.Find ("Level").gameObject;
		stageProgressUI = GameGraphics.TOP_PANEL.transform.Find ("StageProgressText").GetComponent<Text>();
		exitStage = GameGraphics.TOP_PANEL.transform.Find ("ExitStage").gameObject;

		resurrectionUI = GetComponent<ResurrectionUI>();
		lanesCounter = GameGraphics.CANVAS.transform.Find ("LanesCounter").GetComponent<Text> ();
		garrettFire = GameGraphics.CANVAS.transform.Find ("GarrettFire").gameObject;
		garrettStrafe = GameGraphics.CANVAS.transform.Find ("GarrettStrafe").gameObject;
		fade = GameObject.Find ("BlackFade").GetComponent<BlackFade> ();
	}

	private void Start () {
		GameObject heroShipTemplate = Resources.Load (Ship.HERO_SHIP) as GameObject;
		// Spawns the hero at the origin. Its hull and engine colors come from the body and stroke
		// colors saved in memory.
		heroShip = Instantiate (heroShipTemplate, new Vector3 (0, 0, 0), GameGraphics.QUATERNION_ZERO);
		heroShipComponent = heroShip.GetComponent<HeroShip> ();
		heroShipComponent.setLoadout (false);

		heroShipHpUI.localScale = new Vector3 (heroShipComponent.armorPercent, 1, 1);
		Material mtlHull = heroShipComponent.bodyHull;
		Color clr = Memory.GAME_MEMORY.bodyColor;
		heroShipComponent.bodyEngine.color = clr;
		mtlHull.color = clr;

		mtlHull = heroShipComponent.strokeHull;
		clr = Memory.GAME_MEMORY.strokeColor;
		heroShipComponent.strokeEngine.color = clr;
		mtlHull.color = clr;

		gameObject.GetComponent<ResurrectionUI> ().active = false;

		GameGraphics.TEXT_HI_SCORES.text = "HI SCORE: " + Memory.GAME_MEMORY.getMission(Squad.CURRENT_STAGE).hiScores;

		heroShipLevelUI.localScale = new Vector3 (Memory.GAME_MEMORY.levelPercent, 1, 1);
		GameGraphics.GAME_STAGE_COMPONENT.heroShipHpTextUI.text = heroShipComponent.armor.ToString();

		// oldXp records the xp that this stage started with.
		Memory.GAME_MEMORY.oldXp = Memory.GAME_MEMORY.xp;

		controlAdditionalUI (false);

		GameGraphics.GAME_SOUND.cancelInvoke ();
		GameGraphics.GAME_SOUND.Play (GameSound.Silva, GameSound.SilvaLoop);
		GameSound.fadeIn = GameSound.Silva;
		// Whichever part of the loadout theme is playing fades out as Silva fades in.
		GameSound.fadeOut = GameSound.LoadoutTheme.isPlaying ? GameSound.LoadoutTheme : GameSound.LoadoutThemeLoop;

		GameSound.Engine.Play ();
		// startStage starts the squad two seconds after Start.
		Invoke (START_STAGE, 2);
	}

	private void Update () {
		if (playLight) {
			// Flashes the main light until it drops below the base intensity, then pins it at that
			// value and stops.
			lightComponent.intensity = Mathf.PingPong (-Time.time * 30, 10);
			if (lightComponent.intensity < GameGraphics.MAIN_LIGHT_I) {
				lightComponent.intensity = GameGraphics.MAIN_LIGHT_I;
				playLight = false;
			}
		}
		if (deemFog) {
			// Fog start moves one unit per frame. The exact check stops it only when it lands on
			// 30, for example after 20 frames from 10, and then turns fog off.
			RenderSettings.fogStartDistance++;
			if (RenderSettings.fogStartDistance == 30f) {
				RenderSettings.fog = false;
				deemFog = false;
			}
		}
	}

	private void startStage () {
		squadLink.startSquad ();
	}

	public void controlAdditionalUI (bool show) {
		// true puts the panel at its home position, and false moves it to the in-action offset.
		GameGraphics.TOP_PANEL_TRANSFORM.anchoredPosition = show ? Vector3.zero : GameGraphics.TOP_PANEL_IN_ACTION_POS;
	}

	/// <summary>
	/// Cleanup shared by both endings runs at once while the result screen waits for delay. It
	/// hides the ship armor bars and the Garrett prompts, stops chasing and the boss call, resets
	/// mouse control and the panel, and returns time to normal speed.
	/// </summary>
	private void stateStageMisc () {
		GameObject[] leftShields = GameObject.FindGameObjectsWithTag ("ShipArmorUI");
		for (int a = 0; a < leftShields.Length; a++) {
			leftShields [a].SetActive (false);
		}
		garrettFire.SetActive (false);
		garrettStrafe.SetActive (false);
		squadLink.currentWave.isChasing = false;
		if (squadLink.sb.boss != null) {
			squadLink.sb.bossCalled = false;
		}
		heroShipComponent.mouseEnabled = false;
		controlAdditionalUI (false);
		HeroShip.zMax = 10f;
		Time.timeScale = 1;
	}

	public void stateFail (float delay = 2f) {
		Invoke ("stateStageFail", delay);
		stateStageMisc ();
	}

	private void stateStageFail () {
		GameGraphics.STATE_FAIL.SetActive (true);
		GameGraphics.STATE_FAIL_TWEEN.runAnimation = true;
		GameSound.Defeat.Play ();
		GameSound.Engine.Stop ();
	}

	public void stateSuccess (float delay = 2f) {
		Invoke ("stateStageSuccess", delay);
		stateStageMisc ();
	}

	private void stateStageSuccess () {
		MissionData mission = Memory.GAME_MEMORY.getMission(Squad.CURRENT_STAGE);
		GameGraphics.STATE_SUCCESS.SetActive (true);
		GameGraphics.STATE_SUCCESS_TWEEN.runAnimation = true;
		// The rating replaces the stored one only if isRatingImproved says it is better. The next
		// stage becomes current either way.
		string rating = Squad.getRating (squadLink.sb.totalUnits, squadLink.sb.defeatedUnits);
		StageStats stageStats = GameGraphics.STATE_SUCCESS.GetComponent<StageStats> ();
		if (Squad.isRatingImproved (rating, mission.rating)) {
			mission.rating = rating;
		}
		Memory.GAME_MEMORY.currentMission = Squad.CURRENT_STAGE + 1;
		// A higher score becomes the new hi score and flags the stats screen.
		if (scores > mission.hiScores) {
			mission.hiScores = scores;
			stageStats.isHiScore = true;
		}
		Memory.GAME_MEMORY.saveData ();
		stageStats.Rank = rating;
		GameSound.fadeIn = GameSound.Win;
		GameSound.fadeOut = GameSound.Silva.isPlaying ? GameSound.Silva : GameSound.SilvaLoop;
		GameSound.Win.Play ();
	}

	private void OnDestroy () {
		// Static fields keep their values across scene loads, so the stage score, defeated count,
		// spawn height, hero limits and time scale go back to defaults here. The stage score is
		// zeroed and saved, so only the hi score carries over.
		Memory.GAME_MEMORY.getMission (Squad.CURRENT_STAGE).scores = 0;
		Memory.GAME_MEMORY.saveData ();
		if (squadLink != null && squadLink.sb != null) {
			squadLink.sb.defeatedUnits = 0;
		}
		GameGraphics.CURRENT_SPAWN_Y = 0f;
		HeroShip.zMax = 10f;
		HeroShip.repairTime = 3f;
		Time.timeScale = 1;
	}
}
