/*
 * Plays levels through typed commands and checks what a player would see. LevelGame gives the
 * shared helpers: paths to the panel and texts, x positions of sliding banners, a route into
 * survival on map 2, and Calm, which empties the arena. It also places enemies, bags and
 * shockwaves, waits on a condition, and counts the arrows on show. Each LevelTests case goes from
 * the menu into a level, lets time pass in waits and checks panels, scores, lives, saved settings
 * and counts of spawned objects. Most cases end by checking that no script threw.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What the level tests share: the level's parts, a quiet arena and things put in it.</summary>
public abstract class LevelGame : Game
{
    /// <summary>
    /// The trailing space lets "send " + Gui + a method name form a full command aimed at that
    /// object.
    /// </summary>
    protected const string Gui = "/PanelController/EZguiController ";

    protected static EZGUIControler Panel()
    {
        return Get<EZGUIControler>("/PanelController/EZguiController");
    }

    protected static string Text(string path)
    {
        return Get<SpriteText>(path).Text;
    }

    /// <summary>
    /// Panels and banners slide along x: the tests read 0 as shown, -20 as the panel hidden, and
    /// 100 as the shop hidden.
    /// </summary>
    protected static float X(string path)
    {
        return GameObject.Find(path).transform.position.x;
    }

    /// <summary>From the menu into survival on map 2 (level2, all eleven enemy kinds), with map 2 open.</summary>
    protected static PlayerCollision Survival2(params string[] onTheMap)
    {
        // Raising currentMaxLevel to 2 first lets the tap on map 2 be accepted; onTheMap commands,
        // such as turning on auto aim, run on the map screen before the start.
        MenuControl.currentMaxLevel = 2;
        Run("send MenuControl ClickSurvival", "send MapSelect TapMap2");
        Run(onTheMap);
        Run("send MapSelect StartSurvival");
        Assert.Equal("level2", Application.loadedLevelName);
        return Get<PlayerCollision>("Player");
    }

    /// <summary>Stops the enemy pawner and takes away what it has spawned; gives its enemy kinds.</summary>
    protected static Transform[] Calm()
    {
        GameObject pawner = GameObject.Find("EnemyPawner");
        enemyPawner one = pawner.GetComponent<enemyPawner>();
        // The map 1 level holds an enemyPawner and map 2's an enemyPawner2; the component's bool
        // test picks whichever is there.
        Transform[] kinds = one ? one.enemyKind : pawner.GetComponent<enemyPawner2>().enemyKind;
        // An inactive object gets no Update, so no new enemies are spawned.
        pawner.active = false;
        foreach (Collider c in UnityEngine.Object.FindObjectsOfType(typeof(Collider)))
            if (c.tag == "enemys" && !c.GetComponent<TowerLauncher>())
                UnityEngine.Object.DestroyImmediate(c.gameObject);
        return kinds;
    }

    /// <summary>Instantiates an enemy kind so that its first member stands at (x, 0, z); gives that member.</summary>
    protected static GameObject Enemy(Transform[] kinds, int kind, float x, float z)
    {
        Transform group = (Transform)UnityEngine.Object.Instantiate(kinds[kind], new Vector3(x + 1.2f, 0, z), Quaternion.identity);
        return group.GetComponentInChildren(typeof(Collider)).gameObject;
    }

    /// <summary>Drops item bag N (0 bluered .. 4 sandan, 5 paodan, 6 tank, 7 life) on the player.</summary>
    protected static void Bag(int bag)
    {
        Transform prefab = GameObject.Find("ItemPawner").GetComponent<ItemPawner>().itemBag[bag];
        UnityEngine.Object.Instantiate(prefab, GameObject.Find("Player").transform.position, Quaternion.identity);
    }

    protected static void Boom(Vector3 at)
    {
        UnityEngine.Object.Instantiate(Get<PlayerCollision>("Player").shockWave, at, Quaternion.identity);
    }

    /// <summary>Runs the game a tenth of a second at a time until the condition holds or the seconds run out.</summary>
    protected static bool Until(Func<bool> condition, float seconds)
    {
        // The condition is tested once more after the loop, so one met on the last step still
        // counts.
        for (float t = 0; t < seconds && !condition(); t += 0.1f)
            Run("wait 0.1");
        return condition();
    }

    /// <summary>Edge arrows on show.</summary>
    protected static int Arrows()
    {
        int n = 0;
        // Only enabled renderers count, since arrows stay in the scene but hide when not needed.
        foreach (MeshRenderer r in UnityEngine.Object.FindObjectsOfType(typeof(MeshRenderer)))
            if (r.name == "headArrow(Clone)" && r.enabled)
                n++;
        return n;
    }
}

/// <summary>
/// Each case starts from the fresh game made by Game's constructor.
/// </summary>
public class LevelTests : LevelGame
{
    [Fact]
    public void AdventureRankPlaysToItsTargetAndWins()
    {
        Run("send MenuControl Openopen", "send MenuControl ClickCircle", "send AutoAim Tap on", "send MapSelect TapRank1");
        PlayerCollision p = Get<PlayerCollision>("Player");
        float finalWave = -10;
        // Up to 140 half-second waits, 70 seconds in all, stopping as soon as the win panel is up;
        // FinalWave's highest x shows the final-wave banner slid into view.
        for (int i = 0; i < 140 && !p.isShowWin; i++)
        {
            Run("wait 0.5");
            finalWave = Math.Max(finalWave, X("/PanelController/FinalWave"));
        }
        Run("wait 0.1");
        Assert.True(p.isShowWin);
        Assert.True(finalWave >= -0.2f);
        Assert.Equal(p.totalScore, p.score);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, X("/PanelController/Panel"));
        Assert.Equal("WIN!", Text("/PanelController/Panel/State"));
        Assert.Equal("3", Get<UIStateToggleBtn>("/PanelController/Panel/WinBoard/Stars").StateName);
        Assert.Equal("Score:" + p.score, Text("/PanelController/Panel/WinBoard/ThisScore"));
        Assert.Matches("^Time:0'[0-9]+\"$", Text("/PanelController/Panel/WinBoard/ThisTime"));
        Assert.Equal("Gold:65", Text("/PanelController/Panel/WinBoard/ThisGold"));
        // Rank 1's units digit now holds 3 stars, and the tens digit went from 5 to 0, opening
        // rank 2.
        Assert.Equal(1555555503, MenuControl.rankLevel1);
        Assert.Equal("1555555503", Saved("cjyi"));
        // The total gold saved is 165: the 65 won here plus a starting 100, the same start that
        // gives 160 after 60 won in the survival test.
        Assert.Equal("165", Saved("zjb"));
        Assert.Equal("2", Saved("zdg"));
        Assert.Contains("UnlockAchievement 1347", PPY.calls);

        Run("send " + Gui + "Next");
        Assert.Equal("level1", Application.loadedLevelName);
        Assert.Equal(2, MapSelect.currentRank);
        Assert.Equal("1-2", Text("/PanelController/Rank"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, Host.exceptions);
    }

    [Fact]
    public void PanelButtonsRetryGoToTheMapAndOpenTheShop()
    {
        Play();
        Run("wait 3", "send " + Gui + "PauseGame", "send " + Gui + "Retry");
        Assert.Equal("level1", Application.loadedLevelName);
        // Retry reloads the level, so the level clock is back near zero and the pause's timeScale
        // of 0 is undone.
        Assert.True(Time.timeSinceLevelLoad < 0.1f);
        Assert.Equal(1, Time.timeScale);

        Run("send " + Gui + "PauseGame", "send " + Gui + "MainMenu");
        Assert.Equal("map", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
        // On the map, the shop sits at x 100 until OpenShop brings it to 0.
        Assert.Equal(100, X("Shop"));

        Run("send MapSelect TapRank1", "send " + Gui + "PauseGame", "send " + Gui + "OpenShop");
        Assert.Equal("map", Application.loadedLevelName);
        Assert.True(MenuControl.isShop);
        Assert.Equal(0, X("Shop"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, Host.exceptions);
    }

    [Fact]
    public void DeathPlaysOutThenTheLosePanelAndTheMap()
    {
        PlayerCollision p = Play();
        p.playerLife = 1;
        p.harmFromEnemy();
        Run("wait 0.1");
        Assert.True(p.chicken.GetComponent<Animation>().IsPlaying("die"));
        // Right after the fatal hit the die animation plays while the panel is still hidden at
        // -20. It appears after 2 more seconds, and the map loads between 8.8 and 9.1 seconds
        // after the hit.
        Assert.Equal(-20, X("/PanelController/Panel"));
        Run("wait 2");
        Assert.Equal(0, X("/PanelController/Panel"));
        Assert.Equal("LOSE", Text("/PanelController/Panel/State"));
        Assert.NotNull(GameObject.Find("/PanelController/Panel/ShopTip"));
        Assert.Null(GameObject.Find("/PanelController/Panel/WinBoard"));
        Run("wait 6.7");
        Assert.Equal("level1", Application.loadedLevelName);
        Run("wait 0.3");
        Assert.Equal("map", Application.loadedLevelName);
        Assert.Equal(0, Host.exceptions);
    }

    [Fact]
    public void SurvivalDeathShowsTheWaveAndSavesRecordsAndGold()
    {
        Run("send MenuControl Openopen");
        PlayerCollision p = Play("ClickSurvival", "StartSurvival");
        Calm();
        // Five quiet seconds before the fatal hit, plus the 2.3 afterwards, give the 7 seconds
        // shown as Time:0'7".
        Run("wait 5");
        p.score = 40;
        p.playerLife = 1;
        p.harmFromEnemy();
        Run("wait 2.3");
        Assert.Equal("Wave 1", Text("/PanelController/Rank"));
        Assert.Equal("Score:40", Text("/PanelController/Panel/WinBoard/ThisScore"));
        // A survival board shows time, score and gold but no stars.
        Assert.Equal("Time:0'7\"", Text("/PanelController/Panel/WinBoard/ThisTime"));
        Assert.Equal("Gold:60", Text("/PanelController/Panel/WinBoard/ThisGold"));
        Assert.Null(GameObject.Find("/PanelController/Panel/WinBoard/Stars"));
        Assert.Equal(160, MenuControl.playerTotalGold);
        Assert.Equal("160", Saved("zjb"));
        // The score and wave records and the gold total are kept, and the score goes to the
        // leaderboard through PPY.
        Assert.Equal("40", Saved("zgyi"));
        Assert.Equal("1", Saved("zhyi"));
        Assert.Contains("SetScore 40 scene1", PPY.calls);
        Assert.NotNull(GameObject.Find("/PanelController/Panel/NewHighScore"));
        Run("wait 7");
        Assert.Equal("map", Application.loadedLevelName);
        Assert.Equal(0, Host.exceptions);
    }

    [Fact]
    public void SurvivalWavesRaiseBannersAndBringTowersThatShoot()
    {
        PlayerCollision p = Survival2("send AutoAim Tap on");
        p.isNoDie = true;
        TowerLauncher tower = Get<TowerLauncher>("Towers");
        Assert.False(tower.collider.enabled);
        float wave = -10, huge = -10;
        // Up to 200 seconds of play in half-second steps, stopping once the tower's collider is
        // enabled; the Wave and HugeWave banners must each slide in at some point.
        for (int i = 0; i < 400 && !tower.collider.enabled; i++)
        {
            Run("wait 0.5");
            wave = Math.Max(wave, X("/PanelController/Wave"));
            huge = Math.Max(huge, X("/PanelController/HugeWave"));
        }
        Assert.True(wave >= -0.2f);
        Assert.True(huge >= -0.2f);
        // The tower arrives at wave 7, becomes visible and starts firing fireballs within half a
        // second.
        Assert.Equal(7, Panel().thisWave);
        Assert.True(tower.GetComponent<MeshRenderer>().enabled);
        Run("wait 0.5");
        Assert.True(Count("fireBall(Clone)") > 0);
        Assert.Equal(0, Host.exceptions);
    }

    [Fact]
    public void PauseComesFromTheButtonEscapeAndLeavingTheApp()
    {
        Play();
        // The panel button, the Escape key and the app pause message must each open the same pause
        // panel.
        foreach (string pause in new string[] { "send " + Gui + "PauseGame", "key Escape", "send " + Gui + "OnApplicationPause true" })
        {
            Run(pause);
            Assert.Equal(0, X("/PanelController/Panel"));
            Assert.Equal("PAUSE", Text("/PanelController/Panel/State"));
            Assert.Equal(0, Time.timeScale);
            float at = Time.timeSinceLevelLoad;
            Run("wait 1");
            // The stub clock grows by frame length times timeScale, so with timeScale 0 a second
            // of waiting leaves timeSinceLevelLoad unchanged.
            Assert.Equal(at, Time.timeSinceLevelLoad);
            Run("send " + Gui + "Continue");
            Assert.Equal(1, Time.timeScale);
            Assert.Equal(-20, X("/PanelController/Panel"));
        }
        Assert.Equal(0, Host.exceptions);
    }

    [Fact]
    public void HudFollowsScoreAndLives()
    {
        MenuControl.MaxLifeNum = 5;
        PlayerCollision p = Play();
        Calm();
        Assert.Equal(5, p.playerLife);
        // MaxLifeNum 5 gives exactly five hearts; heart6 and heart8 do not exist.
        Assert.NotNull(GameObject.Find("/PanelController/heart5"));
        Assert.Null(GameObject.Find("/PanelController/heart6"));
        Assert.Null(GameObject.Find("/PanelController/heart8"));
        p.score = 17;
        p.playerLife = 2;
        // About a third of a second lets the HUD refresh; only the first two hearts stay lit for 2
        // lives.
        Run("wait 0.34");
        Assert.Equal("17", Text("/PanelController/Score"));
        for (int i = 1; i <= 5; i++)
            Assert.Equal(i <= 2, Get<MeshRenderer>("/PanelController/heart" + i).enabled);
        Assert.Equal(0, Host.exceptions);
    }

    [Fact]
    public void BagsDropOnTheirTimersFlashAndExpire()
    {
        Play();
        Calm();
        string[] weapons = { "blueredBullet(Clone)", "fireBullet(Clone)", "waveBullet(Clone)", "greenBullet(Clone)", "sandanBullet(Clone)" };
        // GameObject.Find gives null for absent names, and the bool test picks the first weapon
        // bag found.
        Func<GameObject> weaponBag = () => Array.ConvertAll(weapons, GameObject.Find).FirstOrDefault(g => g);
        // The weapon bag drops between 42.9 and 43.1 seconds into the level, and the life bag
        // within the next 2 seconds.
        Run("wait 42.9");
        Assert.Null(weaponBag());
        Run("wait 0.2");
        GameObject bag = weaponBag();
        Assert.NotNull(bag);
        Assert.Equal(0, Count("lifeBag(Clone)"));
        Run("wait 2");
        Assert.Equal(1, Count("lifeBag(Clone)"));
        Run("wait 4.7");
        // The bag is still white at about 49.8 seconds, flashing by 50.3 and gone by 53.5.
        Assert.Equal(Color.white, bag.GetComponent<MeshRenderer>().material.color);
        Run("wait 0.5");
        Assert.NotEqual(Color.white, bag.GetComponent<MeshRenderer>().material.color);
        Run("wait 3.2");
        Assert.False(bag);
        Assert.Equal(0, Host.exceptions);
    }

    [Fact]
    public void PickupsChangeWeaponsGiveShellsTankModeAndLife()
    {
        PlayerCollision p = Play();
        Calm();
        Bag(1);
        Run("wait 0.6");
        // The fire bag replaces the basic shot on both guns.
        Assert.True(Count("fireShot(Clone)") >= 2);
        Assert.Equal(0, Count("basicShot(Clone)"));

        Bag(5);
        Run("wait 0.6");
        // The shell bag in turn replaces the fire weapon; paodan(Clone)0 is the name its shells
        // are given.
        Assert.True(Count("paodan(Clone)0") > 0);
        Assert.Equal(0, Count("fireShot(Clone)"));

        Bag(6);
        Run("wait 0.1");
        Assert.True(p.tank.active);
        Assert.False(p.chicken.active);
        p.harmFromEnemy();
        // In tank mode a hit costs no life, and the tank lasts more than 13.8 and less than 14.1
        // seconds.
        Assert.Equal(3, p.playerLife);
        Run("wait 13.7");
        Assert.True(p.tank.active);
        Run("wait 0.3");
        Assert.False(p.tank.active);
        Assert.True(p.chicken.active);

        p.playerLife = 2;
        Bag(7);
        Run("wait 0.1");
        Assert.Equal(3, p.playerLife);
        Bag(7);
        Run("wait 0.1");
        // A second life bag is still picked up, but life does not rise above 3.
        Assert.Equal(3, p.playerLife);
        Assert.Equal(0, Count("lifeBag(Clone)"));
        Assert.Equal(0, Host.exceptions);
    }

    [Fact]
    public void TouchCostsALifeThenInvincibilityFlashingAndSpeed()
    {
        PlayerCollision p = Play();
        Transform[] kinds = Calm();
        // A kind 0 enemy is placed 1.5 behind the player and takes one life within 0.8 seconds.
        Enemy(kinds, 0, 0, -1.5f);
        Run("wait 0.8");
        Assert.Equal(2, p.playerLife);
        p.harmFromEnemy();
        // A hit straight after that costs nothing while the player is invincible.
        Assert.Equal(2, p.playerLife);
        bool shown = false, hidden = false;
        // Eight checks about one frame apart must see the chicken both drawn and hidden.
        for (int i = 0; i < 8; i++)
        {
            Run("wait 0.034");
            shown |= p.chickenRender.enabled;
            hidden |= !p.chickenRender.enabled;
        }
        Assert.True(shown && hidden);
        float x = p.transform.position.x;
        Run("stick 1 0", "wait 0.5", "stick 0 0");
        // While flashing, half a second of full right stick moves the player 1.75, twice the
        // normal 0.875 measured once the flashing has stopped.
        Assert.Equal(1.75f, p.transform.position.x - x, 1);

        Run("wait 1.5");
        Assert.True(p.chickenRender.enabled);
        x = p.transform.position.x;
        Run("stick 1 0", "wait 0.5", "stick 0 0");
        Assert.Equal(0.875f, p.transform.position.x - x, 1);
        // Once the extra speed has ended, a hit costs a life again.
        p.harmFromEnemy();
        Assert.Equal(1, p.playerLife);
        Assert.Equal(0, Host.exceptions);
    }

    [Fact]
    public void AutoAimTurnsThePlayerToTheNearestEnemyInRange()
    {
        Run("send MenuControl ClickCircle", "send AutoAim Tap on", "send MapSelect TapRank1");
        PlayerCollision p = Get<PlayerCollision>("Player");
        Transform[] kinds = Calm();
        GameObject blue = Enemy(kinds, 0, 4, 0);
        Run("wait 0.3");
        // After 0.3 seconds the player still faces +z; the turn to +x comes only after the enemy,
        // which started at x 4, has walked in to x 2.4 or less.
        Assert.True(p.transform.forward.z > 0.99f);
        Assert.True(Until(() => p.transform.forward.x > 0.99f, 2));
        Assert.True(blue.transform.position.x <= 2.4f);
        Assert.Equal(0, Host.exceptions);
    }

    [Fact]
    public void EachEnemyKindChasesShowsItsArrowAndDiesOnceForItsPointsOrByLeaving()
    {
        PlayerCollision p = Survival2();
        p.isNoDie = true;
        Transform[] kinds = Calm();
        // The points paid for kinds 0, 2, 3, 8, 9 and 10; starts alternate between far ahead and
        // far to the right, so each enemy begins off screen and shows one arrow.
        int[] kind = { 0, 2, 3, 8, 9, 10 }, points = { 1, 5, 5, 20, 30, 50 };
        for (int i = 0; i < kind.Length; i++)
        {
            Vector3 start = i % 2 == 0 ? new Vector3(1, 0, 11.5f) : new Vector3(11.5f, 0, 1);
            GameObject e = Enemy(kinds, kind[i], start.x, start.z);
            Run("wait 0.4");
            // Being 0.1 closer than the start after 0.4 seconds shows the enemy chases the player.
            Assert.True((e.transform.position - p.transform.position).magnitude < start.magnitude - 0.1f, e.name);
            Assert.True(1 == Arrows(), e.name);
            int score = p.score;
            Boom(e.transform.position);
            Run("wait 0.1");
            Assert.Equal(score + points[i], p.score);
            // A second blast, if the enemy is still there, must add no more points: points come
            // once per death.
            if (e)
                Boom(e.transform.position);
            Run("wait 1");
            Assert.Equal(score + points[i], p.score);
            Assert.False(e, e.name);
            Assert.Equal(0, Arrows());
            GameObject leaving = Enemy(kinds, kind[i], start.x, start.z);
            Run("wait 0.2");
            // Moving the enemy far away makes it leave the arena. This removes it, pays its points
            // once more and hides its arrow.
            leaving.transform.position = new Vector3(0, 0, 16);
            Run("wait 0.1");
            Assert.False(leaving, e.name);
            Assert.Equal(score + 2 * points[i], p.score);
            Assert.True(0 == Arrows(), e.name);
        }
        Assert.Equal(0, Host.exceptions);
    }

    [Fact]
    public void YellowBombsRedFiresJianDrawsBladesLeiboStrikes()
    {
        PlayerCollision p = Survival2();
        Transform[] kinds = Calm();
        GameObject yellow = Enemy(kinds, 2, 1, -4);
        Run("wait 1.4");
        // Coming from behind, the yellow enemy is on screen, so it shows no arrow. It rushes and
        // blows up within 2 seconds, costing a life and paying its 5 points.
        Assert.Equal(0, Arrows());
        Assert.True(yellow.GetComponent<Animation>().IsPlaying("rush"));
        Run("wait 0.6");
        Assert.Equal(2, p.playerLife);
        Assert.Equal(5, p.score);

        p.isNoDie = true;
        GameObject red = Enemy(kinds, 8, 1, -7);
        Assert.True(Until(() => Count("fireBall(Clone)") > 0, 4));
        Boom(red.transform.position);
        Run("wait 0.1");

        GameObject jian = Enemy(kinds, 9, 1, -8);
        Run("wait 0.5");
        // Its blade effect stays off until it is hurt, then switches on.
        Assert.False(jian.GetComponent<enemyControllerBoss>().daoguang.active);
        jian.GetComponent<enemyControllerBoss>().bulletHarm(5);
        Run("wait 0.1");
        Assert.True(jian.GetComponent<enemyControllerBoss>().daoguang.active);
        Boom(jian.transform.position);
        Run("wait 0.1");

        Enemy(kinds, 10, 1, -8);
        // The leibo enemy has had 6 seconds when the stick moves the player right for half a
        // second. No ball exists yet; one appears within the next second, at the origin, away from
        // where the player now stands.
        Run("wait 5.5", "stick 1 0", "wait 0.5", "stick 0 0");
        Assert.Equal(0, Count("leiBall(Clone)"));
        Assert.True(Until(() => Count("leiBall(Clone)") > 0, 1));
        Assert.Equal(Vector3.zero, GameObject.Find("leiBall(Clone)").transform.position);
        Assert.True(p.transform.position.x > 0.5f);
        Assert.Equal(0, Host.exceptions);
    }

    [Fact]
    public void BulletsShellsMissilesAndExplosionsHit()
    {
        PlayerCollision p = Play();
        Transform[] kinds = Calm();
        GameObject blue = Enemy(kinds, 0, 0, 3);
        Run("wait 1");
        Assert.False(blue);
        Assert.Equal(1, p.score);

        Bag(5);
        Run("wait 1.5");
        Enemy(kinds, 3, 0, 5);
        Enemy(kinds, 0, 2.5f, 5);
        Run("wait 1.5");
        // The shells kill a kind 3 enemy (5 points) and a blue one (1 point), bringing the score
        // from 1 to 7.
        Assert.Equal(7, p.score);

        Bag(6);
        Run("wait 1.5", "send /Player/tank StartFire");
        // StartFire lights both muzzle flashes and launches missiles, which kill a blue enemy for
        // 8 points; StopFire puts the flashes out.
        Assert.True(Get<MeshRenderer>("/Player/tank/L_muzzleFlash").enabled);
        Assert.True(Get<MeshRenderer>("/Player/tank/R_muzzleFlash").enabled);
        Assert.True(Count("missile(Clone)") > 0);
        blue = Enemy(kinds, 0, 0, 4);
        Run("wait 0.3", "send /Player/tank StopFire");
        Assert.False(blue);
        Assert.Equal(8, p.score);
        Assert.False(Get<MeshRenderer>("/Player/tank/L_muzzleFlash").enabled);
        Assert.False(Get<MeshRenderer>("/Player/tank/R_muzzleFlash").enabled);

        TowerLauncher tower = Get<TowerLauncher>("Towers");
        tower.setTowerActive(10, 30);
        GameObject near = Enemy(kinds, 0, 5, 2), far = Enemy(kinds, 0, -5, 4);
        Boom(new Vector3(5, 0, 3));
        Run("wait 0.3");
        Assert.False(tower.collider.enabled);
        Assert.False(near);
        Assert.True(far);
        // The blast at (5, 0, 3) kills the near enemy but not the one at x -5, and ends the tower:
        // 8 plus 1 plus the tower's 70 gives 79.
        Assert.Equal(79, p.score);
        Assert.Equal(0, Host.exceptions);
    }

    [Fact]
    public void ALevelEndUsesOneBulletCharge()
    {
        MenuControl.currentBBID = 1;
        MenuControl.currentBRNum = 2;
        PlayerCollision p = Play();
        Run("wait 0.5");
        Assert.True(Count("blueredShot(Clone)") > 0);
        p.isToTarget = true;
        Run("wait 3");
        Assert.Equal("WIN!", Text("/PanelController/Panel/State"));
        // A win spends one of the two bluered charges and saves 1 under both keys.
        Assert.Equal(1, MenuControl.currentBRNum);
        Assert.Equal("1", Saved("hlzd"));
        Assert.Equal("1", Saved("jbzd"));

        Run("send " + Gui + "Next");
        p = Get<PlayerCollision>("Player");
        p.playerLife = 1;
        p.harmFromEnemy();
        Run("wait 0.1");
        Assert.Equal(0, MenuControl.currentBRNum);
        // Losing the next level spends the last charge, and the weapon falls back to ID 0.
        Assert.Equal(0, MenuControl.currentBBID);
        Assert.Equal("0", Saved("hlzd"));
        Assert.Equal("0", Saved("jbzd"));
        Assert.Equal(0, Host.exceptions);
    }

    [Fact]
    public void PooledBulletGetsAFreshLifetimeOnReuse()
    {
        Play();
        GameObject prefab = Get<AutoFire>("/Player/chicken/leftGunCube").bullet[1];
        Vector3 far = new Vector3(-20, 0, -20);
        GameObject first = Spawner.Spawn(prefab, far, Quaternion.identity);
        // Spawner.Destroy only deactivates the object, so the next Spawn of that prefab hands back
        // the same one.
        Spawner.Destroy(first);
        Assert.False(first.active);
        Run("wait 1");

        GameObject again = Spawner.Spawn(prefab, far, Quaternion.identity);
        Assert.Same(first, again);
        Run("wait 0.3");
        // The object is still active 0.3 seconds after reuse, though its first spawn was over a
        // second earlier, and inactive by 0.5 seconds.
        Assert.True(again.active);
        Run("wait 0.2");
        Assert.False(again.active);
    }

    [Fact]
    public void BagWeaponShotsRunOutBackToTheShopWeapon()
    {
        MenuControl.currentBBID = 4;
        Play();
        Run("wait 0.5");
        Assert.True(Count("greenShot(Clone)") > 0);
        foreach (string gun in new string[] { "leftGunCube", "rightGunCube" })
            Get<AutoFire>("/Player/chicken/" + gun).changeWeapon(2, 3);
        Run("wait 0.3");
        Assert.True(Count("fireShot(Clone)") > 0);
        Run("wait 1.5");
        Assert.Equal(0, Count("fireShot(Clone)"));
        Assert.True(Count("greenShot(Clone)") > 0);
    }

    [Fact]
    public void TowerAwardsItsPointsOnceWhenItsLifeRunsOut()
    {
        PlayerCollision col = Play();
        TowerLauncher tower = Get<TowerLauncher>("Towers");
        int before = col.score;
        tower.setTowerActive(20, 100);
        tower.paodanHarm();
        // The first hit leaves the score as it was; the third ends the tower, pays 70 once and
        // turns off its collider.
        Assert.Equal(before, col.score);
        tower.paodanHarm();
        tower.paodanHarm();
        Assert.Equal(before + 70, col.score);
        Assert.False(tower.collider.enabled);
    }

    [Fact]
    public void DisabledControlIgnoresTheStick()
    {
        Play();
        Transform player = GameObject.Find("Player").transform;
        Control control = player.GetComponent<Control>();
        control.DisableButton();
        Run("stick 1 0", "wait 1");
        // With the buttons disabled, a full second of stick leaves the player at x 0.
        Assert.Equal(0, player.position.x, 3);
        control.OnableButton();
        Run("wait 1");
        // Once enabled, the same held stick moves it 1.75 in one second, facing yaw 90 (+x), the
        // normal speed seen in the touch test.
        Assert.Equal(1.75f, player.position.x, 1);
        Assert.Equal(90, player.eulerAngles.y, 1);
    }
}
