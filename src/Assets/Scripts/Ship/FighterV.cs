/*
 * Boss ship placed at z 16, rotated 180 degrees, that flies in toward z 7. It carries plate addons
 * whose number grows with level: 2, 4 or 6 plates.
 */
using UnityEngine;

public class FighterV : Ship {
	
	private const string PLATES = "plates"; 
	private static int[] ADDONS_1 = new int[]{0, 3};
	private static int[] ADDONS_2 = new int[]{0, 1, 2, 3};
	private static int[] ADDONS_3 = new int[]{0, 1, 2, 3, 4, 5};
	
	void Awake () {
		isBoss = true;
		transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		transform.position = new Vector3(0f, 0f, 16f);
		targetPosition = new Vector3(0f, 0f, 7f);
		scoresWorth = 100;
	}
	
	void Start() {
		// setup turrets, ballance and addons count
		int[] addonsArray;
		AddonsGroupItem[] key;
		// The boss stage is the squad level times bossLevelScale, and each plate gets the same
		// stage.
		int stage = GameGraphics.GAME_STAGE_COMPONENT.squadLink.sb.level * GameGraphics.GAME_STAGE_COMPONENT.squadLink.sb.bossLevelScale;
		setLoadout(stage, ShipLoadout.Focus[2], null, false);
		
		// by game difficulty
		if(level < 5) {
			addonsArray = ADDONS_1;
		}else if(level < 10) {
			addonsArray = ADDONS_2;
		}else {
			addonsArray = ADDONS_3;
		}
		
		// turret setup
		setupAddons(PLATES, PLATE_I, 1f, addonsArray);
		key = Addons[PLATES].AddonGroup;
		Addons[PLATES].isFiring = true;
		for(int i = 0; i < addonsArray.Length; i++) {
			// key[i] is paired with addonsArray[i] by position.
			transform.GetChild(addonsArray[i]).gameObject.SetActive(true);
			key[i].component.setLoadout(stage, ShipBallance.BALLANCE_FOCUS, null, false);
		}
		
		// fly in
		flyIn = true;
	}
}
