/*
 * A ground bot that walks toward Garrett each frame and turns to face him, until it is killed or
 * Garrett is defeated; animator flags drive its attack and defeat poses. Its first hit by an
 * object tagged Garrett.RIGID_DAMAGE kills it, awards score and XP, and removes it from its wave's
 * unit list. Destroying it spawns the explosion and the broken-bot debris. Affect and
 * stopAndResume work through Invoke timers that later reset the flag or the speed.
 */
using UnityEngine;

public class DefenceBot : MonoBehaviour {
	private const string ATTACK = "isAttack";
	private const string DEFEAT = "isDefeat";

	public bool killed;
	public CruiserDefence WaveConnect;
	public Animator anim;
	public float speed = 0.7f;

	private bool affect;

	public bool Attack {set {anim.SetBool(ATTACK, value);}}
	/// <summary>
	/// Setting Defeat also sets killed, which stops the chase in Update and blocks a second scoring
	/// hit.
	/// </summary>
	public bool Defeat {set {anim.SetBool(DEFEAT, value); killed = value;}}
	public float Affect {
		set {
			affect = true;
			// Each set schedules its own restoreAffect, so the flag clears when the first pending
			// timer fires.
			Invoke("restoreAffect", value);
		}
	}
	
	void Awake() {
		anim = transform.GetChild(0).gameObject.GetComponent<Animator>();
	}
	
	void Update() {
		if(GameGraphics.GAME_STAGE_COMPONENT.Garrett != null && !killed && !GameGraphics.GAME_STAGE_COMPONENT.GarrettComponent.Defeat) {
			transform.position = Vector3.MoveTowards(transform.position, GameGraphics.GAME_STAGE_COMPONENT.Garrett.transform.position, speed * Time.deltaTime);
			transform.LookAt(GameGraphics.GAME_STAGE_COMPONENT.Garrett.transform);
		}
		if(affect) {
			// This runs after the chase step and pushes the bot back 1.5 units per second along
			// the way it faces. With the default speed of 0.7 it ends up moving about 0.8 units
			// per second away from Garrett.
			transform.position -= transform.forward * 1.5f * Time.deltaTime;
		}
	}
	
	public void stopAndResume() {
		speed = 0f;
		Invoke("resume", 3f);
	}
	
	private void resume() {
		speed = 0.7f;
	}

	private void restoreAffect() {
		affect = false;
	}
		
	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag == Garrett.RIGID_DAMAGE && killed == false) {
			GetComponent<Rigidbody>().AddExplosionForce(Random.Range(200f, 250f), transform.position, Random.Range(5f, 6f));
			// The 0.3 second delay lets the explosion force show before the object is removed.
			// killed, set just below, stops further hits in that window from scoring again.
			Destroy(gameObject, 0.3f);
			WaveConnect.Units.Remove(gameObject);
			Defeat = true;
			speed = 0f;
			GameGraphics.GAME_STAGE_COMPONENT.scores += 10;
			GameObject message = Instantiate(GameGraphics.MESSAGE_UI, Camera.main.WorldToScreenPoint(transform.position), GameGraphics.QUATERNION_ZERO, GameGraphics.CANVAS.transform);
			message.GetComponent<FadeAndSlide>().sprite = 10;
			Memory.GAME_MEMORY.xp += 10;
			GameGraphics.GAME_STAGE_COMPONENT.heroShipComponent.reflectXP();
		}
		if(collision.gameObject.tag == Garrett.GARRETT_RIGHT_FOOT) {
			speed = 0f;
			Attack = false;
		}
	}
	
	void OnDestroy() {
		// This runs whenever the object is destroyed, not only after a defeat.
		GameObject explosion = Instantiate(GameStage.psExplosion, transform.position, transform.rotation);
		
		GameObject brokenBot = Instantiate(GameGraphics.DEFENDER_BOT_BROKEN, transform.position, transform.rotation);
		
		brokenBot.transform.GetChild(0).GetComponent<Rigidbody>().AddExplosionForce(Random.Range(150f, 200f), transform.position, Random.Range(5f, 6f));
		brokenBot.transform.GetChild(1).GetComponent<Rigidbody>().AddExplosionForce(Random.Range(150f, 200f), transform.position, Random.Range(5f, 6f));
		brokenBot.transform.GetChild(2).GetComponent<Rigidbody>().AddExplosionForce(Random.Range(150f, 200f), transform.position, Random.Range(5f, 6f));
		Destroy(brokenBot, 1f);
		
		explosion.transform.localScale *= 0.15f;
		explosion.transform.GetChild(0).localScale *= 0.5f;
		explosion.transform.GetChild(1).localScale *= 0.2f;
		Destroy(explosion, 4f);
		GameSound.Explosion.Play();
	}
}
