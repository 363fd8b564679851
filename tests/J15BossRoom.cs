/*
 * Sets up a boss room with a trigger, a boss, a door, six hidden turrets held by BossBaby and two
 * live turrets, then plays one fight. Shoot stands in for a player bullet: it touches a
 * Bullet-tagged collider to a turret and runs a frame. The test sets BossTrigger.bossHp just above
 * each threshold, so a single hit crosses it. After each crossing it checks the turrets, the
 * flames and the door.
 */
using UnityEngine;
using Xunit;

// J15: the boss room. Entering starts the fight; every turret hit lowers the boss health.
public class J15BossRoom
{
    GameObject prefabs;

    /// <summary>
    /// Templates go under the inactive prefabs holder, which keeps them out of tag counts such as
    /// the empty TurretShot check before the fight.
    /// </summary>
    GameObject Prefab(string name, string tag)
    {
        GameObject g = Host.Make(name, tag);
        g.transform.parent = prefabs.transform;
        return g;
    }

    EnemyTurret Turret(int hp)
    {
        EnemyTurret t = Host.Make<EnemyTurret>("turret");
        t.gameObject.AddComponent<Collider>();
        t.hp = hp;
        t.bullet = Prefab("shot", "TurretShot");
        t.explosion = Prefab("boom", "Boom");
        return t;
    }

    void Shoot(EnemyTurret t)
    {
        Host.Touch(Host.Make("bullet", "Bullet").AddComponent<Collider>(), t.GetComponent<Collider>());
        Host.Frame();
    }

    [Fact]
    public void FightStartsTurretsWearTheBossDownAndTheDoorOpens()
    {
        Host.Reset();
        // These static counters carry over between tests; they are set here so the hit rewards
        // below come out exact.
        CanvasCont.multi = 1; CanvasCont.golds = 0; Perks.multi = 1; CanvasCont.hitMarkTimer = 0;
        prefabs = Host.Make("prefabs", active: false);
        Collider player = Host.Make("player", "Player").AddComponent<Collider>();
        GameObject room = Host.Make("room");
        room.AddComponent<AudioSource>();
        room.AddComponent<BossTrigger>();
        Boss boss = Host.Make<Boss>("boss");
        boss.explode = Prefab("bigBoom", "BigBoom");
        GameObject door = boss.door = Host.Make("door");
        BossBaby baby = Host.Make<BossBaby>("baby");
        EnemyTurret[] group = new EnemyTurret[6];
        for (int i = 0; i < 6; i++) group[i] = Turret(1);
        (baby.turret3, baby.turret4, baby.turret5) = (group[0].gameObject, group[1].gameObject, group[2].gameObject);
        (baby.turret6, baby.turret7, baby.turret8) = (group[3].gameObject, group[4].gameObject, group[5].gameObject);
        EnemyTurret first = Turret(2), second = Turret(10);
        ParticleSystem fire = Host.Make<ParticleSystem>("fire");
        fire.gameObject.AddComponent<BossFlames>().hp = 60;
        Host.Run(3);
        // Before anyone enters, no fight is running and the boss is at 100.
        Assert.Equal((0, 100), (BossTrigger.boss, BossTrigger.bossHp));
        Assert.True(door.activeSelf);
        Assert.All(group, t => Assert.False(t.gameObject.activeSelf));
        Assert.Empty(GameObject.FindGameObjectsWithTag("TurretShot"));

        Host.Touch(player, room.AddComponent<Collider>());
        // The turrets start shooting some time after entry; 2.1 s is enough for the first
        // TurretShot to appear.
        Host.Run(2.1f);
        Assert.Equal(1, BossTrigger.boss);
        Assert.Equal(1, room.GetComponent<AudioSource>().playCount);
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("TurretShot"));

        Shoot(first);
        // One hit takes a point from both the turret (2 to 1) and the boss (100 to 99).
        Assert.Equal((99, 1), (BossTrigger.bossHp, first.hp));
        Assert.Equal((2, 2, 0.1f), (CanvasCont.multi, CanvasCont.golds, CanvasCont.hitMarkTimer));

        // From 81, the next hit drops the boss to 80 and destroys the turret at 1 hp; this wakes
        // turret3 to turret5 only.
        BossTrigger.bossHp = 81;
        Shoot(first);
        // Unity's overloaded == treats a destroyed object as null.
        Assert.True(first == null);
        Assert.Single(GameObject.FindGameObjectsWithTag("Boom"));
        Assert.Equal(new[] { true, true, true, false, false, false }, System.Array.ConvertAll(group, t => t.gameObject.activeSelf));

        // Going from 51 to 50 wakes the remaining turrets and starts the flames emitting.
        BossTrigger.bossHp = 51;
        Shoot(second);
        Assert.Equal(50, BossTrigger.bossHp);
        Assert.All(group, t => Assert.True(t.gameObject.activeSelf));
        Assert.True(fire.enableEmission);

        // The last point kills the boss: it is destroyed, one BigBoom appears, the door hides and
        // the flames stop.
        BossTrigger.bossHp = 1;
        Shoot(second);
        Host.Frame();
        Assert.True(boss == null);
        Assert.Single(GameObject.FindGameObjectsWithTag("BigBoom"));
        Assert.False(door.activeSelf);
        Assert.False(fire.enableEmission);
        Assert.Empty(Host.Errors);
    }
}
