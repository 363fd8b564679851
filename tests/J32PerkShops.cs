/*
 * Tests the perk station and the damage perk terminal, each placed beside a Player-tagged collider
 * and driven by E presses and frames. Setup resets the shop statics and builds a ChallengePan.
 * Both shops report the granted perk on its perk panel, so the tests check that panel as well as
 * gold, perk counts and the shops' texts and colours.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J32: the perk station (pay on E, countdown, random perk, rising price, sold out) and the in-level perk terminal.
public class J32PerkShops
{
    ChallengePan pan;

    void Setup()
    {
        Host.Reset();
        RandomMaster.powerOut = 100; RandomMaster.level = 1; NextLevelCont.extraSelect = 0;
        Perks.shop = 1; Perks.shopStock = 5; perkStation.uses = 0; MenuTest.perks = 0;
        CanvasCont.golds = 20;
        ChallengePan.perkTimer = 0; ChallengePan.perkShowing = false; ChallengePan.timer = 0; ChallengePan.lvlTimer = 0;
        pan = Host.Make<ChallengePan>("pan");
        pan.pan = Host.Make("c"); pan.lvlPan = Host.Make("l"); pan.perkPan = Host.Make("p");
        pan.challengeName = Host.Make<Text>("cn"); pan.levl = Host.Make<Text>("lv");
        pan.perkNameText = Host.Make<Text>("pn"); pan.perkCurrentText = Host.Make<Text>("pc");
    }

    /// <summary>
    /// Starts a contact between a new Player-tagged collider and a collider added to c's object.
    /// </summary>
    static void Near(Component c) => Host.Touch(Host.Make<Collider>("player", "Player"), c.gameObject.AddComponent<Collider>());

    [Fact]
    public void StationChargesCountsDownGrantsAndSellsOut()
    {
        Setup();
        perkStation st = Host.Make<perkStation>("station");
        st.rend = st.gameObject.AddComponent<Renderer>();
        st.from = st.transform;
        st.message = Host.Make("msg");
        Host.Make<Text>("msg text").transform.parent = st.message.transform;
        GameObject canvas = Host.Make("canvas");
        canvas.AddComponent<Canvas>(); canvas.AddComponent<GraphicRaycaster>();
        st.text = Host.Make<Text>("label");
        st.text.transform.parent = canvas.transform;
        Near(st);
        Host.Frame();
        // The first price with Perks.shop 1 is £25, so 20 gold is not enough.
        Assert.Equal("(E) Buy ??? (£25)", st.text.text);

        Host.Press(KeyCode.E); // too little gold
        Host.Frame();
        Assert.False(st.bought);
        Assert.Equal(20, CanvasCont.golds);

        // The purchase takes 25 gold and counts the perk at once. The next frame shows a red 3.
        CanvasCont.golds = 1000;
        Host.Press(KeyCode.E);
        Host.Frame();
        Assert.Equal(975, CanvasCont.golds);
        Assert.Equal(1, MenuTest.perks);
        Host.Frame();
        Assert.Equal("3", st.text.text);
        Assert.Equal(Color.red, st.text.color);
        // After 1.6 s the station is free again and uses is 1. The perk pop-up shows the granted
        // name, and the price has risen to 100 / Perks.shop.
        Host.Run(1.6f);
        Assert.False(st.bought);
        Assert.Equal(1, perkStation.uses);
        Assert.True(pan.perkPan.activeSelf);
        Assert.Equal(ChallengePan.perkName, pan.perkNameText.text);
        Assert.NotEmpty(ChallengePan.perkName);
        int price = Mathf.RoundToInt(100 / Perks.shop);
        Assert.Equal("(E) Buy ??? (£" + price + ")", st.text.text);

        // A negative powerOut refuses the sale with No Power.
        RandomMaster.powerOut = -1;
        Host.Press(KeyCode.E);
        Host.Frame();
        Assert.Equal("No Power", st.text.text);
        Assert.False(st.bought);

        RandomMaster.powerOut = 100;
        // The second purchase sells out the level-1 station, and a further E takes no gold.
        Host.Press(KeyCode.E);
        Host.Run(2);
        Assert.Equal(975 - price, CanvasCont.golds);
        Assert.Equal("Sold Out", st.text.text); // level 1 holds two
        Host.Press(KeyCode.E);
        Host.Run(2);
        Assert.Equal(975 - price, CanvasCont.golds);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TerminalSellsItsPerkOnceAlsoOverAnotherPopUp()
    {
        Setup();
        // With these perks and shopStock zeroed, the terminal shows £750.
        Perks.shopStock = 0; Perks.turDam = 0; Perks.headBonus = 0; Perks.gunDam = 0; Perks.explodeDamage = 0; Perks.damage = 0;
        GameObject go = Host.Make("terminal");
        go.AddComponent<Renderer>();
        HealthPerkShop shop = go.AddComponent<HealthPerkShop>();
        shop.damage = true;
        shop.costText = Host.Make<Text>("cost");
        shop.perkName = Host.Make<Text>("name");
        shop.prompt = Host.Make("prompt");
        Near(shop);
        Host.Frame();
        Assert.Equal("£750", shop.costText.text);
        Assert.Equal(Color.red, shop.perkName.color);
        Assert.Equal(Color.red, go.GetComponent<Renderer>().material.GetColor("_EmissionColor"));
        // With 20 gold the terminal shows red and no prompt.
        Assert.False(shop.prompt.activeSelf); // 20 gold

        CanvasCont.golds = 1000;
        // Another perk pop-up is already showing with 2 s left. The sale still has to go through
        // and replace its name.
        ChallengePan.perkTimer = 2; ChallengePan.perkName = "older";
        Host.Frame();
        Assert.True(ChallengePan.perkShowing);
        Assert.True(shop.prompt.activeSelf);
        string sold = shop.perkName.text;
        // Two frames after E, 750 gold is gone, the pop-up names the sold perk, and the terminal
        // reads SOLD OUT in grey. A later E with 5000 gold takes nothing.
        Host.Press(KeyCode.E);
        Host.Frame();
        Host.Frame();
        Assert.Equal(250, CanvasCont.golds);
        Assert.Equal(sold, pan.perkNameText.text);
        Assert.True(pan.perkPan.activeSelf);
        Assert.Equal("SOLD OUT", shop.perkName.text);
        Assert.Equal(Color.grey, shop.perkName.color);
        CanvasCont.golds = 5000;
        Host.Press(KeyCode.E);
        Host.Frame();
        Assert.Equal(5000, CanvasCont.golds);
        Assert.Equal(1, MenuTest.perks);
        Assert.Empty(Host.Errors);
    }
}
