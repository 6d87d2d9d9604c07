/*
 * Enemy fighter whose speed is 2 plus 0.2 per stage level, so level 5 gives 3. Half become
 * recoloured queens with a squad, worth 70 points. Turret-armed ones shrink their weapon point to
 * 0.9.
 */
using UnityEngine;

public class FighterI : Ship {
	private const float SPEED_INC = 0.2f;
	private const int SPEED = 2;
	
	void Awake () {
		isEnemy = true;
		scoresWorth = 50;
		speed = SPEED + GameGraphics.GAME_STAGE_COMPONENT.squadLink.sb.level * SPEED_INC;
		if(Random.value > 0.5f) {
			gameObject.AddComponent<FighterIQueen>();
			gameObject.AddComponent<QueenSquad>();
			scoresWorth = 70;
			isInteruptable = false;
		} 
	}
	
	void Start() {
		if(Weapons[0].weaponBalance.weaponType == "Turret") {
			WeaponPoints[0].transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		}
	}
}
