/*
 * Logs a marker through Trace.trace on any collision or trigger entry.
 */
using UnityEngine;


public class DirectionTrigger : MonoBehaviour {

	void OnCollisionEnter(Collision collision) {
		Trace.trace ("!");
	}

	void OnTriggerEnter(Collider other) {
		Trace.trace ("!");
	}

}
