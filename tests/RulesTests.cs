/*
 * Checks rules that need no running scene. These are enemy loadouts built by
 * ShipLoadout.getLoadout from a weapon table, weapon enhancement under the save's fire-rate mod,
 * stage ratings, which rating replaces an older one, and the save file itself. Only builds the
 * one-weapon table that the loadout tests pass in. Before any GameMemory is made, Folder points
 * StandIn.persistentDataPath at a new temporary folder, so that test's loads and saves touch files
 * of its own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class RulesTests
{
    /// <summary>
    /// The entry comes from getIndependentWeaponBallance, and a test can set fields on it before
    /// handing the table to getLoadout.
    /// </summary>
    static Dictionary<string, WeaponBallance> Only(string weapon)
    {
        return new Dictionary<string, WeaponBallance> { { weapon, ShipLoadout.getIndependentWeaponBallance(weapon) } };
    }

    [Fact]
    public void LoadoutSplitsPointsByFocusAndLevel()
    {
        ShipLoadout l = new ShipLoadout();
        // With arguments 1 and 1 and defence focus, the lone Pulse is expected to have 4 HP, be
        // worth 5 xp, move at speed 4 and fire at 1.5 lowered by six FRQ_FIRE_ONE_COST steps.
        l.getLoadout(1, 1, ShipBallance.DEFENCE_FOCUS, Only("Pulse"));
        Assert.Equal(4, l.HP);
        Assert.Equal(5, l.xpWorth);
        Assert.Single(l.WeaponsOutput);
        Assert.Equal(1.5f - 6 * ShipLoadout.FRQ_FIRE_ONE_COST, l.WeaponsOutput[0].fireFrq, 4);
        Assert.Equal(4f, l.WeaponsOutput[0].speed, 4);
    }

    [Fact]
    public void LaserCostsArmorAndGivesXp()
    {
        ShipLoadout l = new ShipLoadout();
        // Under attack focus the Laser gets 1 HP, 25 xp, repeat 3 and speed 30, with four
        // fire-rate steps taken off 1.5 instead of six.
        l.getLoadout(1, 1, ShipBallance.ATTACK_FOCUS, Only("Laser"));
        Assert.Equal(1, l.HP);
        Assert.Equal(25, l.xpWorth);
        Assert.Equal(3, l.WeaponsOutput[0].repeat);
        Assert.Equal(30f, l.WeaponsOutput[0].speed);
        Assert.Equal(1.5f - 4 * ShipLoadout.FRQ_FIRE_ONE_COST, l.WeaponsOutput[0].fireFrq, 4);
    }

    [Fact]
    public void DistributedPointsStopAtTheFireRateCapAndBuyArmor()
    {
        Dictionary<string, WeaponBallance> d = Only("Pulse");
        // forceFireFrq with fireFrq 0.3 starts the weapon near the cap. With 40 as the second
        // argument, fire frequency and pattern delay both stop at FRQ_FIRE_MAX, and the loadout
        // shows 24 HP.
        d["Pulse"].forceFireFrq = true;
        d["Pulse"].fireFrq = 0.3f;
        ShipLoadout l = new ShipLoadout();
        l.getLoadout(1, 40, ShipBallance.ATTACK_FOCUS, d);
        Assert.Equal(ShipLoadout.FRQ_FIRE_MAX, l.WeaponsOutput[0].fireFrq);
        Assert.Equal(ShipLoadout.FRQ_FIRE_MAX, l.WeaponsOutput[0].repeatPatternDelay);
        Assert.Equal(24, l.HP);
    }

    [Fact]
    public void EachWeaponOfALoadoutTakesItsOwnShareAndArcIsNoEnemysWeapon()
    {
        ShipLoadout l = new ShipLoadout();
        // With 2 as the first argument there are two outputs. NotSame checks that they are
        // separate objects, so a change to one does not reach the other. The second loadout shows
        // that a request for Arc comes out as Pulse.
        l.getLoadout(2, 10, ShipBallance.DEFENCE_FOCUS, Only("Pulse"));
        Assert.NotSame(l.WeaponsOutput[0], l.WeaponsOutput[1]);
        Assert.Equal(4f, l.WeaponsOutput[1].speed, 4);
        l = new ShipLoadout();
        l.getLoadout(1, 40, ShipBallance.ATTACK_FOCUS, Only("Arc"));
        Assert.Equal("Pulse", l.WeaponsOutput[0].weaponType);
    }

    [Fact]
    public void EnhancementFollowsTheFireRateModAndItsCaps()
    {
        // enhance is expected to follow Memory.GAME_MEMORY.fireFrqMod, so each block sets the mod
        // before enhancing a new weapon entry.
        Folder();
        Memory.GAME_MEMORY = new GameMemory();
        Memory.GAME_MEMORY.fireFrqMod = -0.04f;
        WeaponBallance pulse = ShipLoadout.getIndependentWeaponBallance("Pulse");
        // A mod of -0.04 takes the Pulse to fire frequency 0.54 and speed 4.96, with only the
        // pattern cap reached.
        pulse.enhance();
        Assert.Equal(0.54f, pulse.fireFrq, 4);
        Assert.Equal(4.96f, pulse.speed, 4);
        Assert.False(pulse.frqCapReached);
        Assert.True(pulse.patternCapReached);

        Memory.GAME_MEMORY.fireFrqMod = 0.4f;
        WeaponBallance laser = ShipLoadout.getIndependentWeaponBallance("Laser");
        // A mod of 0.4 pushes the Laser past both limits. The values land exactly on FRQ_LIMIT and
        // PATTERN_DELAY_LIMIT, and both caps are flagged.
        laser.enhance();
        Assert.Equal(WeaponBallance.FRQ_LIMIT, laser.fireFrq);
        Assert.Equal(WeaponBallance.PATTERN_DELAY_LIMIT, laser.repeatPatternDelay);
        Assert.True(laser.frqCapReached && laser.patternCapReached);

        Memory.GAME_MEMORY.fireFrqMod = 0.1f;
        WeaponBallance arc = ShipLoadout.getIndependentWeaponBallance("Arc");
        arc.enhance();
        Assert.Equal(0.9f, arc.repeatPatternDelay, 4);
        Assert.True(arc.frqCapReached);
        Assert.False(arc.patternCapReached);

        Memory.GAME_MEMORY.fireFrqMod = -0.04f;
        WeaponBallance beam = ShipLoadout.getIndependentWeaponBallance("Beam");
        beam.enhance();
        // The Beam's expected change written out. A base of 6 over the enhanced 6.04 is about
        // 0.99338, and less 1, times 4 gives about -0.0265. Life is then about 2 - 0.053 = 1.947,
        // setup time is CHARGE_TIME × 1.0265, and mute time is what is left of life after setup.
        float slower = (6f / 6.04f - 1f) * 4f;
        Assert.Equal(6.04f, beam.fireFrq, 4);
        Assert.Equal(2f + 2f * slower, beam.life, 4);
        Assert.Equal(Beam.CHARGE_TIME - slower * Beam.CHARGE_TIME, beam.setupTime, 4);
        Assert.Equal(beam.life - beam.setupTime, beam.muteTime, 4);
    }

    [Fact]
    public void RatingFollowsTheShareOfDefeatedEnemies()
    {
        // The total comes first and the defeated count second: 10, 8, 6, 4 and 3 defeated out of
        // 10 give S, A, B, C and D.
        Assert.Equal("S", Squad.getRating(10, 10));
        Assert.Equal("A", Squad.getRating(10, 8));
        Assert.Equal("B", Squad.getRating(10, 6));
        Assert.Equal("C", Squad.getRating(10, 4));
        Assert.Equal("D", Squad.getRating(10, 3));
    }

    [Fact]
    public void OnlyABetterRatingReplacesTheOldOne()
    {
        // The new rating comes first and the old one second. Any rating beats an empty one and a
        // better letter wins. An equal letter does not win, except S over S.
        Assert.True(Squad.isRatingImproved("D", string.Empty));
        Assert.True(Squad.isRatingImproved("S", "S"));
        Assert.True(Squad.isRatingImproved("A", "B"));
        Assert.True(Squad.isRatingImproved("C", "D"));
        Assert.False(Squad.isRatingImproved("A", "A"));
        Assert.False(Squad.isRatingImproved("B", "A"));
        Assert.False(Squad.isRatingImproved("D", "C"));
    }

    static string Folder()
    {
        // The folder name is built from a GUID and returned so a test can write files into it
        // directly.
        StandIn.persistentDataPath = Path.Combine(Path.GetTempPath(), "wvz-rules-" + Guid.NewGuid().ToString("N"));
        return StandIn.persistentDataPath;
    }

    [Fact]
    public void AMissingSaveStartsWithTheDefaults()
    {
        Folder();
        GameMemory m = new GameMemory();
        // With no file in the folder, loading gives armor 4, level 1, Pulse on both mounts, mod
        // -0.04 and a black body. A never-played mission, even index 49, has an empty rating.
        m.loadData();
        Assert.Equal(4, m.armor);
        Assert.Equal(1, m.level);
        Assert.Equal("Pulse", m.centerWeapon);
        Assert.Equal("Pulse", m.sideWeapon);
        Assert.Equal(-0.04f, m.fireFrqMod);
        Assert.Equal(string.Empty, m.getMission(49).rating);
        Assert.Equal(GameGraphics.COLOR_MAT_BLACK, m.bodyColor);
    }

    [Fact]
    public void TheSaveComesBackAsItWasWrittenAndPurgeResetsIt()
    {
        Folder();
        GameMemory m = new GameMemory();
        m.loadData();
        m.armor = 7;
        m.level = 3;
        m.xp = 120;
        m.strokeColor = GameGraphics.COLOR_MAT_RED;
        m.setMission(3, "B");
        m.getMission(3).hiScores = 900;
        // A second GameMemory then reads the same folder. levelPercent is expected as xp over
        // getXpAmountForLevel(level), here 120 over the amount for level 3.
        m.saveData();

        GameMemory loaded = new GameMemory();
        loaded.loadData();
        Assert.Equal(7, loaded.armor);
        Assert.Equal(120, loaded.xp);
        Assert.Equal(120f / ShipLoadout.getXpAmountForLevel(3), loaded.levelPercent);
        Assert.Equal(GameGraphics.COLOR_MAT_RED, loaded.strokeColor);
        Assert.Equal("B", loaded.getMission(3).rating);
        Assert.Equal(900, loaded.getMission(3).hiScores);

        // A third load after purge finds armor 4 and an empty rating again, so purge resets what
        // is on disk, not just the loaded copy.
        loaded.purge();
        GameMemory fresh = new GameMemory();
        fresh.loadData();
        Assert.Equal(4, fresh.armor);
        Assert.Equal(string.Empty, fresh.getMission(3).rating);
    }

    [Serializable]
    class Intruder { public string payload = "x"; }

    [Fact]
    public void ASaveHoldingAForeignTypeIsRefused()
    {
        string folder = Folder();
        Directory.CreateDirectory(folder);
        // BinaryFormatter writes it under wvz-won.dat, the file name this test treats as the save.
        // loadData must throw SerializationException rather than accept the object.
        using (FileStream f = File.Create(folder + "/wvz-won.dat"))
            new BinaryFormatter().Serialize(f, new Intruder());
        Assert.Throws<SerializationException>(() => new GameMemory().loadData());
    }
}
