/*
 * Exercises the player's Gun with every perk, bonus and upgrade static pinned by Build, so fire
 * rate, heat and damage are predictable. The bullet and hit templates sit under an inactive
 * parent, so tag searches count only live copies, and the gun fires clones of that bullet. Tests
 * hold or press keys through Host, advance frames or seconds, and read statics on Gun, Armoury and
 * CanvasCont: ammo, heat, the selected gun, its damage and the on-screen message.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J25: the player's gun fires bullets at its rate with ammo, heat and overheat; keys switch guns; bullets carry
// their damage and ricochet; a weapon pickup swaps the gun.
public class J25Shooting
{
    Gun gun;
    GameObject prefabs, wall;

    /// <summary>
    /// Unity does not find inactive objects by tag, so this counts fired bullets only.
    /// </summary>
    static int Bullets() => GameObject.FindGameObjectsWithTag("Bullet").Length;

    void Build()
    {
        Host.Reset();
        Armoury.primary = 1;
        Armoury.secondary = 2;
        Perks.gunDam = 1;
        Perks.damage = 2;
        Perks.gunRate = Perks.heat = Perks.nocturnal = 0;
        Perks.cool = 0;
        Perks.crit = Perks.explode = Perks.stunChance = Perks.bounces = Perks.homingBullet = 0;
        Perks.headBonusTime = 0;
        UpgradePan.damage = 1;
        UpgradePan.explosive = 0;
        RobotMakerPan.t1 = RobotMakerPan.t2 = RobotMakerPan.t3 = 0;
        BonusCont.timer = 0;
        RandomMaster.powerOut = 100;
        RandomMaster.spooky = 0;
        PauseCan.pause = 0;
        SlowMo.slowJuice = 0;
        CanvasCont.carryFuelCell = false;
        CanvasCont.stunned = 0;
        CanvasCont.noAmmoMessage = null;
        HubCanvas.challenge = false;
        // Starting from ten rounds and zero heat makes the counts below direct: three shots in a
        // second leave 7 rounds.
        Gun.ammo = 10;
        Gun.heat = 0;
        Gun.grenades = 0;

        // Created inactive so that the bullet and hit templates under it are never live
        // themselves.
        prefabs = Host.Make("prefabs", active: false);
        GameObject b = Host.Make("bullet", "Bullet");
        b.transform.parent = prefabs.transform;
        b.AddComponent<Collider>();
        Bullet bullet = b.AddComponent<Bullet>();
        bullet.light = b.AddComponent<Light>();
        bullet.bullet = Host.Make<Renderer>("glow").gameObject;
        bullet.bullet.transform.parent = b.transform;
        bullet.hit = Host.Make("hit", "Hit");
        bullet.hit.transform.parent = prefabs.transform;

        GameObject g = Host.Make("gun", active: false);
        g.AddComponent<AudioSource>();
        g.AddComponent<LineRenderer>();
        gun = g.AddComponent<Gun>();
        gun.bullet = b;
        gun.pamps = new System.Collections.Generic.List<AudioClip> { new AudioClip() };
        gun.fireFrom = g.transform;
        gun.fpsCam = Host.Make<Camera>("cam");
        gun.scope = Host.Make<Camera>("scope");
        gun.flashLight = Host.Make<Light>("torch");
        gun.fuelCell = Host.Make("cell");
        gun.stem = g.AddComponent<ParticleSystem>();
        gun.spark = gun.electricShock = gun.stem;
        // Activated only after every reference is set, so the gun's start-up code sees all of
        // them.
        g.SetActive(true);
        wall = Host.Make("wall", "Wall");
        wall.AddComponent<Collider>();
    }

    [Fact]
    public void HoldingFireShootsAtTheRateUntilOverheatedOrEmpty()
    {
        Build();
        Host.Hold(KeyCode.Mouse0);
        Host.Run(1f);
        Assert.Equal(1, Armoury.gun);
        Assert.Equal(8, Armoury.damage);
        // One second of holding gives 3 bullets. Each carries 11 damage: the gun's 8 plus the 2
        // and 1 that the bonus test spells out.
        Assert.Equal(3, Bullets());
        Assert.Equal(7, Gun.ammo);
        Assert.InRange(Gun.heat, 25.9f, 26.1f);
        Assert.Equal(11, GameObject.FindGameObjectWithTag("Bullet").GetComponent<Bullet>().damage);

        // From 95 heat, one more shot (ammo 6) overheats the gun. For the next 4 seconds nothing
        // fires and the message reads OVERHEATED; within half a second after that the lock clears
        // and firing resumes at ammo 5.
        Gun.heat = 95;
        Host.Frames(3);
        Assert.Equal(6, Gun.ammo);
        Assert.True(gun.overheat);
        Host.Run(4f);
        Assert.Equal("OVERHEATED", CanvasCont.noAmmoMessage);
        Assert.Equal(1, Gun.over);
        Assert.Equal(6, Gun.ammo);
        Host.Run(0.5f);
        Assert.Equal(0, Gun.over);
        Assert.Equal(5, Gun.ammo);

        // With no rounds left, holding fire posts NO AMMO with a 0.5 second timer.
        Gun.ammo = 0;
        Host.Run(0.5f);
        Assert.Equal("NO AMMO", CanvasCont.noAmmoMessage);
        Assert.Equal(0.5f, CanvasCont.noAmmoTimer);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void KeysSwitchGunsAndAPickupSwapsIt()
    {
        Build();
        // Key 2 selects the secondary, gun 2 with 26 damage, and key 1 returns to the primary.
        Host.Press(KeyCode.Alpha2);
        Host.Frame();
        Assert.Equal(2, Armoury.gun);
        Assert.Equal(26, Armoury.damage);
        Host.Press(KeyCode.Alpha1);
        Host.Frame();
        Assert.Equal(1, Armoury.gun);

        GameObject player = Host.Make("player", "Player");
        GameObject p = Host.Make("pickup", active: false);
        p.AddComponent<Collider>();
        GunPickup pickup = p.AddComponent<GunPickup>();
        pickup.gunNumber = 3;
        pickup.canvas = Host.Make<Text>("prompt").gameObject;
        pickup.canvas.transform.parent = p.transform;
        p.SetActive(true);
        // Pressing E before the player touches the pickup does nothing.
        Host.Press(KeyCode.E);
        Host.Frame();
        Assert.Equal(1, Armoury.gun);
        Host.Touch(p.GetComponent<Collider>(), player.AddComponent<Collider>());
        Host.Frame();
        Assert.True(pickup.canvas.activeSelf);
        Assert.Equal("Press E to pick up weapon", pickup.canvas.GetComponent<Text>().text);
        // Inside the trigger, E swaps in gun 3 with damage 5 and removes the pickup, which Unity's
        // bool check on a destroyed object reports as false.
        Host.Press(KeyCode.E);
        Host.Frames(2);
        Assert.Equal(3, Armoury.gun);
        Assert.Equal(5, Armoury.damage);
        Assert.False(p);
        Assert.Empty(Host.Errors);
    }

    Bullet Fire()
    {
        // Holding fire for one frame and then releasing gives a single shot per call.
        Host.Hold(KeyCode.Mouse0);
        Host.Frame();
        Host.Release(KeyCode.Mouse0);
        Host.Frame();
        GameObject[] all = GameObject.FindGameObjectsWithTag("Bullet");
        return all[all.Length - 1].GetComponent<Bullet>();
    }

    [Fact]
    public void BulletDamageFromBonusesAndRicochetsOffWalls()
    {
        Build();
        BonusCont.timer = 5;
        BonusCont.bonus = 1;
        // A crit chance above 100 makes the crit certain, and with the head bonus running the
        // expected damage is (8 + 2 + 1 + 4) x 4 = 60.
        Perks.crit = 101;
        Perks.headBonusTime = 3;
        Perks.headCurrent = 4;
        Bullet b = Fire();
        Assert.True(b.crit);
        Assert.Equal((8 + 2 + 1 + 4) * 4, b.damage);

        // Without bounces, a wall hit destroys the bullet and leaves one Hit effect.
        Host.Touch(b.GetComponent<Collider>(), wall.GetComponent<Collider>());
        Host.Frame();
        Assert.False(b);
        Assert.Single(GameObject.FindGameObjectsWithTag("Hit"));

        // A huge bounce count keeps the next bullet alive: it turns away from the wall and still
        // spawns a second Hit.
        Perks.bounces = 1000;
        BonusCont.timer = Perks.headBonusTime = 0;
        Perks.crit = 0;
        Host.Frames(20);
        b = Fire();
        Assert.Equal(11, b.damage);
        Quaternion heading = b.transform.rotation;
        Host.Touch(b.GetComponent<Collider>(), wall.GetComponent<Collider>());
        Host.Frame();
        Assert.True(b);
        Assert.NotEqual(heading, b.transform.rotation);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Hit").Length);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BulletsTurretBulletsAndRocketsKeepTheirSpeedAtAnyFrameRate()
    {
        Build();
        Bullet b = Fire();
        Perks.homingBullet = 101;
        Bullet t = Object.Instantiate(gun.bullet).GetComponent<Bullet>();
        t.turret = true;
        RocketPamp r = Host.Make<RocketPamp>("rocket");
        Host.Frame(0.05f);
        Vector3 bulletFrom = b.transform.position, turretFrom = t.transform.position;
        // Four frames of 0.05 s make 0.2 s, so the player bullet covers 65 x 0.2 = 13 units and
        // the turret bullet 20 x 0.2 = 4. The rocket's z is checked across all five frames: 30 x
        // 0.25 = 7.5.
        Host.Frames(4, 0.05f);
        Assert.Equal(65 * 0.2f, Vector3.Distance(bulletFrom, b.transform.position), 3);
        Assert.Equal(20 * 0.2f, Vector3.Distance(turretFrom, t.transform.position), 3);
        Assert.Equal(30 * 0.25f, r.transform.position.z, 3);
        Assert.Empty(Host.Errors);
    }
}
