/*
 * Pickups that drift toward the player and apply an effect when the hero ship touches them.
 * tossType picks a type at random, and the type field decides whether evaluate runs restore, boom
 * or xp. Both the trigger callback and the collision callback lead into evaluate. Each effect
 * changes shared game state through GameGraphics, Memory.GAME_MEMORY and GameSound, adds to the
 * stage score and spawns a popup. The pickup then destroys itself.
 */
using UnityEngine;
using System;

public class Collectible : MonoBehaviour {
	public static string tossType() {
		// Splits Random.value into bands of about 60, 20 and 20 percent: 0.5 gives boom, 0.7 gives
		// xp and 0.85 gives restore.
		float toss = UnityEngine.Random.value;
		if (toss <= .6f) {
			return COL_BOOM;
		}
		if (toss > .6f && toss < .8f) {
			return COL_XP;
		}
		if (toss >= .8f) {
			return COL_RESTORE;
		}
		return null;
	}

	public const string COL_RESTORE = "restore";
	public const string COL_BOOM = "boom";
	public const string COL_XP = "xp";

	public string type;
	public bool isFloating = true;
	private Ship ship;
	private GameObject impact;
	private GameObject scoresObject;
	private Vector3 floating;
	private Vector3 startPos;
	private float speed;

	private void Awake () {
		floating = new Vector3 ();
		// startPos is captured once here, so the float path is always measured from the spawn
		// point. A floating pickup expires after three seconds if nobody collects it.
		startPos = transform.position;
		speed = 0;
		if (isFloating) {
			Destroy (gameObject, 3f);
		}
	}

	private void Update () {
		if (isFloating) {
			// x swings between startPos.x and one unit to its right, and y follows the shared
			// spawn height. speed is really a z offset that drops by 4 units per second, so the
			// pickup moves toward negative z at a steady pace.
			floating.Set (startPos.x + Mathf.PingPong (Time.time, 1f), GameGraphics.CURRENT_SPAWN_Y, startPos.z + speed);
			transform.position = floating;
			speed -= 4f * Time.deltaTime;
		}
	}
		
	private void OnTriggerEnter (Collider obj) {
		ship = obj.gameObject.GetComponent<HeroShip> ();		
		evaluate ();
	}

	private void OnCollisionEnter (Collision collision) {
		ship = collision.gameObject.GetComponent<HeroShip> ();
		evaluate ();
	}

	private void evaluate () {
		// Only a non-enemy HeroShip counts, and any other collider leaves ship null. A type that
		// matches no case still plays the white impact and removes the pickup.
		if (ship != null && !ship.isEnemy) {
			impact = Instantiate (GameStage.psImpact, transform.position, transform.rotation);
			ParticleSystem.MainModule main;
			main = impact.GetComponent<ParticleSystem> ().main;
			main.startColor = new Color (1, 1, 1);

			switch (type) {
			case COL_RESTORE:
				restore ();
				break;
			case COL_BOOM:
				boom ();
				break;
			case COL_XP:
				xp ();
				break;
			}
			Destroy (gameObject);
		}
	}
		
	private void restore () {
		ship.Armor = ship.shipLoadout.HP;
		scoresObject = Instantiate (GameGraphics.MESSAGE_UI, GameGraphics.CANVAS.transform);
		scoresObject.GetComponent<FadeAndSlide> ().sprite = 100;
		GameGraphics.GAME_STAGE_COMPONENT.scores += 100;
		GameSound.CollectHP.Play ();
	}
		
	private void boom () {
		Wave wave = GameGraphics.GAME_STAGE_COMPONENT.squadLink.currentWave;
		// Each unit of the current wave loses 2 armor and each non-null addon loses 1, unless the
		// wave is chasing. The shake and the score are applied in either case.
		if (wave != null && !GameGraphics.GAME_STAGE_COMPONENT.squadLink.currentWave.isChasing) {
			int unitsAmount = wave.Units.Count;
			for (int a = 0; a < unitsAmount; a++) {
				Ship ship = wave.Units [a].GetComponent<Ship> ();
				ship.Armor -= 2;
				if (ship.Addons != null && ship.Addons.Count > 0) {
					foreach (string key in ship.Addons.Keys) {
						AddonsGroupItem[] addonsGroup = ship.Addons [key].AddonGroup;
						foreach(AddonsGroupItem addon in addonsGroup) {
							if (addon != null) {
								addon.component.Armor--;
							}
						}
					}
				}
			}
		}
		GameGraphics.MAIN_CAMERA.shakeFor (.7f, .3f);
		// The BOOM popup appears only while some units of the wave are still undefeated.
		if (wave != null && wave.unitsCount != wave.unitsDefeated) {
			scoresObject = Instantiate (GameGraphics.MESSAGE_UI, GameGraphics.CANVAS.transform);
			scoresObject.GetComponent<FadeAndSlide> ().customSprite = GameGraphics.BOOM;
		}
		GameGraphics.GAME_STAGE_COMPONENT.scores += 50;
		GameSound.Explosion.Play ();
	}
		
	private void xp () {
		// Adds 5 percent of what getXpAmountForLevel returns for the current level, truncated to
		// an int: 1000 gives 50 and 30 gives 1.
		Memory.GAME_MEMORY.xp += (int)(ShipLoadout.getXpAmountForLevel (Memory.GAME_MEMORY.level) * .05f);
		GameGraphics.GAME_STAGE_COMPONENT.heroShipComponent.reflectXP ();
		scoresObject = Instantiate (GameGraphics.MESSAGE_UI, GameGraphics.CANVAS.transform);
		scoresObject.GetComponent<FadeAndSlide> ().sprite = 50;
		GameGraphics.GAME_STAGE_COMPONENT.scores += 50;
		GameSound.CollectHP.Play ();
	}
}
