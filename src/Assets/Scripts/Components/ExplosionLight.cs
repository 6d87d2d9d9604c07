/*
 * Fades a Light out after runExplosionLight switches it on. When the light reaches zero, the
 * object is destroyed or the light is switched off for reuse, depending on isDestroy.
 */
using UnityEngine;

public class ExplosionLight : MonoBehaviour {
	private bool _runExplosionLight;
	public bool runExplosionLight {
		set {
			_runExplosionLight = value;
			lightComponent.intensity = value ? maxIntensity : 0;
		}
	}

	public bool isDestroy = true;
	private Light lightComponent;
	public float maxIntensity = 1.5f;
	public float speed = 6f;

	private void Awake () {
		lightComponent = GetComponent<Light> ();
		runExplosionLight = false;
	}

	private void Start () {
		lightComponent.intensity = 0;
	}

	private void Update () {
		if (_runExplosionLight) {
			// The drop happens per frame and is not scaled by time, so at the defaults 1.5 minus 6
			// reaches zero in a single frame.
			lightComponent.intensity -= speed;
			if (lightComponent.intensity <= 0) {
				if (isDestroy) {
					Destroy (gameObject);
				} else {
					runExplosionLight = false;
				}
			}
		}
	}
}
