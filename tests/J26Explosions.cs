/*
 * Covers grenades, explosion damage, burning barrels and the kamikaze bot. Each is driven by Host
 * frames, timed runs and simulated trigger contacts. Templates made by Prefab live under an
 * inactive parent, so tag searches see only spawned copies, and Build resets the health, shield,
 * explosion protection and bonus statics the tests share. Effects are read back from statics such
 * as CanvasCont.hp, CanvasCont.shield and CameraShake, and from objects that Unity reports as
 * false once destroyed.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// J26: grenades thrown with G, explosions hurting the player, burning barrels and the kamikaze bot.
public class J26Explosions
{
    GameObject prefabs, player;

    /// <summary>
    /// Parents each template under the inactive prefabs object so it never counts as a live
    /// instance; the tag defaults to Untagged.
    /// </summary>
    GameObject Prefab(string name, string tag = "Untagged")
    {
        GameObject p = Host.Make(name, tag);
        p.transform.parent = prefabs.transform;
        return p;
    }

    GameObject Explosion()
    {
        GameObject e = Prefab("explosion", "Explosion");
        e.AddComponent<Collider>();
        e.AddComponent<ExplosionEffect>();
        return e;
    }

    void Build()
    {
        Host.Reset();
        prefabs = Host.Make("prefabs", active: false);
        player = Host.Make("player", "Player");
        player.AddComponent<Collider>();
        CanvasCont.hp = 100;
        CanvasCont.shield = 0;
        Perks.explodeProtect = 3;
        BonusCont.timer = 0;
        HubCanvas.challenge = false;
        RandomMaster.level = 1;
    }

    [Fact]
    public void GThrowsAGrenadeThatWarnsAndExplodes()
    {
        Build();
        // Chances above 100 make both the fire and the shock variants certain.
        Perks.grenBurn = Perks.grenShock = 101;
        GameObject gren = Prefab("grenade", "Grenade");
        gren.AddComponent<Rigidbody>();
        Grenade g = gren.AddComponent<Grenade>();
        g.explosion = Explosion();
        g.fireExplosion = Prefab("fire", "Fire");
        g.shockExplosion = Prefab("shock", "Shock");
        g.fireGren = Prefab("fireGren");
        g.fireGren.transform.parent = gren.transform;
        g.shockGren = Prefab("shockGren");
        g.shockGren.transform.parent = gren.transform;
        g.canvas = Prefab("warning");
        g.canvas.transform.parent = gren.transform;

        GameObject go = Host.Make("gun", active: false);
        go.AddComponent<AudioSource>();
        go.AddComponent<LineRenderer>();
        Gun gun = go.AddComponent<Gun>();
        gun.grenade = gren;
        gun.fireFrom = Host.Make("muzzle").transform;
        gun.fireFrom.position = new Vector3(0, 0, 5);
        gun.fpsCam = Host.Make<Camera>("cam");
        gun.scope = Host.Make<Camera>("scope");
        gun.flashLight = Host.Make<Light>("torch");
        gun.fuelCell = Host.Make("cell");
        gun.stem = gun.spark = gun.electricShock = go.AddComponent<ParticleSystem>();
        go.SetActive(true);
        // With no grenades, G only posts NO GRENADES.
        Gun.grenades = 0;
        Host.Press(KeyCode.G);
        Host.Frame();
        Assert.Equal("NO GRENADES", CanvasCont.noAmmoMessage);

        Gun.grenades = 1;
        Host.Press(KeyCode.G);
        Host.Frame();
        Assert.Equal(0, Gun.grenades);
        Grenade thrown = GameObject.FindGameObjectWithTag("Grenade").GetComponent<Grenade>();
        // The throw starts at the muzzle position (0, 0, 5) set above.
        Assert.Equal(new Vector3(0, 0, 5), thrown.transform.position);
        // Both variant children are active from the throw, while the warning is hidden at 0.2 s
        // and shown by 1.7 s.
        Host.Run(0.2f);
        Assert.False(thrown.canvas.activeSelf);
        Assert.True(thrown.fireGren.activeSelf && thrown.shockGren.activeSelf);
        Host.Run(1.5f);
        Assert.True(thrown.canvas.activeSelf);
        while (thrown) Host.Frame();
        Assert.Single(GameObject.FindGameObjectsWithTag("Fire"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Shock"));
        Assert.Equal(0.5f, CameraShake.shakeDuration);

        Host.Touch(GameObject.FindGameObjectWithTag("Explosion").GetComponent<Collider>(), player.GetComponent<Collider>());
        Host.Frame();
        // The blast takes 14 from 100 hp and is gone after a single frame of contact.
        Assert.Equal(100 - 14, CanvasCont.hp);
        Assert.Equal(3, CanvasCont.panCol);
        Assert.Null(GameObject.FindGameObjectWithTag("Explosion"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ShieldTakesTheBlastFirstAndInvincibilityNone()
    {
        Build();
        // The enemy takes 25 + 5 = 30 and is left with 40 - 30 = 10, even 50 units away. The
        // player's shield of 5 absorbs 14 and drops to -9, leaving hp untouched.
        UpgradePan.explodeDam = 25;
        Perks.explodeDamage = 5;
        Perks.expodeBurn = NextLevelCont.extraSelect = 0;
        CanvasCont.shield = 5;
        Enemy foe = Host.Make<Enemy>("enemy");
        foe.gameObject.AddComponent<Collider>();
        foe.transform.position = new Vector3(50, 0, 0);
        foe.maxHealth = 40;
        Host.Frame();
        // Touched at its first physics step, which comes after its Start has set the damage.
        GameObject e = Object.Instantiate(Explosion());
        Host.Touch(e.GetComponent<Collider>(), player.GetComponent<Collider>());
        Host.Touch(e.GetComponent<Collider>(), foe.GetComponent<Collider>());
        Host.Frame();
        Assert.Equal(10, foe.health);
        Assert.Equal(-9, CanvasCont.shield);
        Assert.Equal(100, CanvasCont.hp);

        // With bonus 3 running, the same blast leaves hp at 100, and the explosion still removes
        // itself.
        BonusCont.timer = 1;
        BonusCont.bonus = 3;
        CanvasCont.shield = 0;
        e = Object.Instantiate(Explosion());
        Host.Touch(e.GetComponent<Collider>(), player.GetComponent<Collider>());
        Host.Frame();
        Assert.Equal(100, CanvasCont.hp);
        Assert.False(e);
    }

    ExplosiveBarrel Barrel()
    {
        GameObject b = Host.Make("barrel", active: false);
        b.AddComponent<Collider>();
        ExplosiveBarrel barrel = b.AddComponent<ExplosiveBarrel>();
        barrel.fire = b.AddComponent<ParticleSystem>();
        barrel.explosion = Prefab("boom", "Explosion");
        b.SetActive(true);
        return barrel;
    }

    [Fact]
    public void HitBarrelBurnsThenExplodesAndChains()
    {
        Build();
        ExplosiveBarrel barrel = Barrel(), next = Barrel();
        Host.Frame();
        barrel.hp = 3;
        next.hp = 1;
        GameObject bullet = Host.Make("bullet", "Bullet");
        // A bullet takes one hp (3 to 2) and starts the fire. The barrel survives 4.5 s of burning
        // and is gone by 5.5 s, spawning one explosion with a 0.3 shake.
        Host.Touch(barrel.GetComponent<Collider>(), bullet.AddComponent<Collider>());
        Host.Frame();
        Assert.Equal(2, barrel.hp);
        Assert.True(barrel.fire.enableEmission);
        Host.Run(4.5f);
        Assert.True(barrel);
        Host.Run(1f);
        Assert.False(barrel);
        GameObject boom = GameObject.FindGameObjectWithTag("Explosion");
        Assert.Equal(0.3f, CameraShake.shakeAmount);
        // The blast touching the second barrel, which has 1 hp, destroys it within 0.4 s and adds
        // its own explosion, for 2 in all.
        Host.Touch(next.GetComponent<Collider>(), boom.AddComponent<Collider>());
        Host.Run(0.4f);
        Assert.False(next);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Explosion").Length);
    }

    [Fact]
    public void KamikazeBotBeepsFasterCloserAndExplodes()
    {
        Build();
        GameObject bot = Host.Make("bot", active: false);
        NavMeshAgent nav = bot.AddComponent<NavMeshAgent>();
        AudioSource aud = bot.AddComponent<AudioSource>();
        Host.Make<Light>("lamp").transform.parent = bot.transform;
        ExplodeBot eb = bot.AddComponent<ExplodeBot>();
        eb.explosion = Prefab("boom", "Explosion");
        bot.SetActive(true);
        // The agent is switched off, yet the assertions still read its isStopped flag.
        nav.enabled = false;
        // With the player 150 units away, the bot stays stopped and silent for a full second.
        player.transform.position = new Vector3(150, 0, 0);
        Host.Run(1f);
        Assert.True(nav.isStopped);
        Assert.Empty(aud.playedOneShots);

        // At 30 units the bot moves and beeps twice in 4.1 s. At 3.5 units nine more beeps come in
        // 2.1 s, and it explodes within the next 4 s, leaving a single explosion.
        player.transform.position = new Vector3(30, 0, 0);
        Host.Run(4.1f);
        Assert.False(nav.isStopped);
        Assert.Equal(2, aud.playedOneShots.Count);
        player.transform.position = new Vector3(3.5f, 0, 0);
        Host.Run(2.1f);
        Assert.Equal(11, aud.playedOneShots.Count);
        Assert.True(eb);
        Host.Run(4f);
        Assert.False(eb);
        Assert.Single(GameObject.FindGameObjectsWithTag("Explosion"));
        Assert.Empty(Host.Errors);
    }
}
