/*
 * Drives the player character along a route of Direction points taken from WaveConnect and also
 * runs the stage's success and fail sequences. The movement-state properties keep one movement
 * flag set, mirror the flags into Animator bools and pick a per-second speed. Update then turns
 * and moves the character toward the point that the LookPoint getter resolves each frame. Trigger
 * contacts advance the route, answer enemy contact with a kick or a defeat, and at the end of the
 * route schedule finishMove. Camera and time-scale changes are chained through Invoke by method
 * name, so pending calls are cancelled by name before new ones are scheduled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

public class Garrett : MonoBehaviour {

	/// <summary>
	/// These are units per second for Vector3.MoveTowards in Update, and a negative back value
	/// makes MoveTowards move away from the current point instead of toward it.
	/// </summary>
	float runFullSpeed 	= 1f,
	runHalfSpeed = 0.7f;
	float backFullSpeed = -0.6f,
	backHalfSpeed = -0.1f;
	/// <summary>
	/// Seconds that step waits before switchIntervalBack undoes the speed change that step made.
	/// </summary>
	float runHoldTime = 0.09f,
	backHoldTime = 0.09f;

	public Vector3 direction;
	/// <summary>
	/// A world-space velocity added each frame on top of MoveTowards; strafeLeft and strafeRight
	/// set it from the facing at that moment and nullOffset clears it.
	/// </summary>
	Vector3 strafeOffset;

	/// <summary>
	/// Animator bool names pushed by setAnimations, except TURN and DEFEAT, which their own setters
	/// send; DIRECTION is the tag compared in the trigger handlers.
	/// </summary>
	const string
	RUN 		=	"isRunning",
	BACK 		=	"isBack",
	JUMP_LEFT	=	"isJumpLeft",
	JUMP_RIGHT	=	"isJumpRight",
	KICK		=	"isKick",
	TURN		=	"isTurn",
	DEFEAT		=	"isDefeat",
	STRAFE 		=   "isStrafe",
	DIRECTION	=	"Direction";
	public const string
	RIGID_DAMAGE =  "RigidDamage",
	GARRETT_RIGHT_FOOT = "GRF";

	const float backReaction = 480f,
	turnReaction = 460f;

	Direction currentDirection;
	DefenceBot currentBot;

	public CruiserDefence WaveConnect;
	public CruiserWave CruiserWaveConnect;


	int currentPoint;
	/// <summary>
	/// Fixed height; Update overwrites position.y with this value every frame.
	/// </summary>
	public float garretY;

	float speed;
	float holdTime;
	/// <summary>
	/// While true, step and switchIntervalBack leave speed alone. It is set when the character
	/// backs into a Direction and cleared only by Run and Strafe.
	/// </summary>
	bool holdBackSpeed;

	Animator animator;
	ExplosionLight fireLight;
	GameObject leftArm;
	GameObject rightArm;

	Pistol leftPistol;
	Pistol rightPistol;
	GameObject garrettSpotlight;
	BoxCollider bodyCollider;
	public Transform closestEnemyPos;
	Transform currentTransform;
	public bool isClosest;
	int finalShots;
	float distance;
	public Quaternion defaultRotation;
	Quaternion lookPoint;
	Vector3 currentLookVector;
	Vector3 lookVectorDistance;
	Vector3 yPos;
	Quaternion yRot;
	Vector3 lightOffset;

	public List<GameObject> Units;


	/// <summary>
	/// The time scale that slowTime and disableAnimation apply; Defeat lowers it to 0.1 and
	/// finishMove raises it to 0.8.
	/// </summary>
	float slowTimeVal =	 0.4f;
	bool isRunning,
	isBack,
	isJumpLeft,
	isJumpRight,
	isKick,
	isStrafe,
	isDefeat,
	isIdle,
	isTurn,
	isTurnedHard,
	isTurnedLeft,
	isRunLastState,
	isFinishMove;
	float angleDifference;
	float cameraOffset;

	int i;


	/// <summary>
	/// Each movement setter clears the other movement flags, pushes them to the Animator and then
	/// sets speed. Idle zeroes speed even when it is set to false.
	/// </summary>
	public bool Idle {
		set {
			isIdle = value;	
			isRunning = false;
			isBack = false;
			isJumpLeft = false;
			isJumpRight = false;
			isKick = false;
			isStrafe = false;
			setAnimations ();
			speed = 0;
		}
	}

	public bool Run {
		set {
			isRunning = value;	
			isBack = false;
			isJumpLeft = false;
			isJumpRight = false;
			isKick = false;
			isStrafe = false;
			isIdle = false;
			setAnimations ();
			speed = runFullSpeed;
			holdTime = runHoldTime;
			holdBackSpeed = false;
		}
		get {
			return isRunning;
		}
	}

	/// <summary>
	/// Back does not clear holdBackSpeed, so after a Direction contact the character keeps
	/// backHalfSpeed until Run or Strafe resets that flag.
	/// </summary>
	public bool Back {
		set {
			isRunning = false;	
			isBack = value;
			isJumpLeft = false;
			isJumpRight = false;
			isKick = false;
			isStrafe = false;
			isIdle = false;
			setAnimations ();
			speed = backHalfSpeed;
			holdTime = backHoldTime;
		}
		get {
			return isBack;
		}
	}

	/// <summary>
	/// A jump moves at 0.7 * 0.8 = 0.56 units per second and keeps the previous holdTime.
	/// </summary>
	public bool JumpLeft {
		set {
			isRunning = false;
			isBack = false;
			isJumpLeft = value;
			isJumpRight = false;
			isKick = false;
			isStrafe = false;
			isIdle = false;
			setAnimations ();
			speed = runHalfSpeed * 0.8f;
		}
		get {
			return isJumpLeft;
		}
	}

	public bool JumpRight {
		set {
			isRunning = false;	
			isBack = false;
			isJumpLeft = false;
			isJumpRight = value;
			isKick = false;
			isStrafe = false;
			isIdle = false;
			setAnimations ();
			speed = runHalfSpeed * 0.8f; 
		}
		get {
			return isJumpRight;
		}
	}

	public bool Kick {
		set {
			isRunning = false;	
			isBack = false;
			isJumpLeft = false;
			isJumpRight = false;
			isKick = value;
			isStrafe = false;
			isIdle = false;
			setAnimations ();

			speed = 0;

		}
		get {
			return isKick;
		}
	}

	public bool Strafe {
		set {
			isRunning = false;	
			isBack = false;
			isJumpLeft = false;
			isJumpRight = false;
			isKick = false;
			isStrafe = value;
			isIdle = false;
			setAnimations ();
			speed = runHalfSpeed; 
			holdBackSpeed = false;
		}
		get {
			return isStrafe;
		}
	}

	/// <summary>
	/// Turn toggles only its own Animator bool and stops movement; the movement flags keep their
	/// values.
	/// </summary>
	public bool Turn {
		set {
			isTurn = value;	
			animator.SetBool (TURN, isTurn);
			speed = 0;

		}
		get {
			return isTurn;
		}
	}


	/// <summary>
	/// isDefeat is not part of setAnimations, so it is sent on its own. The camera stops following
	/// and zooms in once, with no slowTime or restoreCamera scheduled. The foot collider becomes a
	/// trigger and the fail screen starts.
	/// </summary>
	public bool Defeat {
		set {
			isRunning = false;	
			isBack = false;
			isJumpLeft = false;
			isJumpRight = false;
			isKick = false;
			isDefeat = value;
			isStrafe = false;
			isIdle = false;
			setAnimations ();

			animator.SetBool (DEFEAT, isDefeat);
			speed = 0;
			slowTimeVal = 0.1f;
			GameGraphics.MAIN_CAMERA.gameObject.GetComponent<PostProcessingBehaviour> ().profile = GameGraphics.PROFILE_CARTOON_DEFEAT;
			GameGraphics.MAIN_CAMERA.FollowTarget = false;
			moveCameraAroundInstaZoom (3.5f,-0.1f,70,false,false);
			GameObject.FindGameObjectWithTag (GARRETT_RIGHT_FOOT).GetComponent<BoxCollider>().isTrigger = true;
			GameGraphics.STATE_FAIL.GetComponent<Image> ().color = new Color (1, 1, 1, 0);
			GameGraphics.STATE_FAIL_TWEEN.transform.GetComponent<RawImage> ().texture = GameGraphics.CRUISER_FAIL;
			GameGraphics.STATE_FAIL_TWEEN.runAnimation = true;
			GameGraphics.GAME_STAGE_COMPONENT.stateFail ();
		}
		get {
			return isDefeat;
		}
	}


	/// <summary>
	/// This getter has side effects. It reads CurrentPoint, which may finish the wave, and it
	/// stores currentTransform, which Update and OnTriggerEnter use. The character faces the
	/// closest enemy only while backing or kicking, when an enemy is known and no run or jump is
	/// active. A zero vector keeps the current rotation because LookRotation needs a non-zero
	/// direction.
	/// </summary>
	public Quaternion LookPoint {
		get {
			currentTransform = WaveConnect.Directions [CurrentPoint].transform;
			currentLookVector = (isBack || isKick) && closestEnemyPos != null && !isRunning && !isJumpLeft && !isJumpRight ? closestEnemyPos.position : currentTransform.position;
			lookVectorDistance = currentLookVector - transform.position;
			lookPoint = lookVectorDistance != Vector3.zero ? Quaternion.LookRotation (lookVectorDistance) : transform.rotation;
			return lookPoint;
		}
	}

	/// <summary>
	/// A negative index resets to 0 and idles the character. An index equal to Count is clamped
	/// back to the last point, the wave is finished, the character idles and finishMove is
	/// scheduled. For example, with 5 points, index 5 becomes 4; later reads see 4, so the finish
	/// runs once per overshoot. Otherwise an active point gets init() on every read.
	/// </summary>
	int CurrentPoint {
		get {
			if (currentPoint < 0) {
				currentPoint = 0;
				Idle = true;
			}
			if (currentPoint == WaveConnect.Directions.Count) {
				currentPoint = WaveConnect.Directions.Count - 1;
				WaveConnect.finishWave ();
				Idle = true;

				Invoke ("finishMove", 0.3f);
			} else {
				if (WaveConnect.Directions [currentPoint].isActive) {
					WaveConnect.Directions [currentPoint].init ();
				}
			}

			return currentPoint;
		}

		set {
			currentPoint = value;
		}
	}

	public void setAnimations () {
		animator.SetBool (RUN,			isRunning);
		animator.SetBool (BACK,		isBack);
		animator.SetBool (JUMP_LEFT,	isJumpLeft);
		animator.SetBool (JUMP_RIGHT,	isJumpRight);
		animator.SetBool (KICK,		isKick);
		animator.SetBool (STRAFE,		isStrafe);
	}
	// Use this for initialization
	void Awake () {
		// Every tagged arm and pistol and the ExplosionLight child must exist at Awake, or the
		// chained GetComponent calls throw.
		animator		= 	 GetComponent<Animator>();
		fireLight 		= 	 transform.Find("ExplosionLight").GetComponent<ExplosionLight>();
		fireLight.maxIntensity = 7;
		fireLight.speed = 24;
		leftArm 		= 	 GameObject.FindGameObjectWithTag ("GLA");
		rightArm 		= 	 GameObject.FindGameObjectWithTag ("GRA");
		leftPistol		= 	 GameObject.FindGameObjectWithTag ("GLP").GetComponent<Pistol>();
		rightPistol 	= 	 GameObject.FindGameObjectWithTag ("GRP").GetComponent<Pistol>();
		// The spotlight is a separate scene object, not a child, so Update positions it.
		garrettSpotlight = 	 Instantiate(GameGraphics.GARRETT_LIGHT);
		defaultRotation  =	 transform.rotation;
		lightOffset = new Vector3 (0.9f, 2.37f, 1.98f);

		bodyCollider = 	 GetComponent<BoxCollider>();
	}

	//////////////////
	///
	///   UPDATE
	/// 
	/// //////////////
	void Update () {
		// LookPoint must be evaluated before MoveTowards, because it refreshes currentTransform.
		if (WaveConnect != null) {
			transform.rotation = Quaternion.RotateTowards (transform.rotation, LookPoint, turnReaction * Time.deltaTime);
			// MoveTowards never overshoots the point for a positive speed; strafeOffset is scaled
			// by deltaTime, so it acts as a velocity.
			transform.position = Vector3.MoveTowards (transform.position, currentTransform.position, speed * Time.deltaTime) + strafeOffset * Time.deltaTime;
			yPos = new Vector3(transform.position.x, garretY, transform.position.z);
			transform.position = yPos;
			// Keeping only the yaw discards pitch that would come from looking at a higher or
			// lower target.
			yRot = Quaternion.Euler (0, transform.rotation.eulerAngles.y, 0);
			transform.rotation = yRot; 
			// The offset is in world space, so the light does not swing with the character's
			// rotation.
			garrettSpotlight.transform.position = transform.position + lightOffset;
		}
	}

	///
	/// 
	///  EVENT HANDLERS 
	/// 
	///
	/// 

	/// <summary>
	/// Steps this instance.
	/// </summary>
	void step ()
	{
		// Each footfall dips running from 1.0 to 0.7 and bursts backing from -0.1 to -0.6;
		// switchIntervalBack reverts either change 0.09 s later.
		if(isRunning) speed = runHalfSpeed;
		if(isBack && !holdBackSpeed) speed = backFullSpeed;
		this.Invoke ("switchIntervalBack", holdTime);
		GameSound.Step.Play ();
	}

	void switchIntervalBack ()
	{
		if(isRunning) speed = runFullSpeed;
		if(isBack && !holdBackSpeed) speed = backHalfSpeed;
	}

	void fireLeft ()
	{
		fire (leftPistol, leftArm);
	}

	void fireRight ()
	{
		fire (rightPistol, rightArm);
	} 

	void fire(Pistol p, GameObject arm)
	{
		// During the finish move each shot spawns a reward bot at the pistol, moved 0.2 right on
		// the first shot and 0.2 left on the second and third. The third shot also disables the
		// Animator and drops the time scale to 0.1.
		if (isFinishMove) 
		{
			finalShots++;
			GameObject rewardBot = Instantiate (GameGraphics.REWARD_BOT_PREFAB, p.transform.position, p.transform.rotation);
			if (finalShots == 1) {
				rewardBot.transform.position += p.transform.right * 0.2f;
			}
			if (finalShots == 2)
			{
				rewardBot.transform.position -= p.transform.right * 0.2f;
			}		
			if (finalShots == 3)
			{
				rewardBot.transform.position -= p.transform.right * 0.2f;
				animator.enabled = false;
				stopTime ();
			}
		}
		fireLight.runExplosionLight = true;
		p.feedback.play ();
		// The closest enemy and distance are refreshed before the shot; the pistol receives
		// distance * 4.
		setClosestEnemyTransform ();
		p.fire (distance * 4);
	}


	public void setClosestEnemyTransform()
	{
		// Sorts WaveConnect.Units in place, nearest first, so other code that indexes that list
		// sees the new order. For example, an enemy 2 units away with range 10 gives 8, which is
		// not above 10, so the pistol gets 8. With no units, closestEnemyPos is null and distance
		// is the range.
		if (WaveConnect.Units.Count > 0 ) {
			WaveConnect.Units.Sort (delegate(GameObject a, GameObject b) {
				float da = Vector3.Distance (gameObject.transform.position, a.transform.position);
				float db = Vector3.Distance (gameObject.transform.position, b.transform.position);

				return da.CompareTo (db);
			}
			);

			closestEnemyPos = WaveConnect.Units [0].transform;
			distance = Vector3.Distance(gameObject.transform.position,closestEnemyPos.position);
			if (distance * 4 > leftPistol.range) {
				distance = leftPistol.range;
			}

		} else 
		{
			closestEnemyPos = null;
			distance = leftPistol.range;
		}
	}

	void OnTriggerEnter (Collider other)
	{
		// Only the Direction currently targeted counts here; other Directions matter only to the
		// backing check below.
		if (other.gameObject.tag == DIRECTION && currentTransform.gameObject == other.gameObject) {
			currentDirection = other.gameObject.GetComponent<Direction> ();

			if (currentDirection.isActive) {
				// The last point flashes light blue and the others flash green; reading
				// CurrentPoint also init()s the point.
				Color flashColor = CurrentPoint != WaveConnect.Directions.Count - 1 ? GameGraphics.COLOR_MAT_GREEN_BRIGHT : GameGraphics.COLOR_LIGHT_BLUE;
				currentDirection.deactivate (flashColor);
				// Touching the first point opens the doors of every cruiser module.
				if (currentDirection.isFirst)
				{
					for (int i = 0; i < CruiserWaveConnect.Units.Count; i++)
					{
						CruiserWaveConnect.Units [i].GetComponent<CruiserModule> ().openDoors ();
					}
				}
					
				GameObject message = Instantiate (GameGraphics.MESSAGE_UI,Camera.main.WorldToScreenPoint(currentDirection.transform.position),GameGraphics.QUATERNION_ZERO, GameGraphics.CANVAS.transform);

				message.GetComponent<FadeAndSlide> ().sprite = Direction.scoresWorth;

				GameGraphics.GAME_STAGE_COMPONENT.scores += Direction.scoresWorth;

					WaveConnect.initTimer ();
					// Both the wave's counter and the own index advance. CurrentPoint++ runs the
					// getter on the old index and stores old + 1, so the next LookPoint read
					// detects the end of the route.
					WaveConnect.currentPoint++;
					CurrentPoint++;
				// Re-reading LookPoint resolves the new point. A turn of more than 90° while
				// running, strafing or kicking becomes a jump: to the right if the world yaw is
				// above 90°, otherwise to the left.
				if (isRunning || isStrafe || isKick) {
					isTurnedLeft = LookPoint.eulerAngles.y > 90f;
					isTurnedHard = Quaternion.Angle (lookPoint, transform.rotation) > 90f; 
					if (isTurnedHard) {
						if (isTurnedLeft) {
							JumpRight = true;
						} else {
							JumpLeft = true;
						}
					}
				}
			}
		} 

		// Backing into any Direction stops the character and pins the backing speed.
		if (other.gameObject.tag == DIRECTION && isBack) {
			speed = 0;
			holdBackSpeed = true;
		}

		// The run state is stored for stopKick. With a resurrection left, the character kicks,
		// every wave unit gets Affect = 1 and one resurrection is spent; otherwise the character
		// is defeated.
		if (other.gameObject.tag == Ship.ENEMY_TAG) {
			isRunLastState = isRunning;
			setClosestEnemyTransform ();
			currentBot = other.gameObject.GetComponent<DefenceBot>();
			currentBot.stopAndResume ();
			currentBot.Attack = true;
			if (GameGraphics.GAME_STAGE_COMPONENT.heroShipComponent.resurrections > 0) {
				Kick = true;
				for (i = 0; i < WaveConnect.Units.Count; i++) {
					WaveConnect.Units [i].GetComponent<DefenceBot> ().Affect = 1;
				}
				GameGraphics.GAME_STAGE_COMPONENT.heroShipComponent.Resurrections = GameGraphics.GAME_STAGE_COMPONENT.heroShipComponent.Resurrections - 1;
			} else 
			{
				Defeat = true;
			}
		}

		// Beam contact defeats the character whatever the number of resurrections.
		if (other.gameObject.tag == CruiserModule.BEAM_DEF_TAG) {
			Defeat = true;
		}
	}




	/// <summary>
	/// Cancelling first means repeated calls restart both timers: slowTime after 0.2 s and
	/// restoreCamera after 1.3 s, both measured in scaled time.
	/// </summary>
	void moveCameraAround(float zoomLim = 2, float camY = -0.15f, float moveSpeed = 150)
	{
		GameGraphics.MAIN_CAMERA.ZoomToTarget = 		true;
		GameGraphics.MAIN_CAMERA.zoomSpeed = 30;
		GameGraphics.MAIN_CAMERA.MoveAroundTarget = 	true;
		GameGraphics.MAIN_CAMERA.moveAroundSpeed = 	moveSpeed;
		GameGraphics.MAIN_CAMERA.zoomLimit = 			zoomLim;
		GameGraphics.MAIN_CAMERA.zoomOffset = 			new Vector3(0, camY, 0);

		CancelInvoke ("slowTime");
		CancelInvoke("restoreCamera");
		Invoke ("slowTime",0.2f);

		Invoke ("restoreCamera", 1.3f);
	}

	/// <summary>
	/// This applies the zoom at once through InstaZoom. With restoreCam false, a restoreCamera that
	/// is already pending still fires. With isSlowTime false, a pending slowTime is cancelled and
	/// none is scheduled.
	/// </summary>
	void moveCameraAroundInstaZoom(float zoomLim = 2, float camY = -0.15f, float moveSpeed = 150, bool restoreCam = true, bool isSlowTime = true)
	{
		GameGraphics.MAIN_CAMERA.MoveAroundTarget = 	true;
		GameGraphics.MAIN_CAMERA.moveAroundSpeed = 		moveSpeed;
		GameGraphics.MAIN_CAMERA.zoomOffset = 			new Vector3(0, camY, 0);
		GameGraphics.MAIN_CAMERA.InstaZoom = 			zoomLim;

		CancelInvoke ("slowTime");

		if (restoreCam) {
			CancelInvoke ("restoreCamera");
		}
		if (isSlowTime) {
			Invoke ("slowTime", 0.2f);
		}
		if (restoreCam) {
			Invoke ("restoreCamera", 1.3f);
		}
	}


	/// <summary>
	/// Re-zeroing speed on every physics step stops the speed set by the Back setter from moving
	/// the character while it is inside a Direction.
	/// </summary>
	void OnTriggerStay (Collider other)
	{
		if (other.gameObject.tag == DIRECTION && isBack) {
			speed = 0;	
		}
	}

	void stopJump ()
	{
		Run = true;
	}

	void stopKick ()
	{
		// Returns to the state recorded at the moment of enemy contact.
		if (isRunLastState) {
			Run = true;
		} else {
			Back = true;
		}
	}

	void kick ()
	{
		if (closestEnemyPos != null) {
			// Pushes the closest enemy away from the character with a random force of 200–250 and
			// a radius of 5–6; the enemy needs a Rigidbody.
			closestEnemyPos.gameObject.GetComponent<Rigidbody> ().AddExplosionForce (UnityEngine.Random.Range (200f, 250f), transform.position, UnityEngine.Random.Range (5f, 6f));
			GameSound.AAA.Play ();
		}
	}

	void restoreTimeScale ()
	{
		Time.timeScale = 1.0f;
	}

	void restoreCamera()
	{
		// Also starts switchToCruiser, which returns the camera to the pose saved when
		// ZoomToTarget was last turned on.
		Time.timeScale = 1;
		GameGraphics.MAIN_CAMERA.ZoomToTarget = false;
		GameGraphics.MAIN_CAMERA.MoveAroundTarget = false;
		GameGraphics.MAIN_CAMERA.switchToCruiser = true;
	}

	void slowTime()
	{
		Time.timeScale = slowTimeVal;
	}

	void strafeLeft()
	{
		// strafeLeft raises the collider center to 0.8, and stopStrafe lowers it to -0.13.
		bodyCollider.center = new Vector3 (bodyCollider.center.x, 0.8f, bodyCollider.center.z);
		strafeOffset = transform.forward;
	}


	void strafeRight()
	{
		strafeOffset = -transform.forward;
	}

	void stopStrafe()
	{
		bodyCollider.center = new Vector3 (bodyCollider.center.x, -0.13f, bodyCollider.center.z);
		// Skipping Run while idle keeps the finished route from being resumed.
		if(!isIdle)
			Run = true;
		GameSound.Step.Play ();
	}

	void nullOffset()
	{
		strafeOffset = Vector3.zero;
	}

	void finishMove()
	{
		// Scheduled by CurrentPoint at the end of the route. isFinishMove makes later fire calls
		// spawn reward bots. slowTime (0.8) runs after 0.2 s, the camera orbit is never restored,
		// and the success panel elements are repositioned.
		GameGraphics.STATE_SUCCESS.SetActive (true);

		StageStats s = GameGraphics.STATE_SUCCESS.GetComponent<StageStats> ();
		RectTransform _rank = s.rank.GetComponent<RectTransform>();
		RectTransform _stats = s.stats.gameObject.GetComponent<RectTransform>();
		RectTransform _hiScore = s.hiScore.gameObject.GetComponent<RectTransform>();

		Turn = true;
		isFinishMove = true;
		slowTimeVal = 0.8f;
		moveCameraAroundInstaZoom (3,-0.9f,70,false);
		GameGraphics.MAIN_CAMERA.gameObject.GetComponent<PostProcessingBehaviour> ().profile = GameGraphics.PROFILE_CARTOON;
		GameGraphics.STATE_SUCCESS.transform.Find ("hero").gameObject.SetActive (false);

		_rank.anchoredPosition = new Vector2 (-234f, -455.5f);
		_rank.sizeDelta = new Vector2(142f, 180f);
		_stats.anchoredPosition = new Vector2 (142, -455);
		_hiScore.anchoredPosition = new Vector2 (221, -526);

		GameGraphics.STATE_SUCCESS.GetComponent<Image> ().color = new Color (1, 1, 1, 0);
		GameGraphics.STATE_SUCCESS_TWEEN.transform.GetComponent<RawImage> ().texture = GameGraphics.CRUISER_SUCCESS;
		GameGraphics.STATE_SUCCESS_TWEEN.runAnimation = true;
		GameGraphics.GAME_STAGE_COMPONENT.stateSuccess (0.5f);
	}


	void stopTime()
	{
		// Called on the third shot of the finish move.
		Time.timeScale = 0.1f;
	}

	void stopTime2()
	{
		Time.timeScale = 0; 
	}


	void disableAnimation()
	{
		// Applies the current slowTimeVal and freezes the character pose.
		Time.timeScale = slowTimeVal;
		animator.enabled = false;
	}
}
