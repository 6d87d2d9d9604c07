/*
 * Deploys a four-column block formation of BlockShips row by row, then starts ramming. initWave
 * resets the counters and runs launchUnit every 0.1 s. Each call spawns one ship at the far edge
 * and sends it to its slot, and once all ships are out it stops itself and schedules CAST_RAM.
 */
using UnityEngine;

public class BlockadeWave : Wave, IWave {

    Transform unitTransform;
    int zSpread;
    float finalZ;
    int normalPos;
    int currentRow;
    int currentX;
    BlockShip bs;

    public BlockadeWave(){

    }

	public void initWave(SquadBalanceItem _sb)
	{
        isFinished = false;
        sb = _sb;
        xRes = 4;
        zRes = sb.zRes;
        unitsCount = xRes * zRes;
        // Random.Range on ints excludes the upper bound, so normalPos is 0 to 2 and normalPos + 1
        // still names a column; those two adjacent columns get NORMAL ships.
        normalPos = Random.Range(0, xRes - 1);
        currentRow = 1;
        currentX = 0;
        CancelInvoke(CAST_RAM);
        CancelInvoke(DISMISS_UNIT);
        InvokeRepeating(LAUNCH_UNIT, 0, 0.1f);
	}

    public void launchUnit() {
        if (currentUnit < unitsCount) {
            zSpread = Random.value > 0.5 ? 1 : -1;
            // zSpread ends up as -1, 0 or 1 and only jitters the first row.
            zSpread *= Random.Range(0, 2);
            startPosition.Set(BlockShip.SIZE * currentX - 3.5f, GameGraphics.CURRENT_SPAWN_Y, 16);
            // Later rows stand SIZE + 0.5 behind the ship xRes entries earlier in Units, which is
            // the one in the same column of the row before.
            finalZ = currentRow == 1 ? 5 + zSpread : Units[currentUnit - xRes].GetComponent<Ship>().targetPosition.z + BlockShip.SIZE + 0.5f;
            Units.Add(GameObject.Instantiate(GameGraphics.BLOCK_SHIP, startPosition, GameGraphics.QUATERNION_ZERO));
            unitGO = Units[Units.Count - 1];
            bs = unitGO.GetComponent<BlockShip>();
            bs.WaveConnect = this;
            bs.targetPosition = new Vector3(startPosition.x, GameGraphics.CURRENT_SPAWN_Y, finalZ);
            bs.setLoadout(sb.level, ShipBallance.DEFENCE_FOCUS, null, true);
            bs.flyIn = true;
            if (currentX == normalPos || currentX == normalPos + 1) {
                bs.Type = BlockShip.NORMAL;
            } else {
                bs.Type = Random.value > 0.5f ? BlockShip.IMMUNE : BlockShip.HARD;
            }     
            currentUnit++;
            currentX++;
            if (currentUnit == xRes * currentRow) {
                currentRow++;
                currentX = 0;
            }
            if (!GameSound.FlyOutHeavy.isPlaying) {
                GameSound.FlyOutHeavy.Play();
            }
        } else {
            CancelInvoke(LAUNCH_UNIT);
            waveDeployed = true;
            // Example: hang 3 and 8 units give (2.4 - 2) * 8 = 3.2 s before the first ram.
            hangTime = (sb.hang * 0.8f - 2) * Units.Count;
            dismissRate = sb.comingRate * 2;
            InvokeRepeating(CAST_RAM, hangTime, dismissRate);
        }
    }

}
