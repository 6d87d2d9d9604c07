/*
 * Keeps its Renderer hidden from Awake onward. play() sets the material alpha to 1 and shows it,
 * then Update lowers alpha by fadeSpeed per second and hides the renderer once alpha reaches 0.
 */
using UnityEngine;

public class ShowAndFade : MonoBehaviour
{
	public float fadeSpeed = 8f;

	private Renderer feedback;

	private Color c;

	private bool fading;

	private void Awake()
	{
		feedback = GetComponent<Renderer>();
		feedback.enabled = false;
	}

	public void play()
	{
		c = feedback.material.color;
		c.a = 1f;
		feedback.material.color = c;
		feedback.enabled = true;
		fading = true;
	}

	private void Update()
	{
		if (fading)
		{
			c.a -= fadeSpeed * Time.deltaTime;
			if (c.a <= 0f)
			{
				c.a = 0f;
				fading = false;
				feedback.enabled = false;
			}
			feedback.material.color = c;
		}
	}
}
