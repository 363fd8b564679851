/*
 * Tests the refill station in each of its four modes and the trader placed by a ShopSpawner, all
 * used by pressing keys beside one Player-tagged collider made in Setup. Station builds an
 * inactive object, fills its references, runs one frame, and only then starts the contact with the
 * player. Trader seeds Unity's random generator so the spawner's roll comes out 0, then finds the
 * placed clone by position among Respawn-tagged objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J33: the refill station (health, ammo, grenades, vents) and the travelling trader from its spawner.
public class J33RefillAndTrader
{
    Collider player;

    void Setup()
    {
        Host.Reset();
        RandomMaster.powerOut = 100; RandomMaster.level = 1; RandomMaster.ventClosed = 0; RandomMaster.vents = 3;
        Difficulty.dif = 1; Perks.shop = 1; Perks.shopStock = 0; NextLevelCont.extraSelect = 0;
        Perks.maxHealth = 100; Perks.maxAmmo = 100; CanvasCont.golds = 1000; StatPanel.ventClose = 0;
        player = Host.Make<Collider>("player", "Player");
    }

    HealthStation Station(string kind)
    {
        GameObject go = Host.Make(kind, active: false);
        HealthStation s = go.AddComponent<HealthStation>();
        // Exactly one of the four mode flags is set, chosen by kind.
        s.health = kind == "health"; s.ammo = kind == "ammo"; s.grenades = kind == "grenades"; s.vents = kind == "vents";
        GameObject canvas = Host.Make("canvas");
        canvas.AddComponent<Canvas>(); canvas.AddComponent<GraphicRaycaster>();
        s.useText = Host.Make<Text>("use");
        s.useText.transform.parent = canvas.transform;
        s.rend = go.AddComponent<Renderer>();
        s.light = go.AddComponent<Light>();
        s.neons = new List<GameObject> { Host.Make<Renderer>("neon").gameObject };
        s.sign = Host.Make<Renderer>("sign").gameObject;
        go.SetActive(true);
        Host.Frame(); // Start clears nearPlayer
        Host.Touch(player, go.AddComponent<Collider>());
        return s;
    }

    /// <summary>
    /// Presses E, then runs two frames. Every purchase below is checked only after both.
    /// </summary>
    void Buy()
    {
        Host.Press(KeyCode.E);
        Host.Frame();
        Host.Frame();
    }

    [Fact]
    public void HealthStationHealsForItsPriceUntilSoldOut()
    {
        Setup();
        CanvasCont.hp = 60;
        HealthStation s = Station("health");
        Host.Frame();
        Assert.Equal("(E) HEAL (Costs £60)", s.useText.text); // 10 base + 10 level + 40 missing
        // Healing fills hp to 100 for the shown £60. At full health, a press costs nothing.
        Buy();
        Assert.Equal(100, CanvasCont.hp);
        Assert.Equal(940, CanvasCont.golds);
        Assert.Equal("Health Full", s.useText.text);
        Buy();
        Assert.Equal(940, CanvasCont.golds);

        CanvasCont.hp = 90;
        // Without power, nothing is healed.
        RandomMaster.powerOut = -1;
        Buy();
        Assert.Equal("No Power", s.useText.text);
        Assert.Equal(90, CanvasCont.hp);

        RandomMaster.powerOut = 100;
        // Tries at most three more heals from 90 and stops as soon as the text reads Sold Out.
        // After that, a heal changes nothing.
        for (int i = 0; i < 3 && s.useText.text != "Sold Out"; i++)
        {
            CanvasCont.hp = 90;
            Buy();
        }
        Assert.Equal("Sold Out", s.useText.text);
        CanvasCont.hp = 90;
        Buy();
        Assert.Equal(90, CanvasCont.hp);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AmmoGrenadesAndVentStationsFillAndClose()
    {
        Setup();
        Gun.ammo = 40; Gun.grenades = 2;
        HealthStation ammo = Station("ammo"), gren = Station("grenades"), vents = Station("vents");
        Host.Frame();
        // Level 1, difficulty 1 prices: ammo £80 with 60 of 100 rounds missing, four grenades £22,
        // blocking the vents £12.
        Assert.Equal("(E) refill AMMO (Costs £80)", ammo.useText.text);
        Assert.Equal("(E) + 4 GRENADES (Costs £22)", gren.useText.text);
        Assert.Equal("(E) block all VENTS (Costs £12)", vents.useText.text);
        // The player touches all three stations, so one E press buys at each.
        Buy();
        Assert.Equal(100, Gun.ammo);
        Assert.Equal(6, Gun.grenades);
        // The closed vent is counted in RandomMaster.ventClosed and saved under vents. The vent
        // station then reads Sold Out, and the ammo station Ammo Full.
        Assert.Equal(1, RandomMaster.ventClosed);
        Assert.Equal(1, PlayerPrefs.GetInt("vents"));
        Assert.Equal(1000 - 80 - 22 - 12, CanvasCont.golds);
        Assert.Equal("Ammo Full", ammo.useText.text);
        Assert.Equal("Sold Out", vents.useText.text);
        Assert.Empty(Host.Errors);
    }

    Shopkeeper Trader(Vector3 at)
    {
        // A spawner that rolls 0 puts the trader here, then goes.
        int seed = 1;
        // Searches seeds from 1 for one whose first Random.Range(0, 3) is 0. It then reseeds with
        // that seed so the same first draw repeats.
        for (; ; seed++) { Random.InitState(seed); if (Random.Range(0, 3) == 0) break; }
        Random.InitState(seed);
        ShopSpawner sp = Host.Make<ShopSpawner>("spawner");
        sp.transform.position = at;
        GameObject shop = Host.Make("trader", "Respawn");
        Shopkeeper k = shop.AddComponent<Shopkeeper>();
        GameObject Child(string n) { GameObject c = Host.Make(n); c.transform.parent = shop.transform; return c; }
        k.sellBoard = Child("board"); k.canvas = Child("canvas"); k.prompt = Child("prompt"); k.sellPrompt = Child("sell");
        k.costText = Host.Make<Text>("cost"); k.sellingText = Host.Make<Text>("selling");
        sp.shop = shop;
        // The spawner still exists after one frame and is gone after the second. Unity's == null
        // treats a destroyed object as null.
        Host.Frame();
        Assert.True(sp != null);
        Host.Frame();
        Assert.True(sp == null);
        Shopkeeper clone = null;
        // The template is also tagged Respawn, so the clone is picked out by its position.
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Respawn"))
            if (g.transform.position == at) clone = g.GetComponent<Shopkeeper>();
        Host.Touch(player, clone.gameObject.AddComponent<Collider>());
        return clone;
    }

    [Fact]
    public void TraderSellsPartsOnEOrBuysThemOnR()
    {
        Setup();
        Perks.shop = 1; CanvasCont.golds = 100; CanvasCont.parts = 0;
        Shopkeeper k = Trader(new Vector3(5, 0, 0));
        Host.Frame();
        // The cost and amount are read from the trader's own texts, with the leading £ dropped
        // from the cost.
        int cost = int.Parse(k.costText.text.Substring(1)), selling = int.Parse(k.sellingText.text);
        Assert.True(k.canvas.activeSelf);
        Assert.False(k.prompt.activeSelf);
        Host.Press(KeyCode.E); // 100 gold is too little
        Host.Frame();
        Assert.Equal(0, CanvasCont.parts);

        CanvasCont.golds = 1000;
        // With 1000 gold, E buys the shown parts for the shown cost and hides the canvas and sell
        // board.
        Host.Press(KeyCode.E);
        Host.Frame();
        Host.Frame();
        Assert.Equal(1000 - cost, CanvasCont.golds);
        Assert.Equal(selling, CanvasCont.parts);
        Assert.False(k.canvas.activeSelf);
        Assert.False(k.sellBoard.activeSelf);

        // A second trader at (9, 0, 0) tests selling: R pays the shown cost in gold and takes the
        // shown number of parts.
        Shopkeeper k2 = Trader(new Vector3(9, 0, 0));
        CanvasCont.golds = 0; CanvasCont.parts = 100;
        Host.Frame();
        int cost2 = int.Parse(k2.costText.text.Substring(1)), selling2 = int.Parse(k2.sellingText.text);
        Host.Press(KeyCode.R);
        Host.Frame();
        Assert.Equal(cost2, CanvasCont.golds);
        Assert.Equal(100 - selling2, CanvasCont.parts);
        Assert.Empty(Host.Errors);
    }
}
