/*
 * Shows the player's level: it writes the level number into the first child's Text, scales the
 * shared level bar on x by levelPercent, and activates one of seven badge children. Awake has to
 * run before reflectLevel, because Awake fills Levels from children named level-1 to level-7.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelBadge : MonoBehaviour {

	// Player level badge sprites
	private GameObject level1;
	private GameObject level2;
	private GameObject level3;
	private GameObject level4;
	private GameObject level5;
	private GameObject level6;
	private GameObject level7;
	private GameObject[] Levels;

	private void Awake(){
		level1 = transform.Find("level-1").gameObject;
		level2 = transform.Find("level-2").gameObject;
		level3 = transform.Find("level-3").gameObject;
		level4 = transform.Find("level-4").gameObject;
		level5 = transform.Find("level-5").gameObject;
		level6 = transform.Find("level-6").gameObject;
		level7 = transform.Find("level-7").gameObject;
		Levels = new GameObject[]{level1, level2, level3, level4, level5, level6, level7};
	}

	public void reflectLevel(){
        int i;
		
		int pos = 0;
		this.transform.GetChild(0).gameObject.GetComponent<Text>().text = Memory.GAME_MEMORY.level.ToString ();

		GameGraphics.BASE_LEVEL_BAR.localScale = new Vector3(Memory.GAME_MEMORY.levelPercent, 1f, 1f);

		// Reflect player level badge
		if (Memory.GAME_MEMORY.level >= 60)
			pos = 6;
		else if(Memory.GAME_MEMORY.level >= 50)
			pos = 5;
		else if (Memory.GAME_MEMORY.level >= 40)
			pos = 4;
		else if (Memory.GAME_MEMORY.level >= 30)
			pos = 3;
		else if (Memory.GAME_MEMORY.level >= 20)
			pos = 2;
		else if (Memory.GAME_MEMORY.level >= 10)
			pos = 1;
		else if (Memory.GAME_MEMORY.level < 10)
			pos = 0;
		// Every badge is hidden before the chosen one is shown, so exactly one stays active. Each
		// ten levels moves up one badge, capped at the seventh from level 60. For example, level
		// 37 gives pos 3, the fourth badge.
		for (i = 0; i < Levels.Length; i++) {
			Levels [i].SetActive (false);
		}
		Levels [pos].SetActive (true);
	}

}
