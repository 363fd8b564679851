/*
 * Spawns enemies from EnemySpawnZone at level 4 and difficulty 2, with the enemy template inside
 * an inactive holder so only its clones run. A walk-in zone spawns when the player touches its
 * collider, while an instant zone spawns by itself after about a second and then deactivates. In
 * both cases RandomMaster.currentEnemies tracks the count and enemyLimit caps it, and one assert
 * pins the stats a heavy spawn gets.
 */
using UnityEngine;
using Xunit;

// J10: spawn zones put enemies on a floor once the player can be reached.
public class J10EnemySpawnZone
{
    /// <summary>
    /// The player collider touched against zones, the inactive prefab holder and the Enemy-tagged
    /// template inside it.
    /// </summary>
    Collider player;
    GameObject prefabs, enemy;

    void Build()
    {
        Host.Reset();
        RandomMaster.level = 4; Difficulty.dif = 2; RandomMaster.currentEnemies = 0; RandomMaster.enemyLimit = 10;
        RandomMaster.reallyReady = true; RandomMaster.startTime = -1; RandomMaster.spooky = 0;
        EndRandomy.activated = true; NextLevelCont.extraSelect = 0;
        player = Host.Make("player", "Player").AddComponent<Collider>();
        prefabs = Host.Make("prefabs", active: false);
        enemy = Host.Make("enemy", "Enemy");
        enemy.AddComponent<Enemy>();
        enemy.transform.parent = prefabs.transform;
    }

    // Far from the player, so the spawned enemies stay out of range.
    EnemySpawnZone Zone(bool instant)
    {
        // Built inactive so the template and the instant flag are set before the zone wakes; all
        // five enemy slots point at the same template.
        EnemySpawnZone z = Host.Make("zone", active: false).AddComponent<EnemySpawnZone>();
        z.gameObject.AddComponent<Renderer>();
        z.gameObject.AddComponent<Collider>();
        z.transform.position = new Vector3(50, 0, 0);
        z.enemy = z.enemy2 = z.enemy3 = z.enemy4 = z.enemy5 = enemy;
        z.plasma = Host.Make("plasma");
        z.plasma.transform.parent = prefabs.transform;
        z.instantSpawn = instant;
        z.gameObject.SetActive(true);
        return z;
    }

    EnemySpawnZone WalkIn()
    {
        EnemySpawnZone z = Zone(false);
        Host.Frame();
        // The type flags are set after the first frame so only heavy is chosen, and 1.1 seconds
        // pass before the player touches the zone.
        z.heavy = true; z.flying = z.spooky = z.ghost = z.swarm = false;
        Host.Run(1.1f);
        Host.Touch(player, z.GetComponent<Collider>());
        Host.Frame();
        return z;
    }

    [Fact]
    public void WalkInSpawnsOneEnemyWithItsStatsUntilTheCap()
    {
        Build();
        EnemySpawnZone z = WalkIn();
        Assert.True(z.canReachPlayer);
        GameObject[] spawned = GameObject.FindGameObjectsWithTag("Enemy");
        Enemy e = Assert.Single(spawned).GetComponent<Enemy>();
        Assert.Equal(new Vector3(50, 0, 0), e.transform.position);
        // Expected heavy stats at level 4 and difficulty 2: health 8, accuracy 5, range 32,
        // distance 6, rates 1 and 2, speed 3, spawned at the zone's position.
        Assert.Equal((8f, 8f, 5f, 32f, 6f, 1f, 2f, 3f), (e.maxHealth, e.health, e.acc, e.range, e.distance, e.rateMin, e.rate, e.speed));
        Assert.Equal(1, RandomMaster.currentEnemies);

        // With the limit at 1 and one enemy already alive, a second zone spawns nothing.
        RandomMaster.enemyLimit = 1;
        WalkIn();
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.Equal(1, RandomMaster.currentEnemies);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void InstantZoneWaitsUntilThePlayerIsReachable()
    {
        Build();
        EnemySpawnZone z = Zone(true);
        // After 0.5 seconds nothing has spawned; by 1.5 seconds one enemy exists and the zone has
        // deactivated, and a further second adds none.
        Host.Run(0.5f);
        Assert.True(z.gameObject.activeSelf);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        Host.Run(1);
        Assert.False(z.gameObject.activeSelf);
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.Equal(1, RandomMaster.currentEnemies);
        Host.Run(1);
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
    }
}
