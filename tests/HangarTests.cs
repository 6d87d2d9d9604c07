using Xunit;

public class HangarTests
{
    [Fact]
    public void OpeningTheHangarCreatesTheSaveAndShowsTheLoadout()
    {
        Player player = new Player();
        string output = player.Play("show;click Canvas/StartGame;wait 1.5;show");
        Assert.Equal("WVZ", Player.Shown(output.Split("scene")[1], "Canvas/StartGame/Text"));
        Assert.Null(Player.Shown(output.Split("scene")[2], "Canvas/StartGame/Text"));
        Assert.Equal("4", Player.Shown(output, "Canvas/ArmorValue/Armor/Value"));
        Assert.Equal("-0.04", Player.Shown(output, "Canvas/FireRateValue/FireRate/Value"));
        Assert.Equal("1", Player.Shown(output, "Canvas/Level/Number"));
        Assert.Equal("START STAGE 1", Player.Shown(output, "Canvas/StartStage/Text"));
        Assert.Equal("5", Player.Shown(output, "PointsAvailable"));
        Assert.Equal("60", Player.Shown(output, "PointsLoaded"));
        GameMemory save = player.Save();
        Assert.Equal("1.1.2a Beta", save.version);
        Assert.Equal("Pulse", save.centerWeapon);
        Assert.Equal(4, save.armor);
    }
}
