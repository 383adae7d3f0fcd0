/*
 * Tests the level's rule methods by calling them directly, instead of playing frames until the
 * rule happens. Each test first sets the fields a rule reads, such as lives, gold, rank words,
 * score totals and weapon IDs. It then calls the rule (the star and gold reckoning, the win and
 * death panels, the pawn-rate bands, the item pawner's drop) and checks the result. Elapsed time
 * is faked by moving Time.levelStart back. Random outcomes are fixed by searching for a seed that
 * gives the wanted roll. The private pawnRate is read by reflection.
 */
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LevelRuleTests : LevelGame
{
    [Fact]
    public void StarsAndGoldFollowLivesLostAndTime()
    {
        PlayerCollision p = Play();
        EZGUIControler gui = Panel();
        gui.thisBasicGold = 200;
        gui.thisBestTime = 60;
        Func<int, int, float, string> honor = (maxLife, life, seconds) =>
        {
            MenuControl.MaxLifeNum = maxLife;
            p.playerLife = life;
            // Moving the level start back makes Time.timeSinceLevelLoad read exactly these seconds
            // without running any frames.
            Time.levelStart = Time.clock - seconds;
            int gold = MenuControl.playerTotalGold;
            gui.CaculateGoldHonor();
            return gui.thisStar.StateName + " " + (MenuControl.playerTotalGold - gold);
        };
        // With best time 60 and 3 lives, losing one life still gives two stars at 70 s but only
        // one at 70.1 s. With 4 lives, 2 left gives two stars and 1 left gives one. The gold added
        // is 260, 220 or 200 for three, two or one star.
        Assert.Equal("3 260", honor(3, 3, 500));
        Assert.Equal("2 220", honor(3, 2, 70));
        Assert.Equal("1 200", honor(3, 2, 70.1f));
        Assert.Equal("2 220", honor(4, 2, 10));
        Assert.Equal("1 200", honor(4, 1, 10));
    }

    [Fact]
    public void RankWordsHoldOneDigitPerRank()
    {
        Play();
        EZGUIControler gui = Panel();
        // Rank r reads the digit worth 10 to the power r-1, so in 5321 rank 1 gives 1 and rank 3
        // gives 3; rank 0 also gives 1. ChangeRankState(5321, 2, 3) rewrites the tens digit,
        // giving 5331.
        Assert.Equal(3, gui.CallRankState(5321, 3));
        Assert.Equal(1, gui.CallRankState(5321, 1));
        Assert.Equal(1, gui.CallRankState(5321, 0));
        Assert.Equal(5331, gui.ChangeRankState(5321, 2, 3));
        Assert.Equal(1555555500, gui.ChangeRankState(1555555550, 2, 0));
    }

    [Fact]
    public void AWinKeepsTheBestStarsAndUnlocksTheNextRankAndMap()
    {
        PlayerCollision p = Play();
        EZGUIControler gui = Panel();
        MapSelect.currentRank = 4;
        MenuControl.rankLevel1 = 1555552100;
        // Rank 4 is the thousands digit, so 2 becomes 3 stars, and the digit above it (rank 5)
        // goes from 5 to 0, which opens that rank with no stars.
        gui.showWin();
        Assert.Equal(1555503100, MenuControl.rankLevel1);

        p.playerLife = 1;
        // A one-life win on rank 4 leaves its 3 stars in place, since only a better result
        // replaces the stored digit.
        gui.showWin();
        Assert.Equal(1555503100, MenuControl.rankLevel1);
        MapSelect.currentRank = 3;
        gui.showWin();
        Assert.Equal(1555503200, MenuControl.rankLevel1);
        Assert.Equal(1, MenuControl.currentMaxLevel);

        MapSelect.currentRank = 9;
        p.playerLife = 3;
        MenuControl.rankLevel1 = 1055555555;
        // Winning rank 9 of map 1 sets its digit from 0 to 3, raises currentMaxLevel to 2 and
        // opens rank 1 of map 2 (units digit 0). Both values are also saved encrypted. The second
        // win leaves map 2's word as it was.
        gui.showWin();
        Assert.Equal(1355555555, MenuControl.rankLevel1);
        Assert.Equal(2, MenuControl.currentMaxLevel);
        Assert.Equal(1555555550, MenuControl.rankLevel2);
        Assert.Equal("1555555550", Saved("cjer"));
        Assert.Equal("2", Saved("cjs"));
        gui.showWin();
        Assert.Equal(1555555550, MenuControl.rankLevel2);
    }

    [Fact]
    public void SurvivalGoldDependsOnMapAndAutoAim()
    {
        PlayerCollision p = Play("ClickSurvival", "StartSurvival");
        EZGUIControler gui = Panel();
        p.score = 1000;
        gui.thisWave = 10;
        // Each map pays 100 more than the one before, and auto aim pays 90 less: map 1 gives 1320
        // without it and 1230 with it, and map 3 gives 1520 and 1430.
        int[] gold = { 1320, 1230, 1420, 1330, 1520, 1430 };
        for (int i = 0; i < 6; i++)
        {
            MapSelect.mapID = i / 2 + 1;
            MapSelect.isAutoAim = i % 2 == 1;
            int before = MenuControl.playerTotalGold;
            IEnumerator dead = gui.showDead();
            // Draining the coroutine by hand runs every step at once, so its waits cost no frames.
            while (dead.MoveNext()) { }
            Assert.Equal(before + gold[i], MenuControl.playerTotalGold);
            Assert.Equal("Gold:" + gold[i], gui.thisGold.Text);
        }
    }

    static float PawnRate(object pawner)
    {
        return (float)pawner.GetType().GetField("pawnRate", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pawner);
    }

    [Fact]
    public void AdventurePawnersPaceByScoreBandsAndRaiseTheTargetOnce()
    {
        PlayerCollision p = Play();
        enemyPawner one = Get<enemyPawner>("EnemyPawner");
        Func<int, float> rate = total => { p.totalScore = total; one.ChangePawnRate(); return PawnRate(one); };
        // On map 1 the rate is 3 up to a total of 5, 2 from 6 to 25, 1 from 26 to 45, and 100
        // above 45.
        Assert.Equal(new float[] { 3, 2, 2, 1, 1, 100 }, new float[] { rate(5), rate(6), rate(25), rate(26), rate(45), rate(46) });
        p.currentBlueNumber = 100;
        Func<int, int, bool> target = (score, total) =>
        {
            // The flag is cleared before each call, so the result shows only what this one Update
            // set.
            p.isToTarget = false;
            p.score = score;
            p.totalScore = total;
            one.Update();
            return p.isToTarget;
        };
        // The target is raised at score and total 46 but not at 45. It is also not raised when the
        // total (47) runs ahead of the score, or outside adventure mode.
        Assert.True(target(46, 46));
        Assert.False(target(45, 45));
        Assert.False(target(46, 47));
        MenuControl.isAdventure = false;
        Assert.False(target(46, 46));

        MenuControl.isAdventure = true;
        // Opens map 2 by hand, then goes from the level panel to the menu and into map 2, rank 1.
        MenuControl.rankLevel2 = 1555555550;
        MenuControl.currentMaxLevel = 2;
        Run("send " + Gui + "MainMenu", "send MapSelect TapMap2", "send MapSelect TapRank1");
        Assert.Equal("level2", Application.loadedLevelName);
        p = Get<PlayerCollision>("Player");
        enemyPawner2 two = Get<enemyPawner2>("EnemyPawner");
        rate = total => { p.totalScore = total; two.ChangePawnRate(); return PawnRate(two); };
        // Map 2's bands are 3 up to 15, 1 from 16 to 30, 2 from 31 to 75, 0.8 from 76 to 120, and
        // 100 above 120; its target is raised at 121 and not at 120.
        Assert.Equal(new float[] { 3, 1, 1, 2, 2, 0.8f, 0.8f, 100 },
            new float[] { rate(15), rate(16), rate(30), rate(31), rate(75), rate(76), rate(120), rate(121) });
        p.currentBlueNumber = 100;
        p.score = p.totalScore = 120;
        two.Update();
        Assert.False(p.isToTarget);
        p.score = p.totalScore = 121;
        two.Update();
        Assert.True(p.isToTarget);
    }

    static int SeedGiving(float above, float upTo)
    {
        // Returns the first System.Random seed whose third draw lies above above and at or below
        // upTo; the test then gives that seed to UnityEngine.Random before the pawner's Update.
        for (int seed = 0; ; seed++)
        {
            System.Random rng = new System.Random(seed);
            rng.NextDouble();
            rng.NextDouble();
            float value = (float)rng.NextDouble();
            if (value > above && value <= upTo)
                return seed;
        }
    }

    [Fact]
    public void EarlyWeaponBagAvoidsTheWeaponHeld()
    {
        Play();
        string[] bag = { "blueredBullet(Clone)", "fireBullet(Clone)", "waveBullet(Clone)" };
        // Each case pairs a held weapon ID with a roll band and the one bag expected. With ID 0,
        // the bands above 0.6, 0.3 to 0.6, and 0.3 or less drop bluered, fire and wave. IDs 1, 2
        // and 3, in those same bands, drop fire, wave and bluered.
        int[] held = { 0, 0, 0, 1, 2, 3 }, dropped = { 0, 1, 2, 1, 2, 0 };
        float[] above = { 0.6f, 0.3f, -1, 0.6f, 0.3f, -1 }, upTo = { 1, 0.6f, 0.3f, 1, 0.6f, 0.3f };
        for (int i = 0; i < 6; i++)
        {
            MenuControl.currentBBID = held[i];
            // Retry reloads the level with the new weapon ID and clears bags left by the case
            // before.
            Run("send " + Gui + "Retry");
            // Places the update 44 seconds into the level, when the early weapon roll is due.
            Time.levelStart = Time.clock - 44;
            UnityEngine.Random.seed = SeedGiving(above[i], upTo[i]);
            Get<ItemPawner>("ItemPawner").Update();
            Time.levelStart = Time.clock;
            for (int b = 0; b < 3; b++)
                Assert.Equal(b == dropped[i] ? 1 : 0, Count(bag[b]));
        }
    }

    [Fact]
    public void LevelEndSavesTheChargesLeftOfEveryBulletType()
    {
        string[] key = { "hyzd", "bgzd", "lszd", "sdzd" };
        Play();
        for (int type = 2; type <= 5; type++)
        {
            MenuControl.currentBBID = type;
            // Each of types 2 to 5 is held in turn with all four charge counts at 5. Losing the
            // last life ends the level, and the held type's key must read 4, showing one charge
            // was used.
            MenuControl.currentFireNum = MenuControl.currentWaveNum = MenuControl.currentGreenNum = MenuControl.currentSandanNum = 5;
            Host.Load("level1");
            Run("wait 0.1");
            PlayerCollision col = Get<PlayerCollision>("Player");
            col.playerLife = 1;
            col.harmFromEnemy();
            Run("wait 0.1");
            Assert.Equal("4", Saved(key[type - 2]));
        }
    }

    [Fact]
    public void LateWeaponRollBelowOneFifthDropsTheGreenBag()
    {
        Play();
        GameObject.Find("EnemyPawner").active = false;
        int seed = 0;
        // Replays the draws in the order the test expects the pawner to make them, two ranges and
        // then the weapon roll, until that roll is under 0.2.
        for (; ; seed++)
        {
            UnityEngine.Random.seed = seed;
            UnityEngine.Random.Range(2f, 3f);
            UnityEngine.Random.Range(1f, 1.5f);
            if (UnityEngine.Random.value < 0.2f)
                break;
        }
        Time.levelStart = Time.clock - 60;
        UnityEngine.Random.seed = seed;
        Get<ItemPawner>("ItemPawner").Update();
        Assert.Equal(1, Count("greenBullet(Clone)"));

        // With weapon ID 4 held, the same roll must drop sandan instead of green.
        MenuControl.currentBBID = 4;
        Host.Load("level1");
        Host.Frame();
        Time.levelStart = Time.clock - 60;
        UnityEngine.Random.seed = seed;
        Get<ItemPawner>("ItemPawner").Update();
        Assert.Equal(0, Count("greenBullet(Clone)"));
        Assert.Equal(1, Count("sandanBullet(Clone)"));
    }
}
