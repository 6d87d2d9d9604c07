/*
 * While Animate is true, the _TintColor alpha of the material pulses between zero and the alpha of
 * c. Setting Animate to false restores c and, when destroy is set, removes the object.
 */
using UnityEngine;

public class AlphaPulseLineParticle : MonoBehaviour
{
	public Material m;

	public Color c;

	public bool destroy = true;

	public float speed = 4f;

	private bool animate;

	private Color pulse;

	public bool Animate
	{
		get
		{
			return animate;
		}
		set
		{
			animate = value;
			if (!value)
			{
				m.SetColor("_TintColor", c);
				if (destroy)
				{
					Destroy(gameObject);
				}
			}
		}
	}

	private void Update()
	{
		if (animate)
		{
			pulse = c;
			pulse.a = c.a * Mathf.PingPong(Time.time * speed, 1f);
			m.SetColor("_TintColor", pulse);
		}
	}
}
