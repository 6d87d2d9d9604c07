/*
 * Dims this object's child lights in a pulsing pattern. Awake caches each child's Light and its
 * starting intensity, and deemLights starts a 0.1 second repeat that scales every light from its
 * cached value.
 */
using UnityEngine;

public class MainLightsDeem : MonoBehaviour {
	int p;
	private float deemer;
	private Light[] Lights;
	private float[] Intensities;

	private void Awake () {
		Lights = new Light[gameObject.transform.childCount];
		Intensities = new float[gameObject.transform.childCount];
		deemer = 1;
		p = 0;
		while (p < Lights.Length) {
			Lights [p] = gameObject.transform.GetChild (p).GetComponent<Light> ();
			Intensities [p] = Lights [p].intensity;
			p++;
		}
	}

	public void deemLights () {
		InvokeRepeating ("deemProcess", 0f, 0.1f);
	}

	private void deemProcess () {
		p = 0;
		while (p < Lights.Length) {
			deemer = 1 - Mathf.PingPong (Time.time, 1.1f);
			Lights [p].intensity = Intensities [p] * deemer;
			p++;
		}
		// Time.time counts from the start of play, not from the deemLights call.
		if (Time.time > 2.2f) {
			CancelInvoke ("deemProcess");
		}
	}
}
