using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class DirectionTrigger : MonoBehaviour {

	void OnCollisionEnter(Collision collision) {
		Trace.trace ("!");
	}

	void OnTriggerEnter(Collider other) {
		Trace.trace ("!");
	}

}
