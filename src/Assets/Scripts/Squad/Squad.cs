/*
 * Runs a stage's waves from the SquadBalance entry picked by CURRENT_STAGE. startSquad subscribes
 * throwWave to GameEvents.onWaveFinished and throws the first wave at once. Each later finish
 * throws the next wave until waveCounter reaches wavesNumber, when the handler unsubscribes
 * itself. throwWave picks a type from the entry's pool, initialises the matching wave component on
 * this GameObject and updates counters and the progress bar.
 */
using UnityEngine;

/// <summary>
/// Squad holds all levels balance (spawning waves, level of difficulty). Squad instantiates waves.
/// </summary>
public class Squad : MonoBehaviour
{
    public static int CURRENT_STAGE;
    public int unitsCount;
    public Wave currentWave;
    public SquadBalanceItem sb;

    private string waveType;

    public static string getRating(int _total, int _defeated)
    {
        // E.g. 8 of 10 defeated gives 0.8, an A. With _total 0 the float division gives Infinity
        // (S) if any were defeated, or NaN for 0/0, which fails every test and yields D.
        float p = (float)_defeated / (float)_total;
        if (p >= 1.0f)
            return "S";
        if (p >= 0.8f)
            return "A";
        if (p >= 0.6f)
            return "B";
        if (p >= 0.4f)
            return "C";

        return "D";
    }

    public static bool isRatingImproved(string r, string old)
    {
        // An empty old rating counts as unrated, so any grade improves it; S always counts as
        // improved, while an equal grade below S does not.
        bool wasUnrated = old == string.Empty;
        bool wasB = old == "B";
        bool wasC = old == "C";
        bool wasD = old == "D";

        if (r == "S" || wasUnrated)
            return true;
        if (r == "A" && (wasB || wasC || wasD))
            return true;
        if (r == "B" && (wasC || wasD))
            return true;
        if (r == "C" && wasD)
            return true;

        return false;
    }

    /// <summary>
    /// called when game starts, fetches first wave properties, inits waves 
    /// </summary>
    public void startSquad()
    {
        sb = SquadBalance.Squads[CURRENT_STAGE];
        GameEvents.onWaveFinished += throwWave;
        GameGraphics.TERRAIN.stopGenerateGround = sb.stopGenerateGround;
        throwWave();
    }

    public void commandSquadPause(bool active, bool show = true)//stops fire, hides wave
    {
        currentWave.commandWavePause(active, show);

        // Unsubscribed while paused so finishing waves throw nothing; resuming subscribes again.
        if (!active)
        {
            GameEvents.onWaveFinished -= throwWave;
        }
        else
        {
            GameEvents.onWaveFinished += throwWave;
        }
    }

    /// <summary>
    /// sets certain properies
    /// </summary>
    public void throwWave()
    {
        if (sb.waveCounter == sb.wavesNumber)
        {
            GameEvents.onWaveFinished -= throwWave;
            return;
        }

        waveType                        = sb.WavesPool.Length > 1 ? sb.WavesPool[(int)(sb.WavesPool.Length * Random.value)]: sb.WavesPool[0];
        if (waveType == Wave.RUSH_WAVE)
        {
            currentWave                 = gameObject.GetComponent<RushWave>();
            RushWave wave               = currentWave as RushWave;
            wave.initWave(sb);
            // waveCounter rises only at the end, so wavesNumber - 1 here means this is the final
            // wave.
            if (sb.waveCounter == sb.wavesNumber - 1)
            {
                wave.isLast             = true;
                wave.isChasing          = true;
            }
            // totalUnits sums the clamped unit counts; cruiser waves add nothing.
            sb.totalUnits               += wave.unitsCount;
        }

        if (waveType == Wave.TACTICAL_WAVE)
        {
            currentWave                 = gameObject.GetComponent<TacticalWave>();
            TacticalWave wave           = currentWave as TacticalWave;
            wave.initWave(sb);
            if (sb.waveCounter == sb.wavesNumber - 1)
            {
                wave.isLast             = true;
                wave.isChasing          = true;
            }
            sb.totalUnits               += wave.unitsCount;
        }

        if (waveType == Wave.BLOCKADE_WAVE)
        {
            currentWave                 = gameObject.GetComponent<BlockadeWave>();
            BlockadeWave wave           = currentWave as BlockadeWave;
            if (sb.waveCounter == sb.wavesNumber - 1)
            {
                wave.isLast             = true;
            }
            wave.initWave(sb);
            sb.totalUnits               += wave.unitsCount;
        }

        if (waveType == Wave.CRUISER_WAVE)
        {
            currentWave                 = gameObject.GetComponent<CruiserWave>();
            CruiserWave wave            = currentWave as CruiserWave;
            wave.initWave(sb);
        }
        
        sb.waveCounter++;
        currentWave.unitsPassed     =  0;
        currentWave.unitsDefeated   =  0;

        // Checked after the increment: with 20 waves this fires when the 17th is thrown.
        // wavesNumber is uint, so for a one-wave entry wavesNumber - 3 wraps to a huge value and
        // never matches.
        if (sb.waveCounter == sb.wavesNumber - 3)
        {
            GameGraphics.TERRAIN.stopGenerateGround = true;
            GameGraphics.TERRAIN.replaceGround();
        }

        // Bar fills by waves thrown, e.g. 5 of 20 gives x scale 0.25.
        GameGraphics.GAME_STAGE_COMPONENT.stageProgress.localScale = new Vector3(sb.waveCounter / (float)sb.wavesNumber, 1.0f);
        GameGraphics.GAME_STAGE_COMPONENT.stageProgressUI.text = sb.waveCounter + " / " + sb.wavesNumber + " WAVES";
    }

    void OnDestroy()
    {
        GameEvents.onWaveFinished -= throwWave;

        // SquadBalance entries are static and outlive this object, so their counters are reset for
        // the next run.
        sb.waveCounter      = 0;
        sb.totalUnits       = 0;
    }
}
