/*
 * Drives the armoury panel through two rank scenarios and checks its labels, stat readouts, lock
 * panel, gun model visibility and saved loadout. Build sets the shared statics first. It then
 * fills every public Text, Slider and GameObject field of an inactive Armoury by reflection, so
 * the component's start-up logic runs only at g.SetActive(true), with all references in place.
 * Model adds an ArmouryGun to an object with a Renderer, and the tests read that renderer's
 * enabled flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J21: the hub armoury: browse guns and their stats, rank locks, pick primary and secondary, save.
public class J21Armoury
{
    Armoury armoury;

    void Build(int rank)
    {
        Host.Reset();
        StatPanel.levelToDisplay = rank;
        HubCanvas.armouryPanOpen = true;
        CanvasCont.carryFuelCell = false;
        GameObject g = Host.Make("Armoury", active: false);
        armoury = g.AddComponent<Armoury>();
        foreach (var f in typeof(Armoury).GetFields())
        {
            if (f.FieldType == typeof(Text)) f.SetValue(armoury, Host.Make<Text>(f.Name));
            if (f.FieldType == typeof(Slider)) f.SetValue(armoury, Host.Make<Slider>(f.Name));
            if (f.FieldType == typeof(GameObject)) f.SetValue(armoury, Host.Make(f.Name));
        }
        // The lock message is read with GetComponentInChildren, so a Text has to sit under
        // lockPan.
        Host.Make<Text>("lock text").transform.parent = armoury.lockPan.transform;
        // Index 0 is a placeholder, so the names line up with gun numbers 1 to 5: gun 5 shows
        // "G5".
        armoury.gunNames = new List<string> { "-", "G1", "G2", "G3", "G4", "G5" };
        g.SetActive(true);
    }

    ArmouryGun Model(int gun, bool display)
    {
        ArmouryGun model = Host.Make<Renderer>("gun " + gun).gameObject.AddComponent<ArmouryGun>();
        model.gun = gun;
        model.display = display;
        return model;
    }

    [Fact]
    public void BrowseGunFiveAndSaveTheLoadout()
    {
        Build(5);
        // With display false, this model is hidden while gun 1 is shown and enabled once gun 5 is
        // browsed, so its renderer follows the browsed gun.
        ArmouryGun held = Model(5, false);
        ArmourySelector rack = Host.Make<ArmourySelector>("rack 5");
        rack.gun = 5;
        rack.pri = Host.Make("P");
        rack.sec = Host.Make("S");
        rack.light = Host.Make("light");
        Host.Frames(2);
        Assert.Equal("G1", armoury.priGun.text);
        Assert.Equal("None", armoury.secGun.text);
        Assert.Equal("8", armoury.damageT.text);
        Assert.Equal(-4, armoury.accSlide.value);
        Assert.False(held.GetComponent<Renderer>().enabled);

        // Four steps up from gun 1 land on gun 5. Its damage reads "9 x 4" and the accuracy slider
        // moves from -4 to -5.
        for (int i = 0; i < 4; i++) armoury.GunUp();
        Host.Frames(2);
        Assert.Equal("G5", armoury.gunName.text);
        Assert.Equal("9 x 4", armoury.damageT.text);
        Assert.Equal("1.5/s", armoury.rateT.text);
        Assert.Equal("16%", armoury.critT.text);
        Assert.Equal(-5, armoury.accSlide.value);
        Assert.True(armoury.select.activeSelf);
        Assert.True(held.GetComponent<Renderer>().enabled);

        armoury.Secondary();
        // Only the secondary changes: primary stays 1 and secondary becomes 5. The panel-open flag
        // clears, and the rack for gun 5 lights its secondary marker, not its primary one.
        armoury.Save();
        Host.Frame();
        Assert.Equal("G5", armoury.secGun.text);
        Assert.Equal(1, PlayerPrefs.GetInt("primary"));
        Assert.Equal(5, PlayerPrefs.GetInt("secondary"));
        Assert.False(HubCanvas.armouryPanOpen);
        Assert.False(rack.pri.activeSelf);
        Assert.True(rack.sec.activeSelf);
        Assert.True(rack.light.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void GunsAboveTheRankAndSlotZeroCannotBePicked()
    {
        Build(3);
        PlayerPrefs.SetInt("primary", 2);
        ArmouryGun onRack = Model(4, true);
        Host.Frame();
        Assert.Equal("G2", armoury.priGun.text);
        // From the saved primary 2, two steps down give gun 5 rather than 0, so browsing wraps
        // past slot 0.
        armoury.GunDown();
        armoury.GunDown();
        Host.Frame();
        Assert.Equal(5, Armoury.gun);
        // Gun 4 needs rank 4 but the level is 3, so the readouts say LOCKED!, the select button
        // hides and the on-rack model for gun 4 is hidden.
        armoury.GunDown();
        Host.Frame();
        Assert.True(armoury.lockPan.activeSelf);
        Assert.Equal("UNLOCKED AT RANK 4", armoury.lockPan.GetComponentInChildren<Text>().text);
        Assert.Equal("LOCKED!", armoury.gunName.text);
        Assert.Equal("LOCKED!", armoury.damageT.text);
        Assert.False(armoury.select.activeSelf);
        Assert.False(onRack.GetComponent<Renderer>().enabled);

        armoury.GunUp();
        armoury.GunUp();
        Host.Frame();
        Assert.Equal("COMING SOON", armoury.gunName.text);
        Assert.False(armoury.select.activeSelf);
        // The rank is reread each frame: lifting it to 4 shows the rack model again without
        // browsing.
        StatPanel.levelToDisplay = 4;
        Host.Frame();
        Assert.True(onRack.GetComponent<Renderer>().enabled);
    }
}
