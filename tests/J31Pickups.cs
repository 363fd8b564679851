/*
 * Covers the collectables: each test builds them, starts contacts with tagged colliders through
 * Hit, runs a frame and checks the static counters in CanvasCont and Gun. Prefab places spawn
 * templates under an inactive object, so tag searches find only spawned copies. Make creates an
 * inactive object with a Light child, so its component is configured before it starts. Several
 * amounts depend on an object's random scale, so the tests recompute the expected amount from
 * localScale.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J31: ammo and health drops, crates, gold, scrap parts, pamps, keycards and crawleys.
public class J31Pickups
{
    GameObject prefabs;

    /// <summary>
    /// Makes a new collider with the given tag and starts a contact with c's collider, adding a
    /// collider to c if it has none. The toucher is returned so the contact can be ended, or
    /// checked for destruction, later.
    /// </summary>
    static Collider Hit(Component c, string tag)
    {
        Collider other = Host.Make("toucher", tag).AddComponent<Collider>();
        Host.Touch(c.GetComponent<Collider>() ?? c.gameObject.AddComponent<Collider>(), other);
        return other;
    }

    /// <summary>
    /// Templates go under the inactive prefabs object, so FindGameObjectsWithTag sees only their
    /// spawned copies.
    /// </summary>
    GameObject Prefab(string name, string tag = "Untagged")
    {
        GameObject p = Host.Make(name, tag);
        p.transform.parent = prefabs.transform;
        return p;
    }

    T Make<T>(string name) where T : Component
    {
        GameObject g = Host.Make(name, active: false);
        T t = g.AddComponent<T>();
        Host.Make<Light>("light").transform.parent = g.transform;
        return t;
    }

    void Build()
    {
        Host.Reset();
        prefabs = Host.Make("prefabs", active: false);
        RandomMaster.level = 4;
        RobotMakerPan.t1 = RobotMakerPan.t2 = RobotMakerPan.t3 = 0;
    }

    [Fact]
    public void AmmoAndHealthDropsAddUntilFull()
    {
        Build();
        Perks.maxAmmo = 50;
        Perks.maxHealth = 100;
        Gun.ammo = 50;
        CanvasCont.hp = 60;
        AmmoPickup ammo = Make<AmmoPickup>("ammo"), health = Make<AmmoPickup>("health");
        ammo.rend = health.rend = ammo.gameObject.AddComponent<Renderer>();
        health.health = true;
        ammo.gameObject.SetActive(true);
        health.gameObject.SetActive(true);
        AmmoSpawner spawner = Host.Make<AmmoSpawner>("spawner");
        spawner.ammo = Prefab("drop", "Drop");
        Host.Frame();
        // Expected worth from the random size: scale x below 0.2 gives 2, below 0.3 gives 5,
        // otherwise 10. For example, 0.25 gives 5.
        int Worth(AmmoPickup p) => p.transform.localScale.x < 0.2f ? 2 : p.transform.localScale.x < 0.3f ? 5 : 10;
        int a = Worth(ammo), h = Worth(health);
        Collider player = Hit(ammo, "Player");
        Hit(health, "Player");
        Host.Frame();
        // Ammo is already at its cap of 50, so the ammo drop is not taken and stays. Health rises
        // by its worth, the health drop is destroyed, and the pop-up gets colour 2 and Health
        // Collected.
        Assert.Equal(50, Gun.ammo);
        Assert.True(ammo);
        Assert.Equal(60 + h, CanvasCont.hp);
        Assert.Equal(2, CanvasCont.panCol);
        Assert.EndsWith("Health Collected", CanvasCont.quickPop);
        Assert.False(health);

        Gun.ammo = 45;
        // The ammo contact is ended and started again, so a fresh touch happens at 45 ammo, below
        // the cap.
        Host.Part(ammo.GetComponent<Collider>(), player);
        Host.Frame();
        Hit(ammo, "Player");
        Host.Frame();
        Assert.Equal(45 + a, Gun.ammo);
        Assert.Equal(Color.yellow, CanvasCont.quickPopColour);
        Assert.False(ammo);
        // Within 30 s the spawner produces at least one Drop-tagged copy of its template.
        Host.Run(30f);
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Drop"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CratesGoldAndPartsPay()
    {
        Build();
        CrateDrop crate = Host.Make<CrateDrop>("crate");
        crate.transform.position = new Vector3(2, 0, 0);
        crate.thingsToDrop = new List<GameObject> { Prefab("ammo", "Drop") };
        crate.rareThingsToDrop = new List<GameObject> { Prefab("gold", "Drop") };
        crate.explode = Prefab("boom", "Boom");
        crate.egg = Prefab("egg", "Drop");
        GoldCoin coin = Host.Make<GoldCoin>("coin");
        coin.message = Prefab("message", "Message");
        Host.Make<Text>("text").transform.parent = coin.message.transform;
        CanvasCont.golds = CanvasCont.parts = 0;
        Perks.parts = 1;
        PartCollection part = Make<PartCollection>("part");
        part.rend = part.gameObject.AddComponent<Renderer>();
        part.spawnFlash = Prefab("flash");
        part.gameObject.SetActive(true);
        // The 0.2 s lets every object finish starting before any contact begins.
        Host.Run(0.2f);
        // A player touch leaves the crate intact. A Bullet touch destroys both the crate and the
        // bullet, leaves one drop at the crate's (2, 0, 0) and creates one explosion.
        Hit(crate, "Player");
        Host.Frame();
        Assert.True(crate);
        Collider bullet = Hit(crate, "Bullet");
        Hit(coin, "Player");
        Hit(part, "Player");
        Host.Frame();
        Assert.False(crate);
        Assert.False(bullet);
        Assert.Equal(new Vector3(2, 0, 0), GameObject.FindGameObjectWithTag("Drop").transform.position);
        Assert.Single(GameObject.FindGameObjectsWithTag("Boom"));
        // The coin pays 2000 gold, shown as £2000 on the spawned message's Text.
        Assert.Equal(2000, CanvasCont.golds);
        Assert.Equal("£2000", GameObject.FindGameObjectWithTag("Message").GetComponentInChildren<Text>().text);
        // Parts worth: scale below 0.7 gives 2, below 1.2 gives 5, otherwise 10, plus 4, then 20
        // percent more, rounded. For example, scale 1.0 gives 5 + 4 = 9, plus round(1.8) = 2, so
        // 11 parts.
        float scale = part.transform.localScale.x;
        int worth = (scale < 0.7f ? 2 : scale < 1.2f ? 5 : 10) + 4;
        Assert.Equal(worth + Mathf.RoundToInt(worth * 0.2f), CanvasCont.parts);
        // The coin and the part are destroyed only after one more frame.
        Host.Frame();
        Assert.False(coin);
        Assert.False(part);
        Assert.EndsWith("Parts Collected", CanvasCont.quickPop);
    }

    [Fact]
    public void PampsKeycardsAndCrawleysAreCountedAndAKeycardOpensACrate()
    {
        Build();
        CanvasCont.yourPamps = 7;
        CanvasCont.keycard = CanvasCont.yourCrawley = 0;
        // All three pickups are touched before any frame runs, so one frame collects them
        // together.
        Hit(Host.Make<Pamp>("pamp"), "Player");
        Hit(Host.Make<Keycard>("keycard"), "Player");
        OurLord crawley = Host.Make<OurLord>("crawley");
        Hit(crawley, "Player");
        PampCrate crate = Host.Make<PampCrate>("pampCrate");
        crate.alwaysHere = true;
        crate.canvas = Host.Make("canvas");
        crate.open = Host.Make("open");
        crate.shut = Host.Make("shut");
        crate.pamp = Prefab("pampDrop", "Drop");
        crate.explode = Prefab("boom", "Boom");
        crate.from = Host.Make("from").transform;
        crate.from.position = Vector3.up;
        crate.text = Host.Make<Text>("text");
        Host.Frame();
        // One pamp raises the count from 7 to 8, saves 8 under pamps and starts a 3 s pamp text.
        // The keycard counts at once, but the crawley counts only after it is shot.
        Assert.Equal(8, CanvasCont.yourPamps);
        Assert.Equal(8, PlayerPrefs.GetInt("pamps"));
        Assert.Equal(3f, CanvasCont.pampTextTimer);
        Assert.Equal(1, CanvasCont.keycard);
        Assert.Equal(0, CanvasCont.yourCrawley);
        Hit(crawley, "Bullet");
        Hit(crate, "Player");
        Host.Frame();
        Assert.Equal(1, CanvasCont.yourCrawley);
        Assert.Equal("(E) use KEYCARD", crate.text.text);
        // E at the crate spends the keycard, drops one pamp at from's position (Vector3.up) and
        // swaps the shut object for the open one.
        Host.Press(KeyCode.E);
        Host.Frames(2);
        Assert.Equal(0, CanvasCont.keycard);
        Assert.Equal(Vector3.up, GameObject.FindGameObjectWithTag("Drop").transform.position);
        Assert.True(crate.open.activeSelf && !crate.shut.activeSelf);
        // Resetting done lets the crate be used again. With no keycard left it asks for one and
        // drops nothing more.
        crate.done = false;
        Host.Press(KeyCode.E);
        Host.Frame();
        Assert.Equal("Needs a KEYCARD", crate.text.text);
        Assert.Single(GameObject.FindGameObjectsWithTag("Drop"));
        Assert.Empty(Host.Errors);
    }
}
