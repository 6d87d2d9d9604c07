/*
 * fire stretches the child line renderer along z to _endPos and enables it, along with its
 * collider, for 0.05 s; endFire then hides both.
 */
using UnityEngine;

public class Pistol : MonoBehaviour
{
	public LineRenderer shell;

	public ShowAndFade feedback;

	private BoxCollider shellCollider;

	private bool isFiring;

	public int range;

	private void Awake()
	{
		range = 3;
		shell = transform.GetChild(0).gameObject.GetComponent<LineRenderer>();
		feedback = transform.GetChild(1).gameObject.GetComponent<ShowAndFade>();
		shellCollider = shell.GetComponent<BoxCollider>();
	}

	public void fire(float _endPos)
	{
		// Cancelling first restarts the 0.05 s window if fire is called again before the previous
		// shot ends.
		CancelInvoke("endFire");
		shell.gameObject.transform.localScale = new Vector3(0f, 0f, _endPos);
		shell.enabled = true;
		shellCollider.enabled = true;
		GameSound.GunShot.Play();
		Invoke("endFire", 0.05f);
	}

	private void endFire()
	{
		shell.enabled = false;
		shellCollider.enabled = false;
	}
}
