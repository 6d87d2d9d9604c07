/*
 * Exercises the star map through scripted player sessions and through scenes opened in process.
 * The first class feeds a click-and-wait script to a Player, which may be seeded with a saved
 * mission rating, and reads shown texts, object positions and loaded scenes back from its output.
 * The second class opens the map directly and adds a second planet. It then checks that both
 * zoom-out controls restore the camera and info panel for whichever planet was zoomed into.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StarMapTests
{
    /// <summary>
    /// Shared prefix that opens the map, clicks Silva, waits out the zoom and dumps the state with
    /// show; each test appends its own steps.
    /// </summary>
    const string OPEN = "click Canvas/StarMap;wait 1;click Silva;wait 1.5;show;";

    [Fact]
    public void TheMapShowsTheRatingsAndLaunchesAnOpenStage()
    {
        // Only mission 0 is rated, so Stage1 shows A and Stage2 shows no rating.
        Player player = Player.Saved(s => s.setMission(0, "A"));
        string output = player.Play(OPEN + "click Canvas/Missions/Stages/Stage3;wait 2.5;show");
        Assert.Equal("Stages 1 - 5   A / / / /   FighterV", Player.Shown(output, "Canvas/SilvaInfo/BossName"));
        Assert.Equal("A", Player.Shown(output, "Canvas/Missions/Stages/Stage1/Rating"));
        Assert.Null(Player.Shown(output, "Canvas/Missions/Stages/Stage2/Rating"));
        Assert.Equal("Stage 3", Player.Shown(output, "Canvas/Missions/Stages/Stage3/StageName"));
        Assert.Equal("FighterV", Player.Shown(output, "Canvas/Missions/Stages/Stage5/StageSub"));
        Assert.Contains("scene Assets/_Scenes/WvzStage.unity", output);
        Assert.Equal("1 / 10 WAVES", Player.Shown(output, "Canvas/TopPanel/StageProgressText"));
    }

    [Fact]
    public void ALockedStageStaysOnTheMapAndExitLeadsBack()
    {
        // The first ExitMap click only zooms out, which hides the pane; the second click leaves
        // for the base scene.
        string output = new Player().Play(OPEN + "click Canvas/Missions/Stages/Stage5;wait 1;show Silva;click Canvas/ExitMap;wait 1;show Canvas/ZoomOutPane;click Canvas/ExitMap;wait 1;show");
        Assert.Contains("Silva position (1.00, 0.00, 2.00) active True", output);
        Assert.Contains("Canvas/ZoomOutPane position (0.00, 0.00, 0.00) active False", output);
        Assert.Contains("scene Assets/_Scenes/Base.unity", output);
    }
}

public class StarMapRulesTests : InProcess
{
    [Fact]
    public void ThePaneAndTheExitZoomOutThePlanetZoomedInto()
    {
        Open(Scenes.STAR_MAP);
        Open(Scenes.STAR_MAP);
        GameObject silva = GameObject.Find("Silva");
        Text silvaName = silva.GetComponent<ZoomToPlanet>().info.transform.Find("PlanetName").GetComponent<Text>();
        ZoomToPlanet other = Put(silva, new Vector3(-3f, 0f, 2f)).GetComponent<ZoomToPlanet>();
        // The copy gets its own info panel so its fade and button state are checked apart from
        // Silva's.
        other.info = Object.Instantiate(silva.GetComponent<ZoomToPlanet>().info, GameGraphics.CANVAS.transform);
        StarMapCamera camera = Camera.main.GetComponent<StarMapCamera>();
        foreach (GameObject zoomOut in new[] { ZoomToPlanet.zoomOutPane, GameObject.Find("ExitMap") })
        {
            Wait(1f);
            StandIn.Click(other.gameObject);
            Wait(1f);
            Assert.True(silvaName.color.a < 0.1f);
            StandIn.Click(zoomOut);
            Wait(1f);
            Assert.Same(other.transform, camera.lookAtTarget);
            Assert.False(camera.zoomToggle);
            Assert.True(other.info.GetComponent<Button>().enabled);
        }
        Assert.Equal(Scenes.STAR_MAP, StandIn.sceneName);
    }
}
