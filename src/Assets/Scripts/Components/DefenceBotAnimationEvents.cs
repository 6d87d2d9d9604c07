/*
 * Clears the attack animator flag on the parent DefenceBot when finishAttack is called.
 */
using UnityEngine;

public class DefenceBotAnimationEvents : MonoBehaviour {
	void finishAttack() {
		transform.parent.GetComponent<DefenceBot>().Attack = false;
	}
}
