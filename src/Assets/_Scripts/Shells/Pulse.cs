/*
 * Player pulse shells swap their mesh and trail materials to the shared green material on Start.
 */
using UnityEngine;

public class Pulse : Shell
{
	private void Start()
	{
		if (!isEnemy)
		{
			GetComponent<MeshRenderer>().material = GameGraphics.MAT_GREEN;
			GetComponent<TrailRenderer>().material = GameGraphics.MAT_GREEN;
		}
	}
}
