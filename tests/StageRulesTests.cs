/*
 * Exercises stage rules in the test's own process. Each test calls Stage or Open from InProcess,
 * which points the save at a new folder, makes a fresh GameMemory, seeds Random with 1 and loads
 * the scene. Time then moves with Wait or StandIn.Frame, while the tests change live objects
 * directly, such as xp, armor, velocity, placed shells and collectibles, before asserting on
 * stage, hero and save. Dispose fails any test whose log mentions an exception. Win prepares a won
 * first stage so the rating and hi-score rules can be checked.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StageRulesTests : InProcess
{
    [Fact]
    public void EnoughXpRaisesTheLevelAsManyTimesAsItCoversAndShowsTheBadge()
    {
        Stage(0);
        // 550 xp at level 1 is expected to give two level-ups with 50 xp left, a level bar scaled
        // to levelPercent, a badge reading 3, and level 3 in the save as well.
        Memory.GAME_MEMORY.xp = 550;
        hero.reflectXP();
        Assert.Equal(3, Memory.GAME_MEMORY.level);
        Assert.Equal(50, Memory.GAME_MEMORY.xp);
        Assert.Equal(Memory.GAME_MEMORY.levelPercent, stage.heroShipLevelUI.localScale.x);
        Assert.Equal("3", GameObject.Find("LevelBadge(Clone)").transform.Find("3(Clone)").GetComponent<TextMesh>().text);
        GameMemory saved = new GameMemory();
        saved.loadData();
        Assert.Equal(3, saved.level);
    }

    [Fact]
    public void ClearingAWaveGivesTheBonus()
    {
        Stage(0);
        // After 8.5 seconds the first wave has deployed. The unit picked is one without a
        // QueenSquad component.
        Wait(8.5f);
        Wave wave = stage.squadLink.currentWave;
        Assert.True(wave.waveDeployed);
        Ship fighter = wave.Units.Find(u => u.GetComponent<QueenSquad>() == null).GetComponent<Ship>();
        // A hero shell placed on the fighter must interrupt it within a tenth of a second.
        Put(hero.Weapons[0].shell, fighter.transform.position);
        Wait(0.1f);
        Assert.True(fighter.isInterupted);
        // Armor 100 keeps the fighter alive through ten frames of contact sent to the hero. After
        // half a second more it must still be interrupted.
        fighter.armor = 100;
        for (int i = 0; i < 10; i++)
        {
            hero.gameObject.SendMessage("OnTriggerStay", fighter.GetComponent<Collider>());
            StandIn.Frame();
        }
        Wait(0.5f);
        Assert.True(fighter.isInterupted);
        int before = stage.scores, worth = 0;
        // The loop walks a copy, so it is not iterating wave.Units itself while the units are set
        // to zero armor.
        foreach (GameObject unit in new List<GameObject>(wave.Units))
        {
            worth += unit.GetComponent<Ship>().scoresWorth;
            unit.GetComponent<Ship>().Armor = 0;
        }
        // Scores must rise by the summed scoresWorth of the wave plus a clearing bonus of 200.
        Assert.Equal(before + worth + 200, stage.scores);
    }

    [Fact]
    public void CollectiblesRestoreArmorBoomTheWaveOrGiveXp()
    {
        Stage(0);
        Wait(4f);
        hero.Armor = 1;
        Wait(0.5f);
        int scores = stage.scores;
        // With the hero at armor 1, a restore collectible must return armor to the loadout's HP
        // and add 100 scores.
        Put(GameGraphics.COLLECTIBLE_RESTORE, hero.transform.position).GetComponent<Collectible>().type = Collectible.COL_RESTORE;
        Wait(0.1f);
        Assert.Equal(hero.shipLoadout.HP, hero.armor);
        Assert.Equal(scores + 100, stage.scores);

        Ship unit = stage.squadLink.currentWave.Units[0].GetComponent<Ship>();
        int armor = unit.armor;
        // The camera is moved one unit forward and that position is kept for the last check. The
        // boom must then take at least 2 armor from a wave unit or remove it.
        Vector3 zoomed = GameGraphics.MAIN_CAMERA.transform.position += Vector3.forward;
        Put(GameGraphics.COLLECTIBLE_BOOM, hero.transform.position).GetComponent<Collectible>().type = Collectible.COL_BOOM;
        Wait(0.1f);
        Assert.True(unit == null || unit.armor <= armor - 2);

        int xp = Memory.GAME_MEMORY.xp;
        scores = stage.scores;
        // The xp collectible adds exactly 5 xp and at least 50 scores. After 0.6 more seconds the
        // camera must be back at the moved position.
        Put(GameGraphics.COLLECTIBLE_XP, hero.transform.position).GetComponent<Collectible>().type = Collectible.COL_XP;
        Wait(0.1f);
        Assert.Equal(xp + 5, Memory.GAME_MEMORY.xp);
        Assert.True(stage.scores >= scores + 50);
        Wait(0.6f);
        Assert.Equal(zoomed, GameGraphics.MAIN_CAMERA.transform.position);
    }

    [Fact]
    public void ABoomBeforeTheFirstWaveOnlyScores()
    {
        Stage(0);
        // With no wave thrown yet, a boom leaves currentWave null and gives only 50 scores.
        Put(GameGraphics.COLLECTIBLE_BOOM, hero.transform.position).GetComponent<Collectible>().type = Collectible.COL_BOOM;
        Wait(0.1f);
        Assert.Null(stage.squadLink.currentWave);
        Assert.Equal(50, stage.scores);
    }

    [Fact]
    public void TheHeroShipStaysWithinItsLimits()
    {
        Stage(0);
        Rigidbody rb = hero.GetComponent<Rigidbody>();
        // A huge velocity for a tenth of a second drives the ship into a corner. After stopping
        // it, the position must be within 0.01 of (4.2, 0, zMax); the opposite push must reach
        // (-4.2, 0, -3.3).
        rb.velocity = new Vector3(1000f, 0f, 1000f);
        Wait(0.1f);
        rb.velocity = Vector3.zero;
        Wait(0.02f);
        Assert.True(Vector3.Distance(new Vector3(4.2f, 0f, HeroShip.zMax), hero.transform.position) < 0.01f);
        rb.velocity = new Vector3(-1000f, 0f, -1000f);
        Wait(0.1f);
        rb.velocity = Vector3.zero;
        Wait(0.02f);
        Assert.True(Vector3.Distance(new Vector3(-4.2f, 0f, -3.3f), hero.transform.position) < 0.01f);
    }

    [Fact]
    public void AnEnemysVectorCastPatternKeepsItsRate()
    {
        Stage(0);
        Wait(4f);
        // A copy of a wave unit's weapon gets a Laser balance with rate 1, repeat 2 and pattern
        // delay 1 as an enemy weapon. Its shells are recognised by having the weapon's first child
        // as father. The set counts each shell once however many frames it lives, and 500 frames
        // must yield exactly 10.
        Weapon weapon = Object.Instantiate(stage.squadLink.currentWave.Units[0].GetComponent<Ship>().Weapons[0].gameObject).GetComponent<Weapon>();
        Wait(0.02f);
        WeaponBallance laser = ShipLoadout.getIndependentWeaponBallance("Laser");
        laser.fireFrq = 1f;
        laser.repeat = 2;
        laser.repeatPatternDelay = 1f;
        weapon.isEnemy = true;
        weapon.setWeapon(laser);
        Transform shellPoint = weapon.transform.GetChild(0);
        HashSet<Shell> shells = new HashSet<Shell>();
        for (int i = 0; i < 500; i++)
        {
            StandIn.Frame();
            foreach (GameObject g in StandIn.All())
            {
                Shell shell = g.GetComponent<Shell>();
                if (shell != null && shell.father == shellPoint) shells.Add(shell);
            }
        }
        Assert.Equal(10, shells.Count);
    }

    [Fact]
    public void AResumedWaveKeepsOneRamScheduleForAShipWithAddons()
    {
        Stage(0);
        hero.stopFire();
        hero.blockStartFire = true;
        Wait(8.5f);
        Wave wave = stage.squadLink.currentWave;
        for (int i = 0; i < 2; i++)
        {
            Ship boss = Put(Resources.Load(Ship.FIGHTER_V) as GameObject, Vector3.zero).GetComponent<Ship>();
            boss.WaveConnect = wave;
            wave.Units.Add(boss.gameObject);
        }
        Wait(0.1f);
        // Two FighterV ships have joined the wave. The false call holds the squad and the true
        // call resumes it, as the queen test also relies on. Frames then run, at most 3000, until
        // the unit count changes, and exactly one unit must have left.
        stage.squadLink.commandSquadPause(false);
        stage.squadLink.commandSquadPause(true);
        int units = wave.Units.Count;
        for (int i = 0; i < 3000 && wave.Units.Count == units; i++) StandIn.Frame();
        Assert.Equal(units - 1, wave.Units.Count);
    }

    [Fact]
    public void AQueenSquadPausedMidLaunchLaunchesTheRestOnResume()
    {
        Stage(0);
        hero.stopFire();
        hero.blockStartFire = true;
        QueenSquad queen = new GameObject("Queen").AddComponent<QueenSquad>();
        Wait(0.3f);
        // After 0.3 seconds the queen is held, and one second later fewer than unitsCount units
        // have launched. Once it is resumed, units seen over 100 frames are gathered in a set, so
        // a unit that later leaves the list still counts.
        queen.commandSquadPause(false);
        Wait(1f);
        Assert.True(queen.Units.Count < queen.unitsCount);
        queen.commandSquadPause(true);
        HashSet<GameObject> launched = new HashSet<GameObject>();
        for (int i = 0; i < 100; i++)
        {
            StandIn.Frame();
            launched.UnionWith(queen.Units);
        }
        Assert.Equal(queen.unitsCount, launched.Count);
    }

    [Fact]
    public void EachBlockadeRowHasTwoNormalShipsSideBySide()
    {
        Stage(2);
        hero.stopFire();
        hero.blockStartFire = true;
        BlockadeWave blockade = stage.GetComponent<BlockadeWave>();
        // After 1.3 seconds the third squad's 12 units are read as three rows of four in list
        // order. Each row must hold exactly two ships of type "normal" at adjacent positions.
        blockade.initWave(SquadBalance.Squads[2]);
        Wait(1.3f);
        Assert.Equal(12, blockade.Units.Count);
        for (int row = 0; row < 3; row++)
        {
            List<int> normal = new List<int>();
            for (int x = 0; x < 4; x++)
                if (blockade.Units[row * 4 + x].GetComponent<BlockShip>().Type == "normal") normal.Add(x);
            Assert.Equal(2, normal.Count);
            Assert.Equal(normal[0] + 1, normal[1]);
        }
    }

    // Wins the first stage with 500 scores over a mission saved with the old rating and hi score.
    MissionData Win(string oldRating, int oldHiScores, int totalUnits, int defeatedUnits)
    {
        // Each call reopens the stage, so it starts with a new save folder and a fresh GameMemory.
        // The mission's old rating, hi score, unit counts and scores of 500 are set before
        // stateSuccess, and one frame lets it apply them.
        Stage(0);
        Wait(2.1f);
        MissionData mission = Memory.GAME_MEMORY.getMission(0);
        mission.rating = oldRating;
        mission.hiScores = oldHiScores;
        stage.squadLink.sb.totalUnits = totalUnits;
        stage.squadLink.sb.defeatedUnits = defeatedUnits;
        stage.scores = 500;
        stage.stateSuccess(0f);
        StandIn.Frame();
        return mission;
    }

    [Fact]
    public void AWonStageKeepsTheBetterRatingAndHiScore()
    {
        // 65 of 100 does not beat the old A, so A stays. 500 beats 0, so the hi score is replaced
        // and flagged. currentMission advances to 1, and three seconds later the stats text and
        // rank are shown.
        MissionData mission = Win("A", 0, 100, 65);
        Assert.Equal("A", mission.rating);
        Assert.Equal(500, mission.hiScores);
        Assert.True(GameGraphics.STATE_SUCCESS.GetComponent<StageStats>().isHiScore);
        Assert.Equal(1, Memory.GAME_MEMORY.currentMission);
        Wait(3f);
        StageStats stats = GameGraphics.STATE_SUCCESS.GetComponent<StageStats>();
        Assert.Equal("Enemies defeated: 65 / 100\nScores: 500", stats.stats.text);
        Assert.True(stats.rank.gameObject.activeSelf);

        // 10 of 10 gives S, which beats C. 500 is below the old 900, so the hi score stays and is
        // not flagged.
        mission = Win("C", 900, 10, 10);
        Assert.Equal("S", mission.rating);
        Assert.Equal(900, mission.hiScores);
        Assert.False(GameGraphics.STATE_SUCCESS.GetComponent<StageStats>().isHiScore);
    }
}
