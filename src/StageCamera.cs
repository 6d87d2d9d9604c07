/*
 * Moves the stage camera between preset viewpoints and around a tracked target. Update runs a lerp
 * transition for each switch flag that is set (travelTo clears the flag on arrival), then applies
 * shake, look-at and follow. LateUpdate orbits and zooms toward the target and refreshes the
 * follow offset after each move, so following does not undo the move. ZoomToTarget saves the
 * current pose as the destination for switchToCruiser and lazily records initialDistance, the
 * upper bound for zooming.
 */
using UnityEngine;

public class StageCamera : MonoBehaviour {

	public bool switchToFirstPerson;
	public bool switchToTop;
	public bool switchToTopInBase;
	public bool switchToCruiser;
	public bool switchToFirstPersonInBase;

	public bool isOnTop;

	bool shake;
	float shakeStrength;


	public float moveAroundSpeed = 2f;
	public Vector3 zoomOffset = Vector3.zero;
	public float zoomSpeed = 2f;

	public Transform trackTarget;

	public Vector3 offsetToFollowTarget;
	bool lookAtTarget;
	bool followTarget;
	public bool zoomToTarget;
	bool moveAroundTarget;
	public float zoomLimit;

	/// <summary>
	/// A live distance; the initialDistance field holds a snapshot of it.
	/// </summary>
	public float InitialDistance {
		get{
			return Vector3.Distance (transform.position, trackTarget.position);
		}
	}


	/// <summary>
	/// The first call, while initialDistance is 0, records the starting distance. Turning the zoom
	/// on saves the pose that switchToCruiser later returns to.
	/// </summary>
	public bool ZoomToTarget {
		set { 
			zoomToTarget = value;

			if (initialDistance == 0) {
				initialDistance = InitialDistance;
			}

			if(value == true)
			{
				cruiserPos = transform.position;
				cruiserRot = transform.rotation;
			}

		}
		get{
			return zoomToTarget;
		}
	}

	/// <summary>
	/// A one-off jump along the view direction plus zoomOffset; the follow offset is refreshed so
	/// following keeps the new position.
	/// </summary>
	public float InstaZoom
	{
		set{
			transform.position = transform.position + (transform.forward * value) + zoomOffset;
			if (followTarget) {
				offsetToFollowTarget = transform.position - trackTarget.position;
			}
		}
	}

	/// <summary>
	/// Capturing the offset at this point keeps the camera where it is when following starts.
	/// </summary>
	public bool FollowTarget {
		set { 
			followTarget = value;
			offsetToFollowTarget =  transform.position - trackTarget.position;
		}
		get{
			return followTarget;
		}
	}

	public bool LookAtTarget {
		set {
			
			lookAtTarget = value; 

			if (initialDistance == 0) {
				initialDistance = InitialDistance;
			}
		}
		get { 
			return lookAtTarget; 
		}
	}

	public bool MoveAroundTarget {
		set { 
			moveAroundTarget = value; 
		}
		get { 
			return moveAroundTarget; 
		}
	}

	/// <summary>
	/// One progress counter shared by every travelTo transition.
	/// </summary>
	float time;
	const float speed = 0.08f;
	Vector3 oldPos;
	float distance;
	float initialDistance;
	Vector3 cruiserPos;
	Quaternion cruiserRot;




	void Awake()
	{
		switchToFirstPerson = false;
		switchToTop = false;
		switchToFirstPersonInBase = false;
		switchToTopInBase = false;
		switchToFirstPersonInBase = false;
		isOnTop = true;
		time = 0;

		GetComponent<Camera>().backgroundColor = GameGraphics.NIGHT_ATMOSPHERE_COLOR;

		oldPos = transform.position;

		// The return pose used before any ZoomToTarget has saved one.
		cruiserPos = GameGraphics.CRUISER_CAMERA_DEFAULT_POS;
		cruiserRot = GameGraphics.CRUISER_CAMERA_DEFAULT_ROT;
	}


