/*
 * A beam shell pinned to its firing weapon that pulses on and off. setBeam schedules the first
 * fireBeamAction; each call then flips switcher through the FireBeam setter, reverses the width
 * step and schedules itself again after muteTime. While the beam is on, the collider is enabled
 * and OnTriggerStay reapplies hits every physics step, since destroyOnCollision is cleared. A ram
 * indicator follows the parent ship at its ramOffset.
 */
using UnityEngine;

public class Beam : Shell
{
	public static Color ENEMY_COLOR = new Color(1f, 0.8f, 0.65f);

	public static Color ENEMY_COLOR_BEAM = new Color(1f, 0.4f, 0.4f);

	public static Color ALLY_COLOR = new Color(0.5f, 1f, 0.5f);

	public static float CHARGE_TIME = 0.6f;

	public const string FIRE_BEAM = "fireBeamAction";

	private float BEAM_SCALE = 0.6f;

	private static float BEAM_LENGTH = 13f;

	private bool fireBeam;

	private bool switcher = true;

	private Vector3 speed = new Vector3(-0.1f, 0f, -0.1f);

	private Vector3 beamScale;

	public float muteTime = 2f;

	private BoxCollider col;

	private MeshRenderer mesh;

	private GameObject ramInd;

	private AlphaPulseMat ramIndAlpha;

	private Ship fatherShip;

	private bool FireBeam
	{
		get
		{
			return switcher;
		}
		set
		{
			switcher = value;
			// Negating the step makes Update grow the beam after it turns on and shrink it after
			// it turns off.
			speed *= -1f;
			Invoke(FIRE_BEAM, muteTime);
		}
	}

	private void Start()
	{
		// Start runs after setBeam, which Weapon calls right after instantiation, so father is
		// already set here.
		fatherShip = father.parent.parent.GetComponent<Ship>();
		if (father.GetChild(2).gameObject.activeSelf)
		{
			BEAM_SCALE = 0.2f;
		}
		beamScale = new Vector3(0f, 0f, BEAM_LENGTH);
		destroyOnCollision = false;
		transform.localScale = beamScale;
		col = GetComponent<BoxCollider>();
		mesh = GetComponent<MeshRenderer>();
		ramInd = Instantiate(GameGraphics.RAM_INDICATOR);
		ramIndAlpha = ramInd.GetComponent<AlphaPulseMat>();
		ramIndAlpha.destroyTime = 2.5f;
		ramIndAlpha.Animate = true;
	}

	private void Update()
	{
		if (father == null)
		{
			Destroy(gameObject);
			return;
		}
		if (fireBeam)
		{
			beamScale += speed;
			// x steps by 0.1 per frame within 0 to BEAM_SCALE; y takes the clamped z, which sits
			// near BEAM_LENGTH and so clamps to BEAM_SCALE; z is reset to BEAM_LENGTH.
			beamScale.Set(Mathf.Clamp(beamScale.x, 0f, BEAM_SCALE), Mathf.Clamp(beamScale.z, 0f, BEAM_SCALE), BEAM_LENGTH);
			transform.localScale = beamScale;
		}
		transform.position = father.position;
		if (ramInd != null)
		{
			ramInd.transform.position = father.position + fatherShip.ramOffset;
		}
	}

	public void setBeam(float _time, float _muteTime, Transform _father)
	{
		muteTime = _muteTime;
		father = _father;
		Invoke(FIRE_BEAM, _time);
	}

	private void fireBeamAction()
	{
		fireBeam = true;
		col.enabled = switcher;
		if (switcher)
		{
			mesh.enabled = switcher;
			GameSound.BeamPulse.Play();
			GameSound.BeamShot.Play();
		}
		else
		{
			GameSound.BeamShot.Stop();
		}
		FireBeam = !switcher;
	}

	public void OnTriggerStay(Collider obj)
	{
		OnTriggerEnter(obj);
	}

	private void OnDestroy()
	{
		CancelInvoke(FIRE_BEAM);
		GameSound.BeamShot.Stop();
	}
}
