/*
 * Enemy laser shells turn red and emissive on Start; other lasers keep their material.
 */
using UnityEngine;

public class Laser : Shell
{
	private void Start()
	{
		if (isEnemy)
		{
			// Renderer.material gives this object its own material instance, so the tint affects
			// only this shell.
			Material material = GetComponent<MeshRenderer>().material;
			material.color = Color.red;
			material.EnableKeyword("_EMISSION");
		}
	}
}
