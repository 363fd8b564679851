/*
 * Drives EnemyFSpawner with a guardian template that carries EnemyFCont, a bonus drop and a sky
 * laser spawn point, all under an inactive holder. The spawner waits until DistanceToEnd drops,
 * spawns at its own position, and the guardian then reports its health and distance to CanvasCont
 * for the HUD boss bar. The second test checks that level 11 brings two guardians and that a set
 * CanvasCont.enemyF blocks spawning.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// J13: a guardian appears near the exit, feeds the HUD boss bar, calls down sky lasers and drops its bonus.
public class J13Guardian
{
    GameObject prefabs;

    /// <summary>
    /// Takes the level and sets the distance to 100, at which no guardian spawns until a test
    /// lowers it.
    /// </summary>
    EnemyFSpawner Build(int level)
    {
        Host.Reset();
        RandomMaster.level = level; RandomMaster.reallyReady = true; DistanceToEnd.distanceToEnd = 100;
        CanvasCont.enemyF = false; CanvasCont.enemyFHealth = 0; NextLevelCont.extraSelect = 0; MenuTest.guardians = 0;
        Host.Make("player", "Player");
        prefabs = Host.Make("prefabs", active: false);

        GameObject sky = Host.Make("skyLaser", "SkyLaser", parent: prefabs);
        sky.AddComponent<AudioSource>();
        SkyLaser s = sky.AddComponent<SkyLaser>();
        s.sound = new AudioClip();
        s.laser = Host.Make("beam", parent: sky);
        s.light = Host.Make("light", parent: sky).AddComponent<Light>();
        s.projector = Host.Make("warning", parent: sky);

        GameObject guardian = Host.Make("guardian", "Enemy", parent: prefabs);
        Enemy e = guardian.AddComponent<Enemy>();
        e.maxHealth = 50; e.range = 5;
        guardian.AddComponent<EnemyFCont>().bonusDrop = Host.Make("bonus", "Bonus", parent: prefabs);
        Host.Make("skyPoint", parent: guardian).AddComponent<SkyLaserSpawnPoint>().laser = sky;

        EnemyFSpawner spawner = Host.Make<EnemyFSpawner>("spawner");
        spawner.gameObject.AddComponent<Renderer>();
        spawner.transform.position = new Vector3(10, 0, 0);
        spawner.enemyF = new List<GameObject> { guardian };
        return spawner;
    }

    [Fact]
    public void GuardianNearExitFeedsBossBarStrikesAndDropsBonus()
    {
        Build(4);
        // Eleven seconds at distance 100 spawn nothing; at 20 one guardian appears on the next
        // frame at the spawner's position.
        Host.Run(11);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        DistanceToEnd.distanceToEnd = 20;
        Host.Frame();
        Enemy e = Assert.Single(GameObject.FindGameObjectsWithTag("Enemy")).GetComponent<Enemy>();
        Assert.Equal(new Vector3(10, 0, 0), e.transform.position);
        Host.Run(1.1f);
        // After 1.1 seconds the HUD holds health 50 of 50 and a distance of 10, from the spawner
        // at x 10 to the player.
        Assert.Equal((50f, 50f, 10), (CanvasCont.enemyFHealth, CanvasCont.enemyFMaxHealth, CanvasCont.distanceToEnemyF));

        GameObject sky = null;
        // Steps up to 2600 frames until a SkyLaser-tagged object exists, so the test does not rest
        // on the exact frame of the first strike.
        for (int i = 0; i < 2600 && sky == null; i++)
        {
            Host.Frame();
            sky = GameObject.FindGameObjectWithTag("SkyLaser");
        }
        SkyLaser s = sky.GetComponent<SkyLaser>();
        Host.Frame();
        // The warning projector shows first; within 3 seconds the beam is on with one sound
        // played, and about 6 seconds later both are off.
        Assert.False(s.laser.activeSelf);
        Assert.True(s.projector.activeSelf);
        Host.Run(3);
        Assert.True(s.laser.activeSelf);
        Assert.Single(sky.GetComponent<AudioSource>().playedOneShots);
        Host.Run(6.1f);
        Assert.False(s.laser.activeSelf);
        Assert.False(s.projector.activeSelf);

        // Health 0 destroys the guardian on the next frame, drops one Bonus, zeroes the HUD health
        // and counts one guardian.
        e.health = 0;
        Host.Frame();
        Assert.True(e == null);
        Assert.Single(GameObject.FindGameObjectsWithTag("Bonus"));
        Assert.Equal((0f, 1), (CanvasCont.enemyFHealth, MenuTest.guardians));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AboveLevelTenTwoGuardiansComeButNotWhileOneIsUp()
    {
        Build(11);
        DistanceToEnd.distanceToEnd = 20;
        // At level 11, 10.1 seconds at distance 20 bring two guardians.
        Host.Run(10.1f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);

        EnemyFSpawner other = Build(11);
        DistanceToEnd.distanceToEnd = 20;
        // With a guardian already flagged on the HUD, the fresh spawner spawns nothing and its
        // spawned flag stays false.
        CanvasCont.enemyF = true;
        Host.Run(10.1f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.False(other.spawned);
    }
}
