/*
 * Caches the renderer's material and its colour in Awake, then pulses the alpha between 0 and 1
 * while Animate is true. Turning Animate on with a positive destroyTime schedules the object's
 * removal.
 */
using UnityEngine;

public class AlphaPulseMat : MonoBehaviour
{
	public float destroyTime;

	public float speed = 2f;

	private bool animate;

	private Material material;

	private Color c;

	public bool Animate
	{
		get
		{
			return animate;
		}
		set
		{
			animate = value;
			if (value && destroyTime > 0f)
			{
				Destroy(gameObject, destroyTime);
			}
		}
	}

	private void Awake()
	{
		material = GetComponent<Renderer>().material;
		c = material.color;
	}

	private void Update()
	{
		if (animate)
		{
			c.a = Mathf.PingPong(Time.time * speed, 1f);
			material.color = c;
		}
	}
}
