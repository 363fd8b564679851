/*
 * Builds an enemy template with its shot, drops, health bar and smoke under an inactive holder,
 * then spawns clones and drives them with Host time, bullets and explosions. Build sets the perk,
 * upgrade and score statics to fixed values so the damage, payout and score asserts have known
 * inputs. The first test follows a zone-spawned enemy from chase and fire through two bullet hits
 * to death and its payouts; the second checks stun and burn timing and the health cards chosen by
 * extraSelect on a normal enemy and a guardian.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

// J11: an enemy chases and shoots, takes bullet and explosion damage, is stunned and burnt, and pays out on death.
public class J11Enemy
{
    /// <summary>
    /// prefabs holds every template; enemyPrefab is cloned by Spawn or by a zone.
    /// </summary>
    GameObject prefabs, enemyPrefab;

    // Prefabs live under an inactive holder, so they never run but their clones do.
    void Build()
    {
        Host.Reset();
        RandomMaster.level = 4; Difficulty.dif = 2; RandomMaster.currentEnemies = 0; RandomMaster.enemyLimit = 10;
        NextLevelCont.extraSelect = 0; Perks.stunTime = 0; Perks.burning = 0; Perks.multi = 1; Perks.ammo = 5;
        Perks.leech = 2; Perks.grenadeDrop = 100; Perks.damage = 0; UpgradePan.damage = 0; Perks.headBonusTime = 0;
        Perks.homingBullet = 0; Perks.bounces = 0; BonusCont.timer = 0; RobotMakerPan.t1 = 0; Armoury.damage = 3;
        CanvasCont.multi = 1; CanvasCont.score = 0; CanvasCont.hp = 50; CanvasCont.focusKills = 0; SlowMo.slowJuice = 1;
        Gun.ammo = 0; Gun.grenades = 0; RandomMaster.enemyObjective = 1; StatPanel.kills = 0; StatPanel.elimEnem = 0;
        StatPanel.elimGuards = 0; MenuTest.enemies = 0; MenuTest.guardians = 0;
        CurrentMission.active = true; CurrentMission.target = 4; CurrentMission.current = 0;
        Host.Make("player", "Player").AddComponent<Collider>();
        prefabs = Host.Make("prefabs", active: false);

        // The shot template carries the EnemyShot tag, which the tests search for to tell whether
        // an enemy has fired.
        GameObject shot = Host.Make("shot", "EnemyShot", parent: prefabs);
        shot.AddComponent<AudioSource>();
        EnemyBullet eb = shot.AddComponent<EnemyBullet>();
        eb.bullet = Host.Make("glow", parent: shot);
        eb.bullet.AddComponent<Renderer>();
        eb.rocket = Host.Make("rocket", parent: shot);
        eb.trail = Host.Make("trail", parent: shot);

        enemyPrefab = Host.Make("enemy", "Enemy", parent: prefabs);
        enemyPrefab.AddComponent<Collider>();
        enemyPrefab.AddComponent<NavMeshAgent>();
        Enemy en = enemyPrefab.AddComponent<Enemy>();
        en.bullet = shot;
        en.muzzle = Host.Make("muzzle", parent: enemyPrefab).transform;
        en.drops = new[] { Host.Make("parts", "Parts", parent: prefabs) };
        GameObject canvas = Host.Make("canvas", parent: enemyPrefab);
        canvas.AddComponent<GraphicRaycaster>();
        canvas.AddComponent<EnemyCanvas>();
        Host.Make("bar", parent: canvas).AddComponent<Slider>();
        GameObject smoke = Host.Make("smoke", parent: enemyPrefab);
        smoke.AddComponent<ParticleSystem>();
        smoke.AddComponent<EnemyLowHealthParticles>().dividedBy = 2;
    }

    /// <summary>
    /// Clones the template at x = 10 and overrides its stats so range 20, distance 2 and rates of
    /// 0.5 apply regardless of the template.
    /// </summary>
    Enemy Spawn(float maxHealth, float speed)
    {
        Enemy e = Object.Instantiate(enemyPrefab, new Vector3(10, 0, 0), Quaternion.identity).GetComponent<Enemy>();
        e.maxHealth = maxHealth; e.range = 20; e.distance = 2; e.speed = speed; e.rateMin = 0.5f; e.rate = 0.5f;
        return e;
    }

    /// <summary>
    /// The tag is set and a frame run so the shot is live before it touches the enemy; the frame
    /// after the touch lets the hit take effect.
    /// </summary>
    void Hit(Enemy e, string tag, Component shot)
    {
        shot.gameObject.tag = tag;
        Host.Frame();
        Host.Touch(shot.gameObject.AddComponent<Collider>(), e.GetComponent<Collider>());
        Host.Frame();
    }

    /// <summary>
    /// Each bullet gets its own glow, light and spark template; stun marks it as a stunning shot.
    /// </summary>
    Bullet Bullet(bool stun = false)
    {
        Bullet b = Host.Make<Bullet>("bullet");
        b.bullet = Host.Make("glow", parent: b.gameObject);
        b.bullet.AddComponent<Renderer>();
        b.light = Host.Make("light", parent: b.gameObject).AddComponent<Light>();
        b.hit = Host.Make("spark", parent: prefabs);
        b.stun = stun;
        return b;
    }

    [Fact]
    public void SpawnedEnemyChasesShootsAndPaysOutOnDeath()
    {
        Build();
        EnemySpawnZone zone = Host.Make("zone", parent: prefabs).AddComponent<EnemySpawnZone>();
        zone.transform.position = new Vector3(30, 0, 0);
        zone.enemy = enemyPrefab;
        zone.plasma = Host.Make("plasma", parent: prefabs);
        // StandardBoi spawns the enemy at once at the zone's x = 30, with no walk-in.
        zone.StandardBoi();
        Enemy e = GameObject.FindGameObjectWithTag("Enemy").GetComponent<Enemy>();
        e.objective = true;
        Slider bar = e.GetComponentInChildren<Slider>();
        Host.Run(1);
        // After one second the standard enemy has 4 health, has moved from x 30 to about 25 and
        // has not fired.
        Assert.Equal(4, e.health);
        Assert.Equal(25, e.transform.position.x, 1);
        Assert.Empty(GameObject.FindGameObjectsWithTag("EnemyShot"));
        Host.Run(5);
        // Five seconds later it stands at about x 8 and has fired shots with accuracy 3 heading
        // toward negative x.
        Assert.Equal(8, e.transform.position.x, 2);
        GameObject[] shots = GameObject.FindGameObjectsWithTag("EnemyShot");
        Assert.NotEmpty(shots);
        Assert.Equal(3, shots[0].GetComponent<EnemyBullet>().acc);
        Assert.True(shots[0].transform.forward.x < -0.9f);
        // The health bar stays hidden until the enemy takes damage.
        Assert.False(bar.gameObject.activeSelf);

        Hit(e, "Bullet", Bullet());
        // The first bullet takes health from 4 to 1, sets the hit marker to 0.1, shows the bar and
        // turns on the smoke emission.
        Assert.Equal(1, e.health);
        Assert.Equal(0.1f, CanvasCont.hitMarkTimer);
        Assert.True(bar.gameObject.activeSelf);
        Assert.True(e.GetComponentInChildren<ParticleSystem>().enableEmission);

        Hit(e, "Bullet", Bullet());
        // The second hit kills it; the null comparison holds because Unity treats a destroyed
        // object as null.
        Assert.True(e == null);
        Assert.Equal(0, RandomMaster.currentEnemies);
        Assert.Equal(1, StatPanel.kills);
        // Expected payouts: multi 3, score 12, ammo 5, hp 52, one grenade, one focus kill, the
        // objective count down to 0, one Parts drop, and progress 1 on mission target 4.
        Assert.Equal(3, CanvasCont.multi);
        Assert.Equal(12, CanvasCont.score);
        Assert.Equal((5, 52, 1, 1, 0), (Gun.ammo, CanvasCont.hp, Gun.grenades, CanvasCont.focusKills, RandomMaster.enemyObjective));
        Assert.Single(GameObject.FindGameObjectsWithTag("Parts"));
        Assert.Equal((1, 0, 1), (MenuTest.enemies, MenuTest.guardians, CurrentMission.current));
        Assert.Equal(1, PlayerPrefs.GetInt("elimEnem"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void StunnedBurningEnemyNeitherMovesNorFiresAndHealthCardsApply()
    {
        Build();
        // extraSelect 6 doubles the maxHealth of 5 to 10.
        NextLevelCont.extraSelect = 6;
        Perks.stunTime = 2; Perks.burning = 1; Perks.expodeBurn = 1; Perks.burnDamage = 4;
        Enemy e = Spawn(5, 1);
        Host.Frame();
        Assert.Equal((10f, 10f), (e.maxHealth, e.health));
        Hit(e, "Bullet", Bullet(stun: true));
        // A stunning hit with stunTime 2 holds it: 1.9 seconds later it has not moved or fired,
        // while the bullet and burning bring health from 10 to about 3.
        Vector3 at = e.transform.position;
        Host.Run(1.9f);
        Assert.Equal(at, e.transform.position);
        Assert.Empty(GameObject.FindGameObjectsWithTag("EnemyShot"));
        Assert.InRange(e.health, 2.9f, 3.1f);
        // After another second it moves toward negative x and fires again.
        Host.Run(1);
        Assert.True(e.transform.position.x < at.x);
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("EnemyShot"));

        // extraSelect 7 halves the guardian's health of 10 to 5.
        NextLevelCont.extraSelect = 7;
        Enemy guardian = Spawn(10, 0);
        guardian.gameObject.AddComponent<EnemyFCont>();
        // Target 8 on floor 4 lets the guardian's death count toward the mission.
        CurrentMission.target = 8; CurrentMission.floorGoal = 4;
        UpgradePan.explodeDam = 3; Perks.explodeDamage = 0;
        Host.Frame();
        Assert.Equal(5, guardian.health);
        // An explosion with explodeDam 3 leaves about 2 health, and the guardian dies within 0.6
        // seconds with no further hit; it counts as a guardian, not an enemy, saved as 1 under
        // "elimGuard".
        Hit(guardian, "Explosion", Host.Make<ExplosionEffect>("blast"));
        Assert.InRange(guardian.health, 1.9f, 2f);
        Host.Run(0.6f);
        Assert.True(guardian == null);
        Assert.Equal((0, 1, 1, 0), (MenuTest.enemies, MenuTest.guardians, CurrentMission.current, RandomMaster.currentEnemies));
        Assert.Equal(1, PlayerPrefs.GetInt("elimGuard"));
        Assert.Empty(Host.Errors);
    }
}
