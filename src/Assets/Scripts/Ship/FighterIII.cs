/*
 * Enemy fighter worth 100 points; with a Turret first weapon, its three weapon points are scaled
 * to 0.2 and flipped on the y axis.
 */
using UnityEngine;

public class FighterIII : Ship {
	private Vector3 turretScale = new Vector3(0.2f, -0.2f, 0.2f);
	
	void Awake() {
		isEnemy = true;
		scoresWorth = 100;
	}
	
	void Start() {
		if(Weapons[0].weaponBalance.weaponType == "Turret") {
			WeaponPoints[0].transform.localScale = turretScale;
			WeaponPoints[1].transform.localScale = turretScale;
			WeaponPoints[2].transform.localScale = turretScale;
		}
	}
}
