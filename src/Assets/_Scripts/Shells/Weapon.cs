/*
 * Fires shells from its first child on a repeating timer driven by a WeaponBallance. setWeapon
 * clamps the balance and, unless customLaunch is set, calls startFire. startFire schedules
 * fireShell directly; for an enemy weapon slower than 0.5 s, it schedules castFireVector instead,
 * which shows a red aiming line and charge particles 0.5 s before each shot. fireShell spawns and
 * launches the shell; for pattern weapons it stops after repeat shots and restarts through
 * startFire. isInterrupted blocks both starting and restarting, and stopFire cancels all three
 * timers.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class Weapon : MonoBehaviour
{
	public const string LASER = "Laser";

	public const string PULSE = "Pulse";

	public const string BEAM = "Beam";

	public const string FIGHTERS = "Fighters";

	public const string ARC = "Arc";

	public const string TURRET = "Turret";

	/// <summary>
	/// These strings name methods for Invoke, so they must match those method names exactly.
	/// </summary>
	public static string START_FIRE = "startFire";

	private static string FIRE_SHELL = "fireShell";

	private static string CAST_VECTOR = "castFireVector";

	public bool isEnemy;

	public bool isInterrupted;

	private Transform shellPoint;

	public GameObject shell;

	public WeaponBallance weaponBalance;

	private ShowAndFade fireFeedback;

	public float startFireDelay;

	private int patternShellCounter;

	public bool trackTarget;

	public float trackSpeed;

	public bool customLaunch;

	private Collider rootCollider;

	private GameObject shellInstance;

	private LineRenderer fireVector;

	private Vector3 fireVectorEndPoint = new Vector3(0f, 0f, 20f);

	private AlphaPulseLineParticle vectorPulse;

	private GameObject charge;

	private ParticleSystem chargeParticles;

	private bool isVectorCast;

	private static float VECTOR_CASTING_THRESHOLD = 0.5f;

	private Quaternion trackAngle;

	private void Awake()
	{
		rootCollider = transform.root.GetComponent<Collider>();
		fireFeedback = transform.GetChild(1).GetComponent<ShowAndFade>();
		// Layer 2 is Unity's built-in Ignore Raycast layer.
		gameObject.layer = 2;
	}

	private void Start()
	{
		shellPoint = transform.GetChild(0).transform;
	}

	private void Update()
	{
		if (trackTarget && GameGraphics.GAME_STAGE_COMPONENT.heroShip != null)
		{
			trackAngle = Quaternion.LookRotation(GameGraphics.GAME_STAGE_COMPONENT.heroShip.transform.position - gameObject.transform.position);
			// Slerp by trackSpeed times deltaTime turns the weapon part way toward the hero each
			// frame rather than snapping to it.
			gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, trackAngle, trackSpeed * Time.deltaTime);
		}
	}

	public void setWeapon(WeaponBallance _wb, float _startFireDelay = 0f, bool _customlaunch = false)
	{
		startFireDelay = _startFireDelay;
		weaponBalance = _wb;
		customLaunch = _customlaunch;
		// This clamps the passed balance object itself, so anything else holding it sees the
		// change; forceFireFrq skips both limits.
		if (!_wb.forceFireFrq)
		{
			if (_wb.fireFrq < WeaponBallance.FRQ_LIMIT)
			{
				_wb.fireFrq = WeaponBallance.FRQ_LIMIT;
			}
			// A zero delay is left alone because it means no pattern pause; a delay of 0.05, for
			// example, becomes 0.1.
			if (_wb.repeatPatternDelay != 0f && _wb.repeatPatternDelay < 0.1f)
			{
				_wb.repeatPatternDelay = 0.1f;
			}
		}
		if (!customLaunch)
		{
			startFire();
		}
	}

	public void startFire()
	{
		isVectorCast = isEnemy && weaponBalance.fireFrq > VECTOR_CASTING_THRESHOLD;
		if (!isInterrupted)
		{
			if (isVectorCast)
			{
				// The aiming line and charge effect are built once and then reused on later
				// restarts.
				if (fireVector == null)
				{
					fireVector = shellPoint.gameObject.AddComponent<LineRenderer>();
					fireVector.useWorldSpace = false;
					fireVector.startWidth = 0.05f;
					fireVector.endWidth = 0.01f;
					fireVector.material = GameGraphics.MAT_RED_BRIGHT;
					fireVector.receiveShadows = false;
					fireVector.shadowCastingMode = ShadowCastingMode.Off;
					fireVector.SetPosition(1, fireVectorEndPoint);
					vectorPulse = fireVector.gameObject.AddComponent<AlphaPulseLineParticle>();
					vectorPulse.m = fireVector.material;
					vectorPulse.c = fireVector.material.GetColor("_TintColor");
					vectorPulse.destroy = false;
					charge = Instantiate(GameGraphics.PS_CHARGE, fireVector.transform);
					chargeParticles = charge.GetComponent<ParticleSystem>();
				}
				// Starting 0.5 s early lines each aim up with the shot that castFireVector
				// schedules 0.5 s later; with a delay of 1 and fireFrq of 0.8, casts come at 0.5,
				// 1.3 and 2.1 and shots at 1.0, 1.8 and 2.6.
				InvokeRepeating(CAST_VECTOR, startFireDelay - VECTOR_CASTING_THRESHOLD, weaponBalance.fireFrq);
			}
			else
			{
				InvokeRepeating(FIRE_SHELL, startFireDelay, weaponBalance.fireFrq);
			}
		}
	}

	public void stopFire()
	{
		CancelInvoke(FIRE_SHELL);
		CancelInvoke(START_FIRE);
		CancelInvoke(CAST_VECTOR);
	}

	private void castFireVector()
	{
		if (shellPoint != null)
		{
			fireVector.enabled = true;
			vectorPulse.Animate = true;
			chargeParticles.Play();
			Invoke(FIRE_SHELL, VECTOR_CASTING_THRESHOLD);
		}
	}

	private void fireShell()
	{
		if (shellPoint != null)
		{
			if (isVectorCast)
			{
				fireVector.enabled = false;
				vectorPulse.Animate = false;
			}
			shellInstance = Instantiate(shell, shellPoint.position, shellPoint.rotation);
			Shell shellComponent = shellInstance.GetComponent<Shell>();
			shellInstance.GetComponent<Rigidbody>().velocity = shellPoint.forward * weaponBalance.speed;
			shellComponent.isEnemy = isEnemy;
			shellComponent.father = shellPoint;
			fireFeedback.play();
			// shellPoint's parent is this weapon's transform, so this plays this weapon's own
			// sound id.
			GameSound.MusicBox(shellPoint.parent.GetComponent<Weapon>().weaponBalance.soundId);
			if (weaponBalance.weaponType == BEAM)
			{
				// The beam is given the weapon transform as its father, not shellPoint.
				shellInstance.GetComponent<Beam>().setBeam(weaponBalance.setupTime, weaponBalance.muteTime, transform);
			}
		}
		if (rootCollider != null)
		{
			// Keeps the shell from colliding with this weapon's root object.
			Physics.IgnoreCollision(rootCollider, shellInstance.GetComponent<Collider>());
		}
		if (weaponBalance.repeatPatternDelay > 0f)
		{
			patternShellCounter++;
			// After repeat shots the burst ends, and startFire runs again after
			// repeatPatternDelay, which applies startFireDelay once more; a Turret, for example,
			// fires 5 shots and then pauses.
			if (patternShellCounter == weaponBalance.repeat)
			{
				patternShellCounter = 0;
				CancelInvoke(FIRE_SHELL);
				CancelInvoke(CAST_VECTOR);
				if (!isInterrupted)
				{
					Invoke(START_FIRE, weaponBalance.repeatPatternDelay);
				}
			}
		}
		Destroy(shellInstance, weaponBalance.life);
	}
}
