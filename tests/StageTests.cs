/*
 * Plays stages through the host as a player would. START clicks the hangar's start button and
 * waits 1.5 seconds, and Every repeats a wait and a command to sample the game over time.
 * Assertions read HUD text and object positions from the printed output and the save from disk.
 * StageEndTests covers the ways a stage ends: a win steered turn by turn with Player.FollowLanes,
 * a loss through sent collisions, and an exit from the pause menu.
 */
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StageTests
{
    const string START = "click Canvas/StartStage;wait 1.5;";
    const string PROGRESS = "Canvas/TopPanel/StageProgressText";

    /// <summary>
    /// Every(2, 3, "show X") gives "wait 2;show X;wait 2;show X;wait 2;show X;". The trailing
    /// semicolon lets more commands follow.
    /// </summary>
    static string Every(float seconds, int times, string what)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < times; i++) sb.Append("wait " + seconds + ";" + what + ";");
        return sb.ToString();
    }

    [Fact]
    public void TheStageStartsArmedWithItsHudAndThrowsTheFirstWave()
    {
        Player player = Player.Saved(s => { s.armor = 5; s.getMission(0).hiScores = 1200; });
        // The first show comes right after the start, with armor 5, hi score 1200 and no wave
        // counted yet. The second, 2.1 seconds later, counts the first of 20 waves, and the left
        // Pulse sits at x -0.50.
        string output = player.Play(START + "show;wait 2.1;show;show HeroShip(Clone)/WeaponLeft/Pulse(Clone)");
        string[] shows = output.Split("scene");
        Assert.Equal("5", Player.Shown(shows[1], "Canvas/TopPanel/Armor/Value"));
        Assert.Equal("HI SCORE: 1200", Player.Shown(shows[1], "Canvas/TopPanel/HiScores"));
        Assert.Equal("", Player.Shown(shows[1], PROGRESS));
        Assert.Equal("1 / 20 WAVES", Player.Shown(shows[2], PROGRESS));
        Assert.Contains("HeroShip(Clone)/WeaponLeft/Pulse(Clone) position (-0.50,", output);
    }

    [Fact]
    public void WavesOfTheFirstStageRunOutAndThrowTheNextWithQueenSquads()
    {
        // Armor 60 keeps the ship alive through fifteen samples two seconds apart. An Interseptor
        // must appear in some sample, and the last show must count 6 of 20 waves.
        string output = Player.Saved(s => s.armor = 60).Play(START + Every(2, 15, "show Interseptor(Clone)") + "show");
        Assert.Contains("Interseptor(Clone) position", output);
        Assert.Equal("6 / 20 WAVES", Player.Shown(output, PROGRESS));
    }

    [Fact]
    public void BlockadeWavesComeOnTheThirdStage()
    {
        // Mission index 2 is the third stage. A BlockShip must appear within sixteen two-second
        // samples, and progress must have moved past the first wave.
        string output = Player.Saved(s => { s.armor = 60; s.currentMission = 2; }).Play(START + Every(2, 16, "show BlockShip(Clone)") + "show");
        Assert.Contains("BlockShip(Clone) position", output);
        Assert.NotEqual("1 / 10 WAVES", Player.Shown(output, PROGRESS));
    }

    [Fact]
    public void ShotsScoreAndALevelUpShowsTheNewLevel()
    {
        // Starting from 95 xp, the shots of ten seconds of play must reach level 2, shown on the
        // badge and written to the save.
        Player player = Player.Saved(s => s.xp = 95);
        string output = player.Play(START + Every(0.5f, 20, "show"));
        Assert.NotEqual("0", Player.Shown(output, "Canvas/TopPanel/Scores"));
        Assert.Equal("2", Player.Shown(output, "LevelBadge(Clone)/2(Clone)"));
        Assert.Equal(2, player.Save().level);
    }

    [Fact]
    public void TheShipFollowsTheDragWithinItsLimitsAndTimeSlowsOnRelease()
    {
        // Both TopPanel positions must appear after the release and the press. While released, 2.5
        // seconds still count no wave; after the press, 2.5 more seconds count the first. A drag
        // to the right clamps x at 4.20, and a drag far up and left reaches (-4.20, 0, 10.00).
        string output = new Player().Play(START + "release HeroShip(Clone);show Canvas/TopPanel;wait 2.5;show;press HeroShip(Clone);show Canvas/TopPanel;wait 2.5;show;"
            + "drag HeroShip(Clone) 840 900;wait 0.5;show HeroShip(Clone);drag HeroShip(Clone) 0 1900;wait 0.5;show HeroShip(Clone)");
        string[] shows = output.Split("scene");
        Assert.Contains("Canvas/TopPanel position (0.00, 0.00, 0.00)", output);
        Assert.Contains("Canvas/TopPanel position (0.00, 140.00, 0.00)", output);
        Assert.Equal("", Player.Shown(shows[1], PROGRESS));
        Assert.Equal("1 / 20 WAVES", Player.Shown(shows[2], PROGRESS));
        Assert.Contains("HeroShip(Clone) position (4.20, 0.00, 5.", output);
        Assert.Contains("HeroShip(Clone) position (-4.20, 0.00, 10.00)", output);
    }

    [Fact]
    public void TheGroundScrollsRegrowsAndItsCaveTurnsTheCamera()
    {
        // Mission index 1 is the second stage. After 23 seconds the terrain must have moved back
        // over 250 units and its generator trigger must lie beyond z 100. In the cave the hero
        // flies at first-person height with the first-person camera and turret shells present. Ten
        // seconds later the hero is back at height 0 with the default camera.
        string output = Player.Saved(s => { s.armor = 60; s.currentMission = 1; }).Play(START + "show Terrain;show Terrain/TerrainGeneratorTrigger(Clone);wait 23;"
            + "show Terrain/TerrainGeneratorTrigger(Clone);show HeroShip(Clone);show MainCamera;show TurretShell(Clone);wait 10;show HeroShip(Clone);show MainCamera;show Terrain");
        Vector3[] terrain = Player.Positions(output, "Terrain"), trigger = Player.Positions(output, "Terrain/TerrainGeneratorTrigger(Clone)");
        Vector3[] hero = Player.Positions(output, "HeroShip(Clone)"), camera = Player.Positions(output, "MainCamera");
        Assert.True(terrain[1].z < terrain[0].z - 250f);
        Assert.True(trigger[1].z > 100f);
        Assert.Equal(GameGraphics.HERO_SHIP_Y_1ST_PERSON, hero[0].y);
        Assert.Equal(GameGraphics.STAGE_CAMERA_DEFAULT_POS_1ST_PERSON, camera[0]);
        Assert.Contains("TurretShell(Clone) position", output);
        Assert.Equal(0f, hero[1].y);
        Assert.Equal(GameGraphics.STAGE_CAMERA_DEFAULT_POS, camera[1]);
    }
}

