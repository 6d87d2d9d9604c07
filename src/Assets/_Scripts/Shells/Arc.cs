using UnityEngine;

public class Arc : Shell
{
	private void Update()
	{
		base.transform.Rotate(0f, 0f, 0.3f);
		base.transform.position = father.position;
	}
}
