/*
 * Spins 0.3 degrees per frame about z while following its father's position.
 */
using UnityEngine;

public class Arc : Shell
{
	private void Update()
	{
		transform.Rotate(0f, 0f, 0.3f);
		transform.position = father.position;
	}
}