	// Update is called once per frame
	void Update() {

		// While paused, transitions, shake and follow stop, but LateUpdate still orbits and zooms.
		if (GameStage.IS_PAUSED)
			return;
		
		if (switchToFirstPerson) {
			travelTo(transform.position,GameGraphics.STAGE_CAMERA_DEFAULT_POS_1ST_PERSON,
				transform.rotation, GameGraphics.STAGE_CAMERA_DEFAULT_ROT_1ST_PERSON,ref time, ref switchToFirstPerson, 0.1f, false);
		}

		if (switchToTop) {
			travelTo(transform.position,GameGraphics.STAGE_CAMERA_DEFAULT_POS,
				transform.rotation, GameGraphics.STAGE_CAMERA_DEFAULT_ROT, ref time, ref switchToTop, 0.05f, true);
		}

		if (switchToTopInBase) {
			travelTo(transform.position,GameGraphics.BASE_CAMERA_DEFAULT_POS,
				transform.rotation, GameGraphics.BASE_CAMERA_DEFAULT_ROT, ref time, ref switchToTopInBase, 0.2f, true);
		}

		if (switchToFirstPersonInBase) {
			travelTo(transform.position,GameGraphics.BASE_CAMERA_DEFAULT_POS_1ST_PERSON,
				transform.rotation, GameGraphics.BASE_CAMERA_DEFAULT_ROT_1ST_PERSON, ref time, ref switchToFirstPersonInBase, 0.2f, false);
		}

		if (switchToCruiser) {
			travelTo(transform.position,cruiserPos,
				transform.rotation, cruiserRot, ref time, ref switchToCruiser, 0.2f, true);
		}


		// Shake offsets oldPos by 0..strength on each axis, only in the positive direction.
		if(shake)
		{
			transform.position = new Vector3(oldPos.x + UnityEngine.Random.value * shakeStrength, oldPos.y + UnityEngine.Random.value * shakeStrength, oldPos.z + UnityEngine.Random.value * shakeStrength);
		}

		if (lookAtTarget) {
			transform.LookAt (trackTarget);
		} 

		// Following is skipped during the return to the cruiser pose so it does not fight
		// travelTo.
		if(switchToCruiser == false)
			if (followTarget) {
				transform.position = trackTarget.position + offsetToFollowTarget;
			} 
	}

	void LateUpdate()
	{
		if (trackTarget != null) {
			distance = Vector3.Distance (transform.position, trackTarget.position);
		}

		if(moveAroundTarget == true) {
			// Orbits the target about the vertical axis at moveAroundSpeed degrees per second.
			transform.RotateAround (trackTarget.position,Vector3.up,moveAroundSpeed * Time.deltaTime);
			if (followTarget) {
				offsetToFollowTarget = transform.position - trackTarget.position;			
			}
		}

		// Zooming runs only while the distance is between zoomLimit and initialDistance;
		// zoomOffset is added every frame without deltaTime scaling.
		if (zoomToTarget == true && distance > zoomLimit && distance <= initialDistance) {
			transform.position += transform.forward * zoomSpeed * Time.deltaTime + zoomOffset; //zoomIn
			if (followTarget) {
				offsetToFollowTarget = transform.position - trackTarget.position;			
			}
		}
	}

	public void shakeFor(float time, float strength = 1.0f)
	{
		// Only the first shake saves oldPos, so overlapping shakes return to the pre-shake
		// position; each call schedules another dismissShake.
		if (this != null)
		{
			if (!shake) {
				oldPos = transform.position;
			}
			this.shake = true;
			shakeStrength = strength;
			Handheld.Vibrate ();
			this.Invoke("dismissShake", time); 
		}
	}

	void travelTo(Vector3 from, Vector3 to, Quaternion fromQ, Quaternion toQ, ref float _time, ref bool switcher, float speed, bool _isOnTop)
	{
		// Because from is the current pose and _time grows, each frame covers a growing fraction
		// of the remaining gap. Lerp clamps at 1, so arrival comes no later than when _time
		// reaches 1; for example, a speed of 0.2 takes about 5 s. Arrival refreshes the offset and
		// initialDistance, then resets the flag and the counter.
		transform.position = Vector3.Lerp (from, to, _time);
		transform.rotation =  Quaternion.Lerp (fromQ, toQ, _time); 
		_time = _time + speed * Time.deltaTime;
		oldPos = gameObject.transform.position;
		isOnTop = _isOnTop;
		if (transform.position == to) 
		{
			if (followTarget) {
				offsetToFollowTarget = transform.position - trackTarget.position;
			}
			if (trackTarget != null) {
				initialDistance = InitialDistance;
			}
			switcher = false;
			_time = 0;
		}
	}



	void dismissShake()
	{
		shake = false;
		transform.position = oldPos;
	}
}
