/*
 * Holds the per-stage difficulty table: a static list of four entries indexed by
 * Squad.CURRENT_STAGE. Each entry stores the wave count, unit and grid ranges, timings, ship and
 * wave pools, level and boss data. Its properties roll a fresh random value on every read.
 * waveCounter and totalUnits are runtime counters that Squad writes into these shared entries.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Squad balance. Set here a difficulty combination
/// </summary>
public static class SquadBalance
{
    public static List<SquadBalanceItem> Squads;

    static SquadBalance()
    {
        Squads = new List<SquadBalanceItem>();
        // Argument order: waves, min and max units, min/max x and z grid sizes, coming rate, hang,
        // unit pool, wave pool, level, boss, stopGenerateGround, bossLevelScale. The stage 3 entry
        // is one cruiser wave of three modules handed over every 18 seconds.
        Squads.Add(new SquadBalanceItem(20, 1, 1, 3, 3, 3, 3, 0.5f, 5.0f, new string[] { Ship.FIGHTER_I }, new string[] { Wave.RUSH_WAVE, Wave.TACTICAL_WAVE }, 1, null, true, 1));
        Squads.Add(new SquadBalanceItem(20, 2, 3, 3, 3, 3, 3, 0.5f, 4f, new string[] { Ship.FIGHTER_I}, new string[] { Wave.RUSH_WAVE, Wave.TACTICAL_WAVE }, 1, Ship.FIGHTER_V, false, 30));
        Squads.Add(new SquadBalanceItem(10, 3, 6, 3, 3, 3, 3, 0.5f, 4f, new string[] { Ship.FIGHTER_I }, new string[] { Wave.BLOCKADE_WAVE, Wave.RUSH_WAVE }, 2, null, true, 1));
        Squads.Add(new SquadBalanceItem(1, 3, 3, 3, 3, 3, 3, 2.5f, 18f, new string[] { Ship.FIGHTER_I }, new string[] { Wave.CRUISER_WAVE }, 2, null, true, 1));
    }
}

/// <summary>
/// Squad balance item.
/// </summary>
public class SquadBalanceItem
{
    public uint wavesNumber;
    public int waveCounter;
    public uint minUnitsPerWave;
    public uint maxUnitsPerWave;
    public int minXRes;
    public int maxXRes;
    public int minZRes;
    public int maxZRes;
    public float comingRate;
    public float hang;
    public string[] UnitsPool;
    public string[] WavesPool;
    public int level;
    public string boss;
    public bool bossCalled;
    public int defeatedUnits;
    public int totalUnits;
    public bool stopGenerateGround;
    public int bossLevelScale;

    public SquadBalanceItem(uint _wavesNumber, uint _minUnitsPerWave, uint _maxUnitsPerWave,
                            int _minXRes, int _maxXRes, int _minZRes, int _maxZRes, float _comingRate,
                            float _hang, string[] _UnitsPool, string[] _WavesPool, int _level, string _boss, bool _stopGenerateGround = false, int _bossLevelScale = 1)
    {
        wavesNumber = _wavesNumber;
        minUnitsPerWave = _minUnitsPerWave;
        maxUnitsPerWave = _maxUnitsPerWave;
        minXRes = _minXRes;
        maxXRes = _maxXRes;
        minZRes = _minZRes;
        maxZRes = _maxZRes;
        comingRate = _comingRate;
        hang = _hang;
        UnitsPool = _UnitsPool;
        WavesPool = _WavesPool;
        boss = _boss;
        level = _level;
        bossLevelScale = _bossLevelScale;
        stopGenerateGround = _stopGenerateGround;
    }

    public int unitsNumber
    {
        get
        {
            // uint bounds select the float overload of Random.Range, which includes its max; the
            // cast truncates, so 3 to 6 gives mostly 3, 4 or 5, and equal bounds give exactly that
            // value.
            return (int)Random.Range(minUnitsPerWave, maxUnitsPerWave);
        }
    }

    public int xRes
    {
        get
        {
            // The integer overload excludes max but returns min when both are equal, so every
            // entry's 3 to 3 gives 3.
            return Random.Range(minXRes, maxXRes);
        }
    }

    public int zRes
    {
        get
        {
            return Random.Range(minZRes, maxZRes);
        }
    }
}
