using UnityEngine;

// moves a part of a ship (turret, wall, door, shield) to its target local position once allowed
public class MoveTo : MonoBehaviour {
	public Vector3 target;
	public float speed = 2f;
	public bool AllowAnimation;
	
	void Update() {
		if(AllowAnimation) {
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, speed * Time.deltaTime);
			// MoveTowards lands exactly on target, so this check does end the animation.
			if(transform.localPosition == target) {
				AllowAnimation = false;
			}
		}
	}
}