public class StageEndTests
{
    const string START = "click Canvas/StartStage;wait 1.5;";

    [Fact]
    public void AWonStageSavesItsRatingHiScoreAndNextMission()
    {
        Player player = Player.Saved(s => s.armor = 60);
        int turns = 0;
        // Play writes each batch, adds "show Turn" and reads until the host prints "no object
        // Turn", then hands that part to this lambda. Turns 1 to 699 answer with FollowLanes, each
        // ending in a 0.1 second wait. Turn 700 shows the success screen and returns to base, and
        // null ends the session.
        string output = player.Play(START + "wait 100", part =>
            ++turns < 700 ? Player.FollowLanes(part) : turns == 700 ? "show;click Canvas/StateSuccess/ReturnToBase;wait 1;show" : null);
        // Groups hold defeated, total and scores. Commas are stripped before parsing, and the
        // saved rating must equal getRating(total, defeated).
        Match stats = Regex.Match(Player.Shown(output, "Canvas/StateSuccess/Stats"), @"Enemies defeated: (\d+) / (\d+) \| Scores: ([\d,]+)");
        Assert.True(stats.Success);
        Assert.Equal("NEW HI SCORE", Player.Shown(output, "Canvas/StateSuccess/HiScore/Text"));
        Assert.Equal("START STAGE 2", Player.Shown(output, "Canvas/StartStage/Text"));
        GameMemory save = player.Save();
        Assert.Equal(Squad.getRating(int.Parse(stats.Groups[2].Value), int.Parse(stats.Groups[1].Value)), save.getMission(0).rating);
        Assert.Equal(int.Parse(stats.Groups[3].Value.Replace(",", "")), save.getMission(0).hiScores);
        Assert.Equal(1, save.currentMission);
    }

    [Fact]
    public void ALostStageTakesBackTheXpOfTheRun()
    {
        // Starting from armor 1 and 50 xp, two sent collisions from a FighterI end the run. After
        // returning to base the save still holds 50 xp and mission 0 has no rating.
        Player player = Player.Saved(s => { s.armor = 1; s.xp = 50; });
        string output = player.Play(START + "wait 4;send FighterI(Clone) OnTriggerStay HeroShip(Clone);wait 4.5;send FighterI(Clone) OnTriggerStay HeroShip(Clone);wait 2.5;show;"
            + "click Canvas/StateFail/ReturnToBase;wait 1;show");
        Assert.Equal("BASE", Player.Shown(output, "Canvas/StateFail/ReturnToBase/Text"));
        Assert.Contains("scene Assets/_Scenes/Base.unity", output);
        GameMemory save = player.Save();
        Assert.Equal(50, save.xp);
        Assert.Equal(string.Empty, save.getMission(0).rating);
    }

    [Fact]
    public void PauseHoldsTheGameAndExitReturnsToTheHangar()
    {
        // While paused, three seconds pass with the button reading RESUME and no wave counted.
        // After resuming, it reads PAUSE and the first wave is counted. Pausing and exiting loads
        // Base. In a new stage, FighterI positions printed one second apart must differ, so the
        // new stage is not left held.
        string output = new Player().Play(START + "click Canvas/Pause;wait 3;show;click Canvas/Pause;wait 3;show;click Canvas/Pause;click Canvas/TopPanel/ExitStage;wait 1;show;"
            + START + "wait 2.5;show FighterI(Clone);wait 1;show FighterI(Clone)");
        string[] shows = output.Split("scene");
        Assert.Equal("RESUME", Player.Shown(shows[1], "Canvas/Pause/Text"));
        Assert.Equal("", Player.Shown(shows[1], "Canvas/TopPanel/StageProgressText"));
        Assert.Equal("PAUSE", Player.Shown(shows[2], "Canvas/Pause/Text"));
        Assert.Equal("1 / 20 WAVES", Player.Shown(shows[2], "Canvas/TopPanel/StageProgressText"));
        Assert.Contains("scene Assets/_Scenes/Base.unity", output);
        Vector3[] fighter = Player.Positions(output, "FighterI(Clone)");
        Assert.NotEqual(fighter[0], fighter[1]);
    }
}
