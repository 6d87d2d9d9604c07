/*
 * Covers the cruiser mission, number 3, end to end through a host-command script, and in process
 * through CruiserWave, CruiserModule, Garrett and Beam. The in-process tests share Cruiser(),
 * which builds stage 3 and waits 5.5 s before returning the wave. They then set armor, positions
 * or flags directly and check the results after timed waits.
 */
using System.Text;
using UnityEngine;
using Xunit;

public class CruiserTests
{
    [Fact]
    public void GarrettRunsTheCruiserThroughItsDefenceBotsToTheCruiserSuccess()
    {
        Player player = Player.Saved(s => { s.armor = 300; s.currentMission = 3; });
        StringBuilder play = new StringBuilder("click Canvas/StartStage;wait 1.5;wait 58;press HeroShip(Clone);drag HeroShip(Clone) 370 515;wait 20;show Canvas/GarrettFire;show Garrett(Clone);");
        // Sixty rounds of holding the fire button, sending both fire messages to Garrett and
        // releasing, at 0.9 s each, about 54 s in all.
        for (int i = 0; i < 60; i++)
            play.Append("press Canvas/GarrettFire;wait 0.3;send Garrett(Clone) fireLeft;send Garrett(Clone) fireRight;release Canvas/GarrettFire;wait 0.6;");
        play.Append("show;show Canvas/StateSuccess/hero");
        string output = player.Play(play.ToString());
        Assert.Contains("Canvas/GarrettFire position", output);
        Assert.Contains("active True", output.Substring(output.IndexOf("Canvas/GarrettFire position")));
        Assert.Contains("Garrett(Clone) position", output);
        Assert.Equal("BASE", Player.Shown(output, "Canvas/StateSuccess/ReturnToBase/Text"));
        // The hero marker on the success panel stays at the origin and inactive.
        Assert.Contains("Canvas/StateSuccess/hero position (0.00, 0.00, 0.00) active False", output);
        Assert.Equal(4, player.Save().currentMission);
    }
}

public class CruiserRulesTests : InProcess
{
    CruiserWave Cruiser()
    {
        Stage(3);
        Wait(5.5f);
        return stage.GetComponent<CruiserWave>();
    }

    [Fact]
    public void AModulesShieldsDropOnlyWhenAllItsTurretsAreDown()
    {
        CruiserModule module = Cruiser().Units[0].GetComponent<CruiserModule>();
        Ship[] turrets = {
            module.Addons[CruiserModule.SIDES].AddonGroup[0].component,
            module.Addons[CruiserModule.SIDES].AddonGroup[1].component,
            module.Addons[CruiserModule.CENTER].AddonGroup[0].component };
        // With two of the three turrets down, both beams stay immune and the shield stays still;
        // only the third turret's fall drops them.
        turrets[0].Armor = 0;
        turrets[1].Armor = 0;
        Assert.True(module.beam1.immune && module.beam2.immune);
        Assert.False(module.shield1.AllowAnimation);
        turrets[2].Armor = 0;
        Assert.False(module.beam1.immune || module.beam2.immune);
        Assert.True(module.shield1.AllowAnimation && module.shield2.AllowAnimation);
        module.openDoors();
        // Assert.Same checks identity, so every roof slot must hold the shared black transparent
        // material itself, not a copy.
        Assert.All(module.transform.Find("Roof").GetComponent<MeshRenderer>().sharedMaterials, m => Assert.Same(GameGraphics.MAT_BLACK_TRANSPARENT, m));
    }

    [Fact]
    public void ABoomSparesTheCruiserAndBotsWalkingUpToAStandingGarrettKickThenDefeatHim()
    {
        CruiserWave wave = Cruiser();
        wave.Units[0].GetComponent<CruiserModule>().Addons[CruiserModule.SIDES].AddonGroup[0].component.Armor = 0;
        Wait(0.5f);
        int scores = stage.scores;
        // The boom pickup is placed right on the hero; 0.1 s later lastBlock must be set and
        // exactly 50 points added.
        Put(GameGraphics.COLLECTIBLE_BOOM, hero.transform.position).GetComponent<Collectible>().type = Collectible.COL_BOOM;
        Wait(0.1f);
        Assert.True(wave.lastBlock != null);
        Assert.Equal(scores + 50, stage.scores);
        Object.Destroy(wave.lastBlock.beam1.gameObject);
        Object.Destroy(wave.lastBlock.beam2.gameObject);
        Wait(3.5f);
        Garrett garrett = stage.GarrettComponent;
        garrett.Idle = true;
        // With one resurrection left, a bot placed 1.5 units ahead of the idle Garrett must make
        // him kick and use up that resurrection; 6 s later he is defeated and the stage fails.
        hero.resurrections = 1;
        garrett.WaveConnect.Units[0].transform.position = garrett.transform.position + garrett.transform.forward * 1.5f;
        Wait(1.5f);
        Assert.True(garrett.Kick);
        Assert.False(garrett.Defeat);
        Assert.Equal(0, hero.resurrections);
        Wait(6f);
        Assert.True(garrett.Defeat);
        Assert.True(GameGraphics.STATE_FAIL.activeSelf);
    }

    [Fact]
    public void AThinBeamLeavesTheCruisersBeamsTheirWidth()
    {
        CruiserModule module = Cruiser().Units[0].GetComponent<CruiserModule>();
        Weapon thin = Object.Instantiate(GameGraphics.WEAPON_BEAM, hero.WeaponPoints[0]).GetComponent<Weapon>();
        Put(thin.shell, Vector3.zero).GetComponent<Beam>().setBeam(0f, 2f, thin.transform);
        Wait(0.1f);
        Beam wide = Put(thin.shell, Vector3.zero).GetComponent<Beam>();
        wide.setBeam(0f, 2f, module.beam1.Weapons[0].transform);
        Wait(1f);
        // The beam aimed from the cruiser's weapon must keep an x scale of 0.6, to four decimals,
        // despite the thin hero beam fired just before.
        Assert.Equal(0.6f, wide.transform.localScale.x, 4);
    }
}
