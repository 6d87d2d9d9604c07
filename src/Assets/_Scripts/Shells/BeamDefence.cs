/*
 * Each frame, while the Garrett component exists, this measures the distance to it; the first time
 * that distance is under 3 units, the flag latches and restore is scheduled 2 s later.
 */
using UnityEngine;

public class BeamDefence : MonoBehaviour
{
	private Vector3 currentPos;

	public bool animate;

	private bool isZoomTriggered;

	private float distance;

	private void Update()
	{
		if (animate)
		{
			currentPos.Set(Mathf.PingPong(Time.time * Time.deltaTime * 2f, 1.326f), transform.position.y, transform.position.z);
		}
		if (GameGraphics.GAME_STAGE_COMPONENT.GarrettComponent != null)
		{
			distance = Vector3.Distance(transform.position, GameGraphics.GAME_STAGE_COMPONENT.Garrett.transform.position);
			if (distance < 3f && !isZoomTriggered)
			{
				isZoomTriggered = true;
				Invoke("restore", 2f);
			}
		}
	}

	private void restore()
	{
	}
}
