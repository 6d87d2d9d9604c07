/*
 * Spawns defender bots at the child points of each Direction, aimed at Garrett, on a timer that
 * speeds up after 40 s.
 */
using UnityEngine;
using System.Collections.Generic;

public class CruiserDefence : Wave, IWave {

	public List<Direction> Directions;
	public int currentPoint;
    const string SPAWN_RATE = "spawnRate";

	public CruiserDefence(){

	}

	public void initWave(SquadBalanceItem squadBalanceItem) {
		sb = squadBalanceItem;
		initTimer();
        GameGraphics.GAME_STAGE_COMPONENT.controlAdditionalUI(true);
	}

	public void launchUnit() {
		if (currentPoint < Directions.Count) {
			// A silent or used-up direction resets currentUnit to 0; currentPoint is not changed
			// here, so the same direction is visited again.
			if (!Directions[currentPoint].isSilent && currentUnit < Directions[currentPoint].transform.childCount) {
				startPosition = Directions[currentPoint].transform.GetChild(currentUnit).position;
				Units.Add(GameObject.Instantiate<GameObject>(GameGraphics.DEFENDER_BOT, startPosition, Quaternion.LookRotation(GameGraphics.GAME_STAGE_COMPONENT.Garrett.transform.position - startPosition)));
				Units[Units.Count - 1].GetComponent<DefenceBot>().WaveConnect = this;
				currentUnit++;
			} else {
				currentUnit = 0;
			}
        }
	}

	public void initTimer() {
        CancelInvoke(LAUNCH_UNIT);
        InvokeRepeating(LAUNCH_UNIT, 0, sb.comingRate);
        CancelInvoke(SPAWN_RATE);
        // Invoke finds spawnRate by its name, so renaming the method stops the speed-up.
        Invoke(SPAWN_RATE, 40f);
	}

	public void spawnRate() {
        CancelInvoke(LAUNCH_UNIT);
        // After 40 s bots come four times as often, so an interval of 2 s becomes 0.5 s.
        InvokeRepeating(LAUNCH_UNIT, 0, sb.comingRate / 4);
	}

	public override void dismissUnit() {

	}

	public void finishWave() {
        Directions[Directions.Count - 1].GetComponent<BoxCollider>().enabled = false;
		for (int i = 0; i < Units.Count; i++) {
			GameObject.Destroy(Units[i]);
		}
		Units.Clear();
    }
}
