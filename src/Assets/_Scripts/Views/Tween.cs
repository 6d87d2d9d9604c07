/*
 * While runAnimation is set, Update moves the uniform scale from Scale toward endScale by Speed
 * per second, stops exactly at endScale and clears the flag. startScale only picks the direction.
 */
using UnityEngine;

public class Tween : MonoBehaviour {

	public float Speed = 5f;
	public float Scale;
	public float startScale;
	public float endScale = 1f;
	public bool runAnimation;

	void Update () {
		if (runAnimation) {
			float step = Speed * Time.deltaTime;

			if (endScale >= startScale) {
				Scale = Scale + step >= endScale ? endScale : Scale + step;
			} else {
				Scale = Scale - step <= endScale ? endScale : Scale - step;
			}

			transform.localScale = new Vector3 (Scale, Scale, Scale);

			if (Scale == endScale) {
				runAnimation = false;
			}
		}
	}
}
