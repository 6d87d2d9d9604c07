/*
 * Plays the chasing stage and the repair pause end to end by passing scripts of host commands,
 * joined by semicolons, to Player, then checks the printed listings and the saved game. LanesTests
 * instead builds a stage in process and calls ChasingWave directly. The end-to-end runs start from
 * a save edited by a lambda, for example armor 1, so that a single hit empties it.
 */
using System.Text;
using UnityEngine;
using Xunit;

public class ResurrectionTests
{
    /// <summary>
    /// Delivers OnTriggerStay to the enemy with the hero as its argument, as a touch would, then
    /// waits 0.3 s.
    /// </summary>
    const string HIT = "send FighterI(Clone) OnTriggerStay HeroShip(Clone);wait 0.3;";
    const string REPAIR = "click Canvas/StartStage;wait 1.5;wait 1.7;" + HIT;

    [Fact]
    public void SurvivingTheRepairRestoresArmorAndBringsTheWaveAndGroundBack()
    {
        Player player = Player.Saved(s => s.armor = 1);
        string output = player.Play(REPAIR + "show;show PSArray(Clone);show Terrain;show FighterI(Clone);show Canvas/ProgressBar(Clone);wait 3;show FighterI(Clone);"
            + "wait 6.5;show;show Terrain;show PSArray(Clone);wait 2;show FighterI(Clone)");
        // Every full show starts with "scene", so shows[1] holds the first listing plus the
        // single-object shows after it, and shows[2] holds the second listing.
        string[] shows = output.Split("scene");
        Assert.Equal("0", Player.Shown(shows[1], "Canvas/TopPanel/Armor/Value"));
        Assert.Contains("PSArray(Clone) position", output);
        Assert.Contains("Canvas/ProgressBar(Clone) position (540.00, -250.00, 0.00) active True", output);
        Vector3[] terrain = Player.Positions(output, "Terrain"), enemy = Player.Positions(output, "FighterI(Clone)");
        Assert.Contains("Terrain position (" + terrain[0].x.ToString("0.00") + ", 0.00, " + terrain[0].z.ToString("0.00") + ") active False", output);
        // The enemy must hold still across the 3 s wait during the repair, and its last position
        // must differ once play resumes.
        Assert.Equal(enemy[0], enemy[1]);
        Assert.Equal("1", Player.Shown(shows[2], "Canvas/TopPanel/Armor/Value"));
        Assert.True(int.Parse(Player.Shown(shows[2], "Canvas/TopPanel/Scores")) >= 100);
        Assert.Contains("active True", output.Substring(output.LastIndexOf("Terrain position")));
        Assert.Contains("no object PSArray(Clone)", output);
        Assert.NotEqual(enemy[1], enemy[2]);
        Assert.True(player.Save().xp >= 20);
    }

    [Fact]
    public void ARepairWhileTheCruiserLaunchesOrTacticalShipsSlideResumesPlay()
    {
        string output = Player.Saved(s => { s.armor = 1; s.currentMission = 3; }).Play("click Canvas/StartStage;wait 4;"
            + "send CruiserModule(Clone) OnTriggerStay HeroShip(Clone);wait 0.3;show PSArray(Clone);wait 12;show;show PSArray(Clone);show CruiserModule(Clone)");
        Assert.Contains("PSArray(Clone) position", output);
        Assert.Contains("no object PSArray(Clone)", output);
        Assert.Equal("1", Player.Shown(output, "Canvas/TopPanel/Armor/Value"));
        Assert.Contains("CruiserModule(Clone) position", output);
        // A second run with seed 2 and the default save takes four hits after 27 s.
        output = new Player { seed = 2 }.Play("click Canvas/StartStage;wait 27;" + HIT + HIT + HIT + HIT + "show PSArray(Clone);wait 14");
        Assert.Contains("PSArray(Clone) position", output);
    }

    [Fact]
    public void TheRedParticlesAtTheirLimitLoseTheStage()
    {
        StringBuilder hits = new StringBuilder();
        // Ten particle hits are sent to the PS1 child of the particle array.
        for (int i = 0; i < 10; i++) hits.Append("send PSArray(Clone)/PS1 OnParticleCollision HeroShip(Clone);");
        string output = Player.Saved(s => s.armor = 1).Play(REPAIR + hits + "wait 2.5;show");
        Assert.Equal("BASE", Player.Shown(output, "Canvas/StateFail/ReturnToBase/Text"));
        Assert.Null(Player.Shown(output, "Canvas/StateSuccess/ReturnToBase/Text"));
    }
}

public class ChasingTests
{
    [Fact]
    public void TheLastEnemyFleesThroughTheSpeedLanesAndTheBossEndsTheSecondStage()
    {
        Player player = Player.Saved(s => { s.armor = 60; s.currentMission = 1; });
        player.seed = 7;
        StringBuilder play = new StringBuilder();
        for (int i = 0; i < 40; i++) play.Append("wait 3;show;show FighterV(Clone);show PlateI(Clone);");
        int turns = 0;
        // The callback gets each output part and returns the next commands. For turns 1 to 699 it
        // returns lane-following steps plus a PlateI show, with a full show every 20th turn. At
        // turn 700 it returns the 40-round script, and after that it returns null.
        string output = player.Play("click Canvas/StartStage;wait 1.5;wait 110", part =>
            ++turns < 700 ? Player.FollowLanes(part) + ";show PlateI(Clone)" + (turns % 20 == 0 ? ";show" : "") : turns == 700 ? play.ToString() : null);
        Assert.Contains("GetHimTypography(Clone): GET HIM!", output);
        Assert.Contains("Canvas/LanesCounter: 7 / 7", output);
        Assert.Contains("FighterV(Clone) position (0.00, 0.00,", output);
        Assert.Contains("PlateI(Clone) position", output);
        Assert.Contains("Canvas/StateSuccess/Stats: Enemies defeated: ", output);
        // Searching only after the first FighterV position ensures that the enemy appeared before
        // it was gone.
        Assert.Contains("no object FighterV(Clone)", output.Substring(output.IndexOf("FighterV(Clone) position")));
        GameMemory save = player.Save();
        Assert.Equal(2, save.currentMission);
        Assert.NotEqual(string.Empty, save.getMission(1).rating);
    }
}

public class LanesTests : InProcess
{
    [Fact]
    public void TheLanesAreCountedDownAndSeventyPercentMustBeCharged()
    {
        Stage(0);
        ChasingWave chasing = stage.GetComponent<ChasingWave>();
        // Ten lanes give countToPass 7, that is 70 percent; the labels count down, with 10 on the
        // first lane and 1 on the last.
        chasing.generateLanes(10, 46f);
        GameObject[] lanes = System.Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "SpeedLane(Clone)");
        Assert.Equal(10, lanes.Length);
        Assert.Equal(7, chasing.countToPass);
        Assert.Equal("0 / 7", stage.lanesCounter.text);
        Assert.Equal("10", lanes[0].transform.GetChild(0).GetComponent<TextMesh>().text);
        Assert.Equal("1", lanes[9].transform.GetChild(0).GetComponent<TextMesh>().text);
        Assert.Equal(0.02f, hero.maneuverability);
        Wait(2.1f);
        // Removing every lane after 2.1 s must lead to the fail state 2.1 s later.
        foreach (GameObject lane in lanes) Object.Destroy(lane);
        Wait(2.1f);
        Assert.True(GameGraphics.STATE_FAIL.activeSelf);
    }
}
