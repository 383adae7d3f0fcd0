using UnityEngine;
using Xunit;

public class SlipTests : Game
{
    [Fact]
    public void LevelEndSavesTheChargesLeftOfEveryBulletType()
    {
        string[] key = { "hyzd", "bgzd", "lszd", "sdzd" };
        Play();
        for (int type = 2; type <= 5; type++)
        {
            MenuControl.currentBBID = type;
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
