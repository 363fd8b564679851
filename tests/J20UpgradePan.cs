/*
 * Covers the hub upgrade shop. Build makes an inactive shop and fills each public Button, Text and
 * GameObject field by reflection, then activates it, so the shop starts with every reference set.
 * The tests call the buy and sell methods directly and step a frame so labels and buttons refresh.
 * They read CanvasCont.yourPamps, the shop's static levels and PlayerPrefs. Passing reset false
 * keeps the earlier saves, which is how a second shop is checked to load bought floors and lives.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J20: the hub upgrade shop: buy and sell permanent upgrades for pamps, saved, over three pages.
public class J20UpgradePan
{
    UpgradePan pan;

    void Build(int pamps, bool reset = true)
    {
        // Skipping Reset keeps the earlier PlayerPrefs and statics, which the reload check needs.
        if (reset) Host.Reset();
        CanvasCont.yourPamps = pamps;
        GameObject g = Host.Make("Upgrades", active: false);
        pan = g.AddComponent<UpgradePan>();
        // GetFields with no flags returns only public fields, so only those are filled.
        foreach (var f in typeof(UpgradePan).GetFields())
        {
            if (f.FieldType == typeof(Button)) f.SetValue(pan, Host.Make<Button>(f.Name));
            if (f.FieldType == typeof(Text)) f.SetValue(pan, Host.Make<Text>(f.Name));
            if (f.FieldType == typeof(GameObject)) f.SetValue(pan, Host.Make(f.Name));
        }
        g.SetActive(true);
        Host.Frame();
    }

    [Fact]
    public void TerminalOpensPageAndBuyingSellingIsSaved()
    {
        Build(20);
        HubCanvas.perkPanOpen = false;
        GameObject t = Host.Make("Terminal");
        Collider trigger = t.AddComponent<Collider>();
        HubTerminal terminal = t.AddComponent<HubTerminal>();
        terminal.prompt = Host.Make("prompt");
        terminal.perk = true;
        terminal.perkPage = 2;
        Host.Touch(trigger, Host.Make<Collider>("Player", "Player"));
        // E at a perk terminal opens the shop on page 2, the equipment page.
        Host.Press(KeyCode.E);
        Host.Frames(2);
        Assert.True(HubCanvas.perkPanOpen);
        Assert.True(pan.equipment.activeSelf);
        Assert.False(pan.starting.activeSelf);
        Assert.Equal("6", pan.damCostText.text);
        // Damage at level 0 costs 6 and cannot be sold.
        Assert.False(pan.damMin.interactable);

        pan.DamPlus();
        Host.Frame();
        // Buying damage takes 6 of the 20, leaving 14. It raises the next price to 7 and saves
        // extradamage as 1.
        Assert.Equal(14, CanvasCont.yourPamps);
        Assert.Equal("+1", pan.currentDamText.text);
        Assert.Equal("7", pan.damCostText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("extradamage"));
        Assert.True(pan.damMin.interactable);

        pan.DamMin();
        Host.Frame();
        // Selling refunds the 6 paid, back to 20, and saves 0.
        Assert.Equal(20, CanvasCont.yourPamps);
        Assert.Equal(0, PlayerPrefs.GetInt("extradamage"));

        // Two pages forward from equipment is the starting page; one back from there is coming
        // soon.
        pan.NextScreen();
        pan.NextScreen();
        Host.Frame();
        Assert.True(pan.starting.activeSelf);
        pan.PrevScreen();
        Host.Frame();
        Assert.True(pan.comingSoon.activeSelf);

        // Bought floors and lives are loaded again by the next shop.
        pan.FloorPlus();
        pan.LivesPlus();
        Host.Frame();
        Build(20, reset: false);
        Assert.Equal((2, 2), (UpgradePan.startingFloor, UpgradePan.startingLives));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ASellGivesBackExactlyWhatWasPaid()
    {
        Build(1000);
        var trades = new (Action buy, Action sell)[]
        {
            (pan.ExDamPlus, pan.ExDamMin), (pan.DamPlus, pan.DamMin), (pan.GrenPlus, pan.GrenMin),
            (pan.HpPlus, pan.HpMin), (pan.RegenPlus, pan.RegenMin), (pan.AbilityPlus, pan.AbilityMin),
            (pan.CoolPlus, pan.CoolMin), (pan.AmmoPlus, pan.AmmoMin), (pan.GoldPlus, pan.GoldMin),
        };
        foreach (var (buy, sell) in trades)
        {
            // Three buys then three sells must come back to exactly 1000, so each sale refunds the
            // price of the level it undoes.
            for (int i = 0; i < 3; i++) { buy(); Host.Frame(); }
            Assert.True(CanvasCont.yourPamps < 1000);
            for (int i = 0; i < 3; i++) { sell(); Host.Frame(); }
            Assert.Equal(1000, CanvasCont.yourPamps);
        }

        // Regen 0 to 1 costs 12 and 1 to 2 costs 22; selling both gives 22 then 12.
        pan.RegenPlus(); Host.Frame();
        pan.RegenPlus(); Host.Frame();
        // 1000 - 12 - 22 = 966; one sale refunds the last price paid, 22, giving 988.
        Assert.Equal(966, CanvasCont.yourPamps);
        pan.RegenMin();
        Assert.Equal(988, CanvasCont.yourPamps);

        // Below the default level nothing is sold; too few pamps buys nothing.
        pan.DamMin();
        Host.Frame();
        Assert.Equal(0, UpgradePan.damage);
        // 5 pamps are below the level-0 damage price of 6, so the plus button greys out and a
        // direct DamPlus call buys nothing.
        CanvasCont.yourPamps = 5;
        Host.Frame();
        Assert.False(pan.damPlus.interactable);
        pan.DamPlus();
        Assert.Equal(5, CanvasCont.yourPamps);
        Assert.Equal(0, UpgradePan.damage);
    }

    [Fact]
    public void EntriesBelowTheRankAreLocked()
    {
        Host.Reset();
        GameObject g = Host.Make("Regen entry", active: false);
        UpgradeButtonLocker locker = g.AddComponent<UpgradeButtonLocker>();
        locker.nameText = Host.Make<Text>("name");
        locker.thingsToHide = Host.Make("buttons");
        locker.perkName = "REGEN";
        // This entry needs rank 3: at 2 it reads LOCKED and hides its buttons, and at 3 it shows
        // its name and buttons.
        locker.level = 3;
        locker.colour = Color.cyan;
        // Activated after its fields are set, so it starts with them in place.
        g.SetActive(true);
        StatPanel.levelToDisplay = 2;
        Host.Frame();
        Assert.Equal("LOCKED", locker.nameText.text);
        Assert.False(locker.thingsToHide.activeSelf);
        StatPanel.levelToDisplay = 3;
        Host.Frame();
        Assert.Equal("REGEN", locker.nameText.text);
        Assert.True(locker.thingsToHide.activeSelf);
    }
}
