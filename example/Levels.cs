// The three level scenes: the player, cameras, towers, the HUD and panels, the spawners and every
// prefab they instantiate, with plain placeholder values tuned only so that the game plays.
using System;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Prefab builds an unparented object with the given components, tags it and adds a collider
    /// only when radius is positive, so the radius of 0 passed for particle, explosion, headArrow
    /// and both fireballs leaves them with no collider. It passes the object to Host.Prefab before
    /// returning it.
    /// </summary>
    static GameObject Prefab(string name, string tag, float radius, params Type[] types)
    {
        GameObject g = Obj(name, null, types);
        g.tag = tag;
        if (radius > 0)
            g.AddComponent<BoxCollider>().radius = radius;
        Host.Prefab(g);
        return g;
    }

    /// <summary>
    /// Only the gravity flag is set: item bags get gravity, while shells, missiles and most enemies
    /// get a body without it.
    /// </summary>
    static Rigidbody Body(GameObject g, bool gravity)
    {
        Rigidbody body = g.AddComponent<Rigidbody>();
        body.useGravity = gravity;
        return body;
    }

    /// <summary>
    /// Every sound the level assigns is one of these clips, with only a name and a length set.
    /// </summary>
    static AudioClip Clip(string name, float length)
    {
        AudioClip clip = new AudioClip();
        clip.name = name;
        clip.length = length;
        return clip;
    }

    /// <summary>
    /// Every enemy gets the "enemys" tag, which the towers share, plus a CapsuleCollider, an
    /// Animation and its controller type. The body flag decides whether a gravity-free Rigidbody is
    /// added; yellow enemies are built without one.
    /// </summary>
    static GameObject Enemy(string name, Type controller, bool body)
    {
        GameObject g = new GameObject(name, typeof(CapsuleCollider), typeof(Animation), controller);
        g.tag = "enemys";
        if (body)
            Body(g, false);
        return g;
    }

    /// <summary>
    /// Parents the members under a new root at the origin and lays them out in rows of three, 1.2
    /// apart, starting at x = -1.2. For member 4, x = 4 % 3 * 1.2 - 1.2 = 0 and z = 4 / 3 * 1.2 =
    /// 1.2, since i / 3 is integer division. Only the root goes to Host.Prefab; the members go with
    /// it as children.
    /// </summary>
    static Transform Group(string name, params GameObject[] members)
    {
        GameObject root = Obj(name, null);
        for (int i = 0; i < members.Length; i++)
        {
            members[i].transform.parent = root.transform;
            members[i].transform.position = new Vector3(i % 3 * 1.2f - 1.2f, 0, i / 3 * 1.2f);
        }
        Host.Prefab(root);
        return root.transform;
    }

    /// <summary>
    /// Builds one level scene. Map 1 gets one tower, enemyPawner and 9 enemy kinds; any other map
    /// gets two towers, enemyPawner2 and 11 kinds, so maps 2 and 3 build the same scene.
    /// </summary>
    static void Level(int map)
    {
        // The shared effect and projectile prefabs come first because the player, towers, enemies
        // and items all take references to them. The one particle prefab serves every hit, death
        // and pickup effect.
        Transform particle = Prefab("particle", "Untagged", 0).transform;
        Transform explosion = Prefab("explosion", "Untagged", 0, typeof(Explosion)).transform;
        GameObject headIcon = Prefab("headArrow", "Untagged", 0, typeof(MeshRenderer));
        GameObject fireBall = Prefab("fireBall", "Untagged", 0, typeof(RedFireBall));
        // The moving fireball lives 3 seconds with a 0.3 radius and keeps the class's default
        // speed. Towers and red enemies fire it.
        RedFireBall moving = fireBall.GetComponent<RedFireBall>();
        moving.lifeTime = 3;
        moving.radius = 0.3f;
        moving.explosionPrefab = particle.gameObject;
        GameObject leiBall = Prefab("leiBall", "Untagged", 0, typeof(RedFireBall));
        // leiBall uses the same component with speed 0, so it stays where it appears, and its
        // radius is larger at 0.8.
        RedFireBall standing = leiBall.GetComponent<RedFireBall>();
        standing.speed = 0;
        standing.radius = 0.8f;
        standing.explosionPrefab = particle.gameObject;

        // MainCamera sits 20 above the origin and is turned 90 degrees about x to look straight
        // down. GUICamera sits 10 back and is not rotated.
        Cam("MainCamera", new Vector3(0, 20, 0), Quaternion.Euler(90, 0, 0));
        Cam("GUICamera", new Vector3(0, 0, -10), Quaternion.identity);

        // The chicken child carries the Animation that AnimationController looks up with
        // GetComponentInChildren. Its SkinnedMeshRenderer is later handed to PlayerCollision.
        GameObject player = Obj("Player", null, typeof(CharacterController), typeof(PlayerCollision), typeof(Control), typeof(AnimationController), typeof(AudioSource));
        player.tag = "Player";
        player.GetComponent<CharacterController>().radius = 0.4f;
        GameObject chicken = Obj("chicken", player.transform, typeof(Animation), typeof(SkinnedMeshRenderer));
        // This order must match the weapon numbers AutoFire indexes bullet by: 0 basic, 1 bluered,
        // 2 fire, 3 wave, 4 green, 5 sandan. Harm follows the same index, so fireShot (i = 2) gets
        // harmDegree 3.
        string[] shots = { "basicShot", "blueredShot", "fireShot", "waveShot", "greenShot", "sandanShot" };
        GameObject[] bullets = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            bullets[i] = Prefab(shots[i], "bullet", 0.2f, typeof(SimpleBullet));
            bullets[i].GetComponent<SimpleBullet>().harmDegree = new int[] { 1, 2, 3, 2, 4, 3 }[i];
        }
        // Two guns sit at x = -0.3 and 0.3, 0.3 forward. Both share the same six-prefab array, so
        // they always fire the same weapon type.
        foreach (string gun in new string[] { "leftGunCube", "rightGunCube" })
            Obj(gun, chicken.transform, new Vector3(gun == "leftGunCube" ? -0.3f : 0.3f, 0, 0.3f), typeof(AutoFire)).GetComponent<AutoFire>().bullet = bullets;
        // The launcher is turned -90 degrees about y, and paodanLauncher spawns each shell with
        // the launcher's rotation, so shells leave along this turned forward.
        GameObject paodanCube = Obj("paodanCube", chicken.transform, typeof(paodanLauncher));
        paodanCube.transform.rotation = Quaternion.Euler(0, -90, 0);
        // The shell prefab gets a 0.3 collider and a gravity-free body. It flies at speed 6 and
        // uses the shared explosion.
        GameObject shell = Prefab("paodan", "bullet", 0.3f, typeof(SimplePaodan));
        Body(shell, false);
        shell.GetComponent<SimplePaodan>().speed = 6;
        shell.GetComponent<SimplePaodan>().explosion = explosion;
        paodanCube.GetComponent<paodanLauncher>().paodan = shell;

        // The tank hangs under the player with its two muzzle flashes. The missile prefab is its
        // launcher's only projectile. The whole tank is deactivated with its children, so the
        // level starts with only the chicken active.
        GameObject tank = Obj("tank", player.transform, typeof(MeshRenderer), typeof(MissileLauncher));
        tank.tag = "tankBox";
        Obj("L_muzzleFlash", tank.transform, typeof(MeshRenderer));
        Obj("R_muzzleFlash", tank.transform, typeof(MeshRenderer));
        GameObject missile = Prefab("missile", "bullet", 0.5f, typeof(PaodanMissile));
        missile.GetComponent<PaodanMissile>().explosion = explosion;
        tank.GetComponent<MissileLauncher>().projectile = new Rigidbody[] { Body(missile, false) };
        tank.SetActiveRecursively(false);

        // One particle prefab covers hit, death and weapon-pickup effects. The life pickup instead
        // uses a live ParticleEmitter on a child of the player. Five sounds share one 1-second
        // clip, and the win clip is 2 seconds. Score and blue count start at 0 in every level.
        PlayerCollision col = player.GetComponent<PlayerCollision>();
        col.hitParticlePlayer = col.dieParticlePlayer = col.eatWeaParticle = particle;
        col.eatLifeParticle = Obj("lifeParticle", player.transform, typeof(ParticleEmitter)).GetComponent<ParticleEmitter>();
        col.hurtSound = col.dieSound = col.bagEatSound = col.tankSound = col.enSound = Clip("sound", 1);
        col.winSound = Clip("win", 2);
        col.chicken = chicken;
        col.tank = tank;
        col.chickenRender = chicken.GetComponent<SkinnedMeshRenderer>();
        col.tankRender = tank.GetComponent<MeshRenderer>();
        col.shockWave = explosion;
        col.totalScore = 0;
        col.currentBlueNumber = 0;

        // On map 1 there is one tower at (5, 0, 4). Other maps add Towers2 at (-5, 0, 4). Each
        // tower is tagged as an enemy and fires the moving fireball prefab.
        string[] towers = map == 1 ? new string[] { "Towers" } : new string[] { "Towers", "Towers2" };
        foreach (string name in towers)
        {
            GameObject tower = Obj(name, null, new Vector3(name == "Towers" ? 5 : -5, 0, 4), typeof(MeshRenderer), typeof(BoxCollider), typeof(TowerLauncher));
            tower.tag = "enemys";
            tower.GetComponent<TowerLauncher>().fireBall = fireBall;
        }

        // HUD objects hang under PanelController. heartObject and heart are parallel arrays, so
        // index i names the same heart's object and renderer.
        GameObject panel = Obj("PanelController", null);
        EZGUIControler gui = Obj("EZguiController", panel.transform, typeof(EZGUIControler)).GetComponent<EZGUIControler>();
        gui.scoreNumber = Label("Score", panel.transform, "");
        gui.CurrentRank = Label("Rank", panel.transform, "");
        gui.heartObject = new GameObject[8];
        gui.heart = new MeshRenderer[8];
        for (int i = 0; i < 8; i++)
        {
            gui.heartObject[i] = Obj("heart" + (i + 1), panel.transform, typeof(MeshRenderer));
            gui.heart[i] = gui.heartObject[i].GetComponent<MeshRenderer>();
        }
        // The Panel is placed at x = -20, and every child built with Obj and no position takes
        // that position. The state label, buttons, win board and its star, score, time and gold
        // entries all start there.
        gui.panelTr = Obj("Panel", panel.transform, new Vector3(-20, 0, 0)).transform;
        gui.CurrentState = Label("State", gui.panelTr, "");
        gui.nextIcon = Obj("Next", gui.panelTr);
        gui.continueIcon = Obj("Continue", gui.panelTr);
        gui.shopIcon = Obj("Shop", gui.panelTr);
        gui.shopTip = Label("ShopTip", gui.panelTr, "Get better weapons in the shop").gameObject;
        gui.winBoard = Obj("WinBoard", gui.panelTr);
        gui.thisStar = Obj("Stars", gui.winBoard.transform, typeof(UIStateToggleBtn)).GetComponent<UIStateToggleBtn>();
        gui.thisScore = Label("ThisScore", gui.winBoard.transform, "");
        gui.thisTime = Label("ThisTime", gui.winBoard.transform, "");
        gui.thisGold = Label("ThisGold", gui.winBoard.transform, "");
        // The record label and the shop tip are deactivated here, so they start hidden until the
        // game's scripts turn them on.
        gui.newHighScore = Label("NewHighScore", gui.panelTr, "New record!").transform;
        gui.newHighScore.gameObject.SetActiveRecursively(false);
        gui.shopTip.SetActiveRecursively(false);
        // The wave banners sit at the panel root's origin, except Clear, which is moved to x =
        // -10.
        gui.finalWave = Label("FinalWave", panel.transform, "FINAL WAVE").transform;
        gui.hugeWave = Label("HugeWave", panel.transform, "HUGE WAVE").transform;
        gui.Wave = Label("Wave", panel.transform, "WAVE").transform;
        gui.Clear = Label("Clear", panel.transform, "CLEAR").transform;
        gui.Clear.position = new Vector3(-10, 0, 0);
        gui.missionPC = Obj("Mission", panel.transform).transform;

        Transform[] kinds = EnemyKinds(map, particle, headIcon, fireBall, leiBall);
        // Five spawn points lie on a circle of radius 9, 72 degrees apart. Point 1 is (0, 0, 9)
        // rotated 72 degrees about y, about (8.56, 0, 2.78).
        Transform[] points = new Transform[5];
        for (int i = 0; i < 5; i++)
            points[i] = Obj("pawnPoint" + i, null, Quaternion.Euler(0, 72 * i, 0) * new Vector3(0, 0, 9)).transform;
        // Both pawner types get the same points and kinds. The kinds array holds 9 entries on map
        // 1 and 11 otherwise.
        if (map == 1)
        {
            enemyPawner pawner = Obj("EnemyPawner", null, typeof(enemyPawner)).GetComponent<enemyPawner>();
            pawner.pawnPoint = points;
            pawner.enemyKind = kinds;
        }
        else
        {
            enemyPawner2 pawner = Obj("EnemyPawner", null, typeof(enemyPawner2)).GetComponent<enemyPawner2>();
            pawner.pawnPoint = points;
            pawner.enemyKind = kinds;
        }

        // The first five bags are tagged weaponItem. The last three take their tag by i - 5, so
        // tankBag (i = 6) gets "tankItem". Bags get gravity so they fall, and their itemBag index
        // matches this name order.
        string[] bags = { "blueredBullet", "fireBullet", "waveBullet", "greenBullet", "sandanBullet", "paodanBag", "tankBag", "lifeBag" };
        ItemPawner items = Obj("ItemPawner", null, typeof(ItemPawner)).GetComponent<ItemPawner>();
        items.itemBag = new Transform[8];
        for (int i = 0; i < 8; i++)
        {
            GameObject bag = Prefab(bags[i], i < 5 ? "weaponItem" : new string[] { "paodanItem", "tankItem", "lifeItem" }[i - 5], 0.5f, typeof(MeshRenderer), typeof(ItemControl));
            Body(bag, true);
            bag.GetComponent<ItemControl>().destroyWave = particle;
            items.itemBag[i] = bag.transform;
        }
    }

    /// <summary>
    /// Returns the wave groups by index. blue, yellow and purple are factories because several
    /// groups need their own fresh instances. Red, jian and leibo are built once, since each
    /// appears in exactly one group.
    /// </summary>
    static Transform[] EnemyKinds(int map, Transform particle, GameObject headIcon, GameObject fireBall, GameObject leiBall)
    {
        // Blue enemies differ only by the name passed in, which becomes the object's name.
        Func<string, GameObject> blue = name =>
        {
            GameObject g = Enemy(name, typeof(enemyController), true);
            enemyController c = g.GetComponent<enemyController>();
            c.headIcon = headIcon;
            c.dieParticleBlue = particle;
            return g;
        };
        // Yellow enemies are the only kind built without a Rigidbody. They carry speed, bomb and
        // radius tuning.
        Func<GameObject> yellow = () =>
        {
            GameObject g = Enemy("yellowEnemy", typeof(enemyControllerYellow), false);
            enemyControllerYellow c = g.GetComponent<enemyControllerYellow>();
            c.headIcon = headIcon;
            c.dieParticleYellow = c.yellowHitParticle = particle;
            c.enemySpeed = 1.5f;
            c.bombReady = 1;
            c.destroyTime = 0.5f;
            c.bombHitRidus = 1.5f;
            c.radius = 0.6f;
            return g;
        };
        // Purple enemies use enemyControllerGreen and take 4 life.
        Func<GameObject> purple = () =>
        {
            GameObject g = Enemy("purpleEnemy", typeof(enemyControllerGreen), true);
            enemyControllerGreen c = g.GetComponent<enemyControllerGreen>();
            c.headIcon = headIcon;
            c.enemyHitParticle = c.dieParticleBlue = particle;
            c.enemyLife = 4;
            return g;
        };
        // The red enemy fires the moving fireball from a child point 0.6 along z, once per second,
        // with separateDis 4.
        GameObject red = Enemy("redEnemy", typeof(enemyControllerRed), true);
        enemyControllerRed redC = red.GetComponent<enemyControllerRed>();
        redC.headIcon = headIcon;
        redC.redHitParticle = redC.dieParticleBlue = particle;
        redC.fireBall = fireBall.transform;
        redC.fireBallPoint = Obj("firePoint", red.transform, new Vector3(0, 0, 0.6f)).transform;
        redC.fireRate = 1;
        redC.separateDis = 4;

        // Indices 0 to 8 are the same on every map. The array is 11 long only beyond map 1, where
        // the early return is skipped and slots 9 and 10 are filled.
        Transform[] kinds = new Transform[map == 1 ? 9 : 11];
        kinds[0] = Group("blue1", blue("blueEnemy(2)"));
        kinds[1] = Group("blue3", blue("blueEnemy(3)"), blue("blueEnemy(3)"), blue("blueEnemy(3)"));
        kinds[2] = Group("yellow1", yellow());
        kinds[3] = Group("purple1", purple());
        kinds[4] = Group("blue5", blue("blueEnemy(4)"), blue("blueEnemy(4)"), blue("blueEnemy(4)"), blue("blueEnemy(4)"), blue("blueEnemy(4)"));
        kinds[5] = Group("blue3yellow", blue("blueEnemy(3)"), blue("blueEnemy(3)"), blue("blueEnemy(3)"), yellow());
        kinds[6] = Group("blue3purple", blue("blueEnemy(3)"), blue("blueEnemy(3)"), blue("blueEnemy(3)"), purple());
        kinds[7] = Group("blue7", blue("blueEnemy(4)"), blue("blueEnemy(4)"), blue("blueEnemy(4)"), blue("blueEnemy(4)"), blue("blueEnemy(4)"), blue("blueEnemy(4)"), blue("blueEnemy(4)"));
        kinds[8] = Group("red1", red);
        if (map == 1)
            return kinds;
        // The jian enemy uses the boss controller with an empty daoguang child.
        GameObject jian = Enemy("jianEnemy", typeof(enemyControllerBoss), true);
        enemyControllerBoss jianC = jian.GetComponent<enemyControllerBoss>();
        jianC.headIcon = headIcon;
        jianC.redHitParticle = jianC.dieParticleBlue = particle;
        jianC.daoguang = Obj("daoguang", jian.transform);
        kinds[9] = Group("jian1", jian);
        // The leibo enemy fires the standing leiBall and uses a ParticleEmitter on itself as
        // leiqiu.
        GameObject leibo = Enemy("leiboEnemy", typeof(enemyControllerLeibo), true);
        enemyControllerLeibo leiboC = leibo.GetComponent<enemyControllerLeibo>();
        leiboC.headIcon = headIcon;
        leiboC.redHitParticle = leiboC.dieParticleBlue = particle;
        leiboC.leiBall = leiBall.transform;
        leiboC.leiqiu = leibo.AddComponent<ParticleEmitter>();
        leiboC.separateDis = 5;
        leiboC.fireAnimationSpeed = 1;
        kinds[10] = Group("leibo1", leibo);
        return kinds;
    }
}
