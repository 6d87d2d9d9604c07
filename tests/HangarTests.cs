/*
 * Drives the hangar end to end through Player, which runs the host program in a save folder of its
 * own, types the semicolon-separated commands and returns all that was printed. Assertions read
 * values back with Player.Shown and Player.Positions and reopen the save on disk with Player.Save.
 * Tests that need a prepared save start from Player.Saved, which writes it before the host runs.
 * Shown keeps only the last printed value for a path, so tests that need an earlier value first
 * split the output on "scene" to get one piece per full show. HangarRulesTests instead opens the
 * base scene inside the test process and inspects live objects.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HangarTests
{
    /// <summary>
    /// Paths of the text objects that print the armor and fire-rate values; Shown matches them only
    /// at the start of a printed line.
    /// </summary>
    const string ARMOR = "Canvas/ArmorValue/Armor/Value", RATE = "Canvas/FireRateValue/FireRate/Value";
    /// <summary>
    /// Each click command ends in a semicolon, so these constants join straight onto the commands
    /// around them.
    /// </summary>
    const string ARMOR_PLUS = "click Canvas/ArmorValue/ArmorPlus;", ARMOR_MINUS = "click Canvas/ArmorValue/ArmorMinus;";
    const string RATE_PLUS = "click Canvas/FireRateValue/RatePlus;", RATE_MINUS = "click Canvas/FireRateValue/RateMinus;";

    [Fact]
    public void OpeningTheHangarCreatesTheSaveAndShowsTheLoadout()
    {
        Player player = new Player();
        // The first show prints the title screen and the second prints the hangar reached through
        // StartGame. Splitting on "scene" puts them at indices 1 and 2, so the title text is found
        // only in the first. Asserts made on the whole output read the hangar, because Shown keeps
        // the last match.
        string output = player.Play("show;wait;click Canvas/StartGame;wait 1.5;show");
        Assert.Equal("WVZ", Player.Shown(output.Split("scene")[1], "Canvas/StartGame/Text"));
        Assert.Null(Player.Shown(output.Split("scene")[2], "Canvas/StartGame/Text"));
        Assert.Equal("4", Player.Shown(output, ARMOR));
        Assert.Equal("-0.04", Player.Shown(output, RATE));
        Assert.Equal("1", Player.Shown(output, "Canvas/Level/Number"));
        Assert.Equal("START STAGE 1", Player.Shown(output, "Canvas/StartStage/Text"));
        Assert.Equal("5", Player.Shown(output, "PointsAvailable"));
        Assert.Equal("60", Player.Shown(output, "PointsLoaded"));
        // Save reads the file the host wrote in this player's folder, so these checks show that
        // the defaults were written to disk on entering the hangar.
        GameMemory save = player.Save();
        Assert.Equal("1.1.2a Beta", save.version);
        Assert.Equal("Pulse", save.sideWeapon);
        Assert.Equal(4, save.armor);
    }

    [Fact]
    public void AnOldVersionsSaveIsPurged()
    {
        // Saved stamps the current version before applying the change, so this lambda overwrites
        // it with "1.0". The hangar is then expected to drop the armor of 9 and mission 2 and fall
        // back to armor 4 and stage 1, both on screen and on disk.
        Player player = Player.Saved(s => { s.version = "1.0"; s.armor = 9; s.currentMission = 2; });
        string output = player.Play("show");
        Assert.Equal("4", Player.Shown(output, ARMOR));
        Assert.Equal("START STAGE 1", Player.Shown(output, "Canvas/StartStage/Text"));
        Assert.Equal(4, player.Save().armor);
    }

    [Fact]
    public void ArmorTradesPointsWithinItsLimits()
    {
        Player player = new Player();
        // The first plus leaves armor at 4 while only 5 points are free. One minus gives 3, with
        // 15 points available and 50 loaded against 5 and 60 at the start, so one armor step
        // trades 10 points. The two pluses that follow only get back to 4.
        string output = player.Play(ARMOR_PLUS + "show;" + ARMOR_MINUS + "show;" + ARMOR_PLUS + ARMOR_PLUS + "show");
        string[] shows = output.Split("scene");
        Assert.Equal("4", Player.Shown(shows[1], ARMOR));
        Assert.Equal("3", Player.Shown(shows[2], ARMOR));
        Assert.Equal("15", Player.Shown(shows[2], "PointsAvailable"));
        Assert.Equal("50", Player.Shown(shows[2], "PointsLoaded"));
        Assert.Equal("4", Player.Shown(shows[3], ARMOR));
        Assert.Equal(4, player.Save().armor);
    }

    [Fact]
    public void ArmorNeverFallsBelowOne()
    {
        Player player = new Player();
        // Five minus clicks from 4 would reach -1; the expected 1 on screen and in the save shows
        // the value stops at one.
        string output = player.Play(ARMOR_MINUS + ARMOR_MINUS + ARMOR_MINUS + ARMOR_MINUS + ARMOR_MINUS + "show");
        Assert.Equal("1", Player.Shown(output, ARMOR));
        Assert.Equal(1, player.Save().armor);
    }

    [Fact]
    public void FireRateTradesPointsWithinItsLimits()
    {
        Player player = new Player();
        // The first plus is tried with the 5 starting points and leaves -0.04. Two armor minus
        // clicks then bring the free points to 25, after which two pluses read -0.02 with 10 left.
        // Two minus clicks return the rate to -0.04, which is also the saved value.
        string output = player.Play(RATE_PLUS + "show;" + ARMOR_MINUS + ARMOR_MINUS + RATE_PLUS + RATE_PLUS + "show;" + RATE_MINUS + RATE_MINUS + "show");
        string[] shows = output.Split("scene");
        Assert.Equal("-0.04", Player.Shown(shows[1], RATE));
        Assert.Equal("-0.02", Player.Shown(shows[2], RATE));
        Assert.Equal("10", Player.Shown(shows[2], "PointsAvailable"));
        Assert.Equal("-0.04", Player.Shown(shows[3], RATE));
        // The precision argument compares to four decimal places, since -0.04 has no exact float
        // form.
        Assert.Equal(-0.04f, player.Save().fireFrqMod, 4);
    }

    [Fact]
    public void AnAffordableWeaponIsMountedAndSaved()
    {
        Player player = new Player();
        // Three armor minus clicks raise the free points before the center hardpoint is opened.
        // The panel opens on the mounted Pulse and NextWeapon moves to Laser. The Laser(Clone)
        // under WeaponCenter is printed active before Done is clicked, so it is placed on the ship
        // while it is only being browsed.
        string output = player.Play(ARMOR_MINUS + ARMOR_MINUS + ARMOR_MINUS + "click Canvas/HardpointCenter;wait 0.5;show;click Canvas/WeaponChoice/NextWeapon;show;show HeroShip/WeaponCenter/Laser(Clone);click Canvas/WeaponChoice/Done;show Canvas/WeaponChoice");
        string[] shows = output.Split("scene");
        Assert.Equal("Pulse", Player.Shown(shows[1], "Canvas/WeaponChoice/Content/WeaponName"));
        Assert.Equal("Center Weapon", Player.Shown(shows[1], "Canvas/WeaponChoice/Headline"));
        Assert.Equal("Laser", Player.Shown(shows[2], "Canvas/WeaponChoice/Content/WeaponName"));
        Assert.Equal("50", Player.Shown(shows[2], "Canvas/WeaponChoice/Content/WeaponCost"));
        Assert.Equal("MOUNT", Player.Shown(shows[2], "Canvas/WeaponChoice/Done/Text"));
        Assert.Equal("5", Player.Shown(shows[2], "PointsAvailable"));
        Assert.Contains("HeroShip/WeaponCenter/Laser(Clone) position (0.00, 0.00, 0.00) active True", output);
        Assert.Contains("Canvas/WeaponChoice position (0.00, 0.00, 0.00) active False", output);
        Assert.Equal("Laser", player.Save().centerWeapon);
    }

    [Fact]
    public void AWeaponThePointsDontCoverIsRefused()
    {
        Player player = new Player();
        // PrevWeapon from the side panel's Pulse lands on Beam. Its Done button prints a points
        // figure instead of MOUNT, and after Close the save still holds Pulse as the side weapon.
        string output = player.Play("click Canvas/HardpointLeft;wait 0.5;click Canvas/WeaponChoice/PrevWeapon;show;click Canvas/WeaponChoice/Close;show Canvas/WeaponChoice");
        Assert.Equal("Beam", Player.Shown(output, "Canvas/WeaponChoice/Content/WeaponName"));
        Assert.Equal("Side Weapons", Player.Shown(output, "Canvas/WeaponChoice/Headline"));
        Assert.Equal("Points: -135", Player.Shown(output, "Canvas/WeaponChoice/Done/Text"));
        Assert.Contains("Canvas/WeaponChoice position (0.00, 0.00, 0.00) active False", output);
        Assert.Equal("Pulse", player.Save().sideWeapon);
    }

    [Fact]
    public void PaintingTheShipSavesItsColors()
    {
        Player player = new Player();
        // The body color is clicked once and the stroke color twice, and the save must hold green
        // and orange. Contains ignores order, so the two asserts only require the Paint panel to
        // be printed once hidden and once shown across the two shows.
        string output = player.Play("click Canvas/Paint;wait 0.5;show Canvas/Paint;click Canvas/PaintUIBody/Color;click Canvas/PaintUIStroke/Color;click Canvas/PaintUIStroke/Color;click Canvas/ExitPaint;show Canvas/Paint");
        Assert.Contains("Canvas/Paint position (0.00, 0.00, 0.00) active False", output);
        Assert.Contains("Canvas/Paint position (0.00, 0.00, 0.00) active True", output);
        GameMemory save = player.Save();
        Assert.Equal(GameGraphics.COLOR_MAT_GREEN, save.bodyColor);
        Assert.Equal(GameGraphics.COLOR_MAT_ORANGE, save.strokeColor);
    }

    [Fact]
    public void StartStageLaunchesTheSavedMission()
    {
        // A saved mission index of 2 is labelled stage 3. Clicking it loads WvzStage, whose
        // progress text counts 10 waves for this mission.
        Player player = Player.Saved(s => s.currentMission = 2);
        string output = player.Play("show;click Canvas/StartStage;wait 3.5;show");
        Assert.Equal("START STAGE 3", Player.Shown(output.Split("scene")[1], "Canvas/StartStage/Text"));
        Assert.Contains("scene Assets/_Scenes/WvzStage.unity", output);
        Assert.Equal("1 / 10 WAVES", Player.Shown(output, "Canvas/TopPanel/StageProgressText"));
    }

    [Fact]
    public void StarMapButtonOpensTheMap()
    {
        string output = new Player().Play("click Canvas/StarMap;wait 0.5;show");
        Assert.Contains("scene Assets/_Scenes/StarMap.unity", output);
    }
}

public class HangarRulesTests : InProcess
{
    [Fact]
    public void TheHardpointsShowTheMountedWeaponsIcons()
    {
        // Assert.Same compares references, so the hardpoint must show the very sprite held in
        // ICON_PULSE, Pulse being the center weapon of the fresh GameMemory that Open creates.
        Open(Scenes.BASE);
        Assert.Same(GameGraphics.ICON_PULSE, GameGraphics.CANVAS.transform.Find("HardpointCenter/Icon").GetComponent<Image>().sprite);
    }
}
