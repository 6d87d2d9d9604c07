using UnityEngine;

/// <summary>
/// Shows the reached level with the typography digits on the level badge, then removes the badge
/// </summary>
public class LevelUpAnimation : MonoBehaviour
{
	public float lifeTime = 2f;
	public float digitSpacing = 1f;

	public void launch(int _level)
	{
		GameObject[] Digits = {
			GameGraphics.TYPOGRAPHY_0, GameGraphics.TYPOGRAPHY_1, GameGraphics.TYPOGRAPHY_2, GameGraphics.TYPOGRAPHY_3, GameGraphics.TYPOGRAPHY_4,
			GameGraphics.TYPOGRAPHY_5, GameGraphics.TYPOGRAPHY_6, GameGraphics.TYPOGRAPHY_7, GameGraphics.TYPOGRAPHY_8, GameGraphics.TYPOGRAPHY_9
		};
		string level = _level.ToString();

		for (int i = 0; i < level.Length; i++)
		{
			GameObject digit = Instantiate(Digits[level[i] - '0'], transform);
			digit.transform.localPosition = new Vector3((i - (level.Length - 1) * 0.5f) * digitSpacing, 0, 0);
		}

		Destroy(gameObject, lifeTime);
	}
}
