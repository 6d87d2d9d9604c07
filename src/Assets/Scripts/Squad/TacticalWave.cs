using UnityEngine;

/// <summary>
/// Tactical wave which uses grid to spawn ships and moves them towards somewhere. Tactical wave makes movement  
/// more interesting by adding movement paterns to the units
/// </summary>
public class TacticalWave : Wave, IWave
{
    private Transform unitTransform;
    private Quaternion unitRotation = Quaternion.Euler(0, 180, 0);

    /// <summary>
    /// Inits the wave.
    /// </summary>
    /// <param name="_sb">Sb.</param>
    public void initWave(SquadBalanceItem _sb)
    {
        isFinished      = false;
        sb              = _sb;
        xRes            = sb.xRes;
        zRes            = sb.zRes;
        unitsCount      = sb.unitsNumber; 

        if (Ships.Count == 0)
        {
            getShipBodies(sb.UnitsPool);
        }
        
        getGrid();
        if (Grid.Count > 1)
        {
            // After cutting, Grid holds one random cell per row and RawMoves holds each whole row,
            // both in row order, so one index pairs a unit with its row.
            cutTacticalGrid();
        }    
    

        // A unitsCount above zRes is clamped to one unit per row.
        if (unitsCount > Grid.Count)
        {
            unitsCount = Grid.Count;
        }

        InvokeRepeating(LAUNCH_UNIT, 0.0f, sb.comingRate);
        CancelInvoke(CAST_RAM);
        CancelInvoke(DISMISS_UNIT);
    }

    /// <summary>
    /// Launchs the unit.
    /// </summary>
    public void launchUnit()
    {
        if (currentUnit < unitsCount)
        {
            startPosition.Set(Grid[currentUnit].x, Grid[currentUnit].y, 16.0f);// z = 16 to animate ship fly-in without holding it
            Units.Add(Instantiate(Ships[Random.Range(0, Ships.Count)], startPosition, unitRotation));
            unitGO      = Units[Units.Count - 1];
            unit        = unitGO.GetComponent<Ship>();

            unit.WaveConnect = this;
            unit.targetPosition = Grid[currentUnit];
            unit.setLoadout(sb.level, null, null, true);
            unit.flyIn              = true;
            // Row currentUnit of RawMoves is the row that Grid[currentUnit] was picked from.
            unit.RawMove            = RawMoves[currentUnit];
            unit.baseRotation = unitGO.transform.rotation;
            unit.interruptRotation = Quaternion.Euler(unitGO.transform.rotation.eulerAngles.x - GameGraphics.INTERUPTION_ROTATION, unitRotation.eulerAngles.y,
                    unitGO.transform.rotation.eulerAngles.z + GameGraphics.INTERUPTION_ROTATION);

            GameSound.FlyOut.Play();
            currentUnit++;
        }
        else
        {
            CancelInvoke(LAUNCH_UNIT);
            waveDeployed 	 = true;
            dismissRate = sb.comingRate*2;
            // Tactical waves wait tacticalHangMultiplier times longer. Example: hang 4 with 3
            // units gives (4 - 2) * 2 * 3 = 12 s.
            hangTime = (sb.hang - 2)*tacticalHangMultiplier * Units.Count;
            InvokeRepeating(CAST_RAM, hangTime, dismissRate);
        }
    }
}
