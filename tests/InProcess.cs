using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Runs the game's scenes in the test's own process, laid out as the host lays them out,
// for the rules that need a live stage or star map; each gets a save folder of its own.
public abstract class InProcess : IDisposable
{
    static bool registered;
    static readonly List<string> log = new List<string>();

    protected GameStage stage { get { return GameGraphics.GAME_STAGE_COMPONENT; } }
    protected HeroShip hero { get { return stage.heroShipComponent; } }

    protected void Stage(int mission)
    {
        Open(Scenes.STAGE, mission);
    }

    protected void Open(string scene, int mission = 0)
    {
        if (!registered)
        {
            Assets.Register();
            Scenes.Register();
            StandIn.log = log.Add;
            registered = true;
        }
        StandIn.LoadScene(Scenes.BASE);
        log.Clear();
        // A new folder for every test, so no save carries over between tests.
        StandIn.persistentDataPath = Path.Combine(Path.GetTempPath(), "wvz-stage-" + Guid.NewGuid().ToString("N"));
        Memory.GAME_MEMORY = new GameMemory();
        // A fixed seed makes every run of a stage repeat.
        UnityEngine.Random.InitState(1);
        StandIn.Frame();
        // The mission is set before the stage scene loads, which reads it.
        Squad.CURRENT_STAGE = mission;
        StandIn.LoadScene(scene);
        StandIn.Frame();
    }

    protected static void Wait(float seconds)
    {
        // The 1e-4 slack keeps rounding in the float sum from adding one frame too many.
        for (float t = 0; t < seconds - 1e-4f; t += StandIn.FRAME) StandIn.Frame();
    }

    protected static GameObject Put(GameObject prefab, Vector3 position)
    {
        return UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity);
    }

    public void Dispose()
    {
        // Fails the test when any logged line mentions an exception, printing the whole log.
        Assert.False(log.Exists(l => l.Contains("Exception")), string.Join("\n", log));
    }
}
