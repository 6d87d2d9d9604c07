/*
 * Runs the repair sequence as a Ship: a rotating ring of particle systems lowers into place while
 * a timer fills the good bar. If the timer reaches repairTime, repairSuccess rewards the player
 * and ends resurrection. If PSToCollect counts enough hits first, it calls repairFail, which
 * cancels both the reward and the ticking. Awake schedules all the timed calls, and the onDestroy
 * hook stops the tick.
 */
using UnityEngine;

public class PSArray : Ship {
	private const float SPEED_INC = .16f;
	private const float SPEED_MAX = 2f;

	public ParticleSystem[] PSystems;
	public PSToCollect[] PScollect;

	private Vector3 upperPos = new Vector3 (0, 18.5f, 4.3f);
	private Vector3 normalPos = new Vector3 (0, 0, 4.3f);
	public bool isRotating;
	public float speedRot;
	private Vector3 v;
	public float updateSpeed = .05f;
	public float lifeSpeed = .3f;
	private float repairTime;
	private float timePassed;
	private bool isHidden;
	private Transform stageResUI;

	private void Awake () {
		// The rotation step grows by 0.16 per stage and is capped at 2: stage 5 gives 0.8, while
		// stage 13 would give 2.08 and is capped.
		float spdRt = Squad.CURRENT_STAGE * SPEED_INC;
		// The last child is left out of both arrays, and hideShip deactivates it separately.
		PSystems = new ParticleSystem[gameObject.transform.childCount - 1];
		PScollect = new PSToCollect[gameObject.transform.childCount - 1];
		speedRot = spdRt < SPEED_MAX ? Squad.CURRENT_STAGE * SPEED_INC : SPEED_MAX;
		// With the repairTime of 3 that GameStage restores on destroy, the repair lasts 9 seconds.
		repairTime = HeroShip.repairTime + 6f;
		stageResUI = GameGraphics.GAME_STAGE_COMPONENT.resurrectionUI.goodTransformFiller.transform;

		for (int a = 0; a < PSystems.Length; a++) {
			GameObject ps = gameObject.transform.GetChild (a).gameObject;
			PSystems [a] = ps.GetComponent<ParticleSystem> ();
			PScollect [a] = ps.GetComponent<PSToCollect> ();
		}
		v = new Vector3 (0, speedRot, 0);
		transform.position = upperPos;
		moveUpY = upperPos.y;
		moveDownY = 0f;
		moveDown = true;
		Invoke ("changeDirection", 3f);
		InvokeRepeating ("update", 0, updateSpeed);
		Invoke ("repairSuccess", repairTime);

		onDestroyMisc += new Misc (onDestroy);
	}

	private void update () {
		if (isRotating) {
			gameObject.transform.Rotate (v);
		}
		// Each tick adds updateSpeed, so at 0.05 and a repairTime of 9 the bar fills over 180
		// ticks. Lerp clamps timePassed at 1, so the descent from y 18.5 ends after 20 ticks.
		if (timePassed <= repairTime) {
			timePassed += updateSpeed;
			stageResUI.localScale = new Vector3 (timePassed / repairTime, 1, 1);
		}
		transform.position = Vector3.Lerp (upperPos, normalPos, timePassed);
	}

	private void changeDirection () {
		v *= -1;
		// The first flip comes at 3 seconds, and each later flip comes after a random 0 to 6
		// seconds.
		Invoke ("changeDirection", Random.value * 6);
	}

	private void repairSuccess () {
		GameObject success = Instantiate (GameGraphics.MESSAGE_UI, GameGraphics.CANVAS.transform);
		success.GetComponent<FadeAndSlide>().customSprite = GameGraphics.AWESOME;
		GameGraphics.GAME_STAGE_COMPONENT.scores += 100;
		GameGraphics.GAME_STAGE_COMPONENT.heroShipComponent.Armor = GameGraphics.GAME_STAGE_COMPONENT.heroShipComponent.shipLoadout.HP;
		Memory.GAME_MEMORY.xp += 20;
		Memory.GAME_MEMORY.saveData ();
		for (int a = 0; a < PSystems.Length; a++) {
			PSystems [a].Stop ();
		}
		// A hidden array is removed without an explosion or a shake, while a visible one stays in
		// place.
		if (isHidden) {
			castExplosion = false;
			shakeOnDestroy = false;
			Destroy (gameObject);
		}
		GameGraphics.GAME_STAGE_COMPONENT.isResurrection = false;
		GameSound.RepairCompleted.Play ();
		GameGraphics.GAME_SOUND.Limit (GameSound.RepairCompleted, .5f);
	}

	public void repairFail () {
		CancelInvoke ("repairSuccess");
		CancelInvoke ("update");
	}

	public void hideShip () {
		for (int a = 0; a < PSystems.Length; a++) {
			PSystems [a].Stop ();
			PSystems [a].Clear ();
		}
		transform.GetChild(transform.childCount - 1).gameObject.SetActive (false);
		armorUI.gameObject.SetActive (false);
		gameObject.GetComponent<MeshRenderer> ().enabled = false;
		gameObject.GetComponent<BoxCollider> ().enabled = false;
		isHidden = true;
	}

	private void onDestroy () {
		CancelInvoke ("update");
	}
}
