/*
 * Runs a lane-passing challenge. generateLanes lays out numbered speed lanes along the grid and
 * slows the hero's steering. Update waits until lanesCounter reaches unitsCount, then either fails
 * the stage or restores firing, immunity and terrain speed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChasingWave : Wave {

	public bool activated;

	public ChasingWave(){
	
	}

	public void generateLanes(int _zRes, float _zTight) {
		Vector3 pos = new Vector3();
		GameObject lane;
		xRes = 3;
		unitsCount = zRes = _zRes;
		getGrid();
		cutTacticalGrid();
        // This is 70 % rounded down, so 10 grid points need 7 defeats.
        countToPass = (int)(Grid.Count * 0.7f);
        GameGraphics.GAME_STAGE_COMPONENT.lanesCounter.gameObject.SetActive(true);
        GameGraphics.GAME_STAGE_COMPONENT.lanesCounter.text = unitsDefeated + " / " + countToPass;
        for (int i = 0; i < Grid.Count; i++) {
			lane = GameObject.Instantiate(GameGraphics.SPEED_LANE);
			// pos is set after each lane is placed, so lane i sits _zTight * i further out on top
			// of the fixed 30-unit z offset; the labels count down from Grid.Count.
			lane.transform.position = Grid[i] + pos + offset;
			TextMesh textMesh = lane.transform.GetChild(0).gameObject.GetComponent<TextMesh>();
			textMesh.text = (Grid.Count - i).ToString();
			pos.Set(0f, 0f , _zTight * (i + 1));
		}
		GameGraphics.GAME_STAGE_COMPONENT.heroShipComponent.maneuverability = 0.02f;
        activated = true;
	}

    Vector3 offset = new Vector3(0, 0, 30);
	public int countToPass;
	public int lanesCounter;

	void Update() {
		if (activated) {			
			if (lanesCounter == unitsCount) {
				if (unitsDefeated < countToPass) {
					GameGraphics.GAME_STAGE_COMPONENT.stateFail(2);
				} else {
                    GameGraphics.GAME_STAGE_COMPONENT.heroShipComponent.startFire();
					GameGraphics.GAME_STAGE_COMPONENT.heroShipComponent.immune = false;
					GameGraphics.GAME_STAGE_COMPONENT.heroShipComponent.blockStartFire = false;
					// The current wave needs at least one unit here; its first unit is made
					// vulnerable and starts firing.
					GameGraphics.GAME_STAGE_COMPONENT.squadLink.currentWave.Units[0].GetComponent<Ship>().immune = false;
					GameGraphics.GAME_STAGE_COMPONENT.squadLink.currentWave.Units[0].GetComponent<Ship>().startFire();
					GameGraphics.TERRAIN.Speed = StageTerrain.defaultSpeed;
				}
				GameGraphics.GAME_STAGE_COMPONENT.heroShipComponent.maneuverability = 0.15f;
                GameGraphics.GAME_STAGE_COMPONENT.lanesCounter.gameObject.SetActive(false);
				HeroShip.zMax = 10;
				activated = false;
			}
		}
	}

	/// <summary>
	/// Only toggles visibility by show; active is not used.
	/// </summary>
	public override void commandWavePause(bool active, bool show = true, List<GameObject> _CustomUnits = null) {
		for (int i = 0; i < Units.Count; i++) {
			Units[i].SetActive(show);
		}
	}

}
