/*
 * Counts particle hits on the hero ship during the repair sequence that PSArray runs. It shows the
 * progress on the bad filler bar and fails the repair once the count reaches collectLimit.
 */
using UnityEngine;

public class PSToCollect : MonoBehaviour {
	private float percent {
		get {
			return collected / collectLimit;
		}
	}

	public float collectLimit = 0;
	public float collected = 0;
	int p;
	private GameObject success;
	private RectTransform successPos;
	private PSArray psComp;
	private bool isShip;
	private Ship ship;

	private void Start () {
		psComp = GameGraphics.GAME_STAGE_COMPONENT.psToAvoidComp;
	}

	private void OnParticleCollision (GameObject other) {
		ship = other.GetComponent<Ship> ();
		isShip = ship != null;
		if (isShip && !ship.isEnemy) {
			for (int a = 0; a < psComp.PSystems.Length; a++) {
				// Every system in the array records the hit, so all counters stay equal and any
				// one of them holds the shared total.
				psComp.PScollect [a].collected++;
			}
			GameGraphics.GAME_STAGE_COMPONENT.resurrectionUI.badTransformFiller.transform.localScale = new Vector3 (percent, 1, 1);
			GameSound.CollectParticleRed.Play ();
			// The check is exact equality, so with steps of 1 the limit is reached only if it is a
			// whole number. Reaching it cancels the repair and sets the hero's resurrections and
			// armor to zero.
			if (collected == collectLimit) {
				psComp.repairFail ();
				GameGraphics.GAME_STAGE_COMPONENT.heroShipComponent.resurrections = 0;
				GameGraphics.GAME_STAGE_COMPONENT.heroShipComponent.Armor = 0;
			}
		}
	}
}
