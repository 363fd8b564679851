/*
 * Build acts as the scene builder that Host.Scenes registers, so each loaded scene gets its
 * objects from it. The test opens the hub with a door for floor 3 and a touching player, presses E
 * and waits for the floor scene to load. It then checks that the run's counters and perks were
 * reset and the upgrade values copied in. Next it goes from a paused floor back to the hub, and
 * from the game-over scene to the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J03: a hub door starts a floor run with its starting values; the hub and menu buttons lead on.
public class J03RunFlow
{
    MenuTest menu, copy;
    HubStarter door;
    Collider player;

    void Build(string scene)
    {
        if (scene == "menu" || scene == "")
        {
            GameObject root = Host.Make("MenuTest", active: false);
            MenuTest m = root.AddComponent<MenuTest>();
            m.pans = new[] { Host.Make("main"), Host.Make("pan1") };
            foreach (GameObject p in m.pans) p.transform.parent = root.transform;
            m.hubScene = "hub";
            m.floorScene = "floor";
            root.SetActive(true);
            // The first MenuTest is kept in menu and any later one in copy. After the menu scene
            // loads, the test expects menu to survive and copy to be destroyed.
            if (menu) copy = m; else menu = m;
        }
        if (scene == "hub")
        {
            door = Host.Make<HubStarter>("door");
            door.gameObject.AddComponent<Collider>();
            door.floor = 3;
            door.prompt = Host.Make("prompt");
            door.costObj = Host.Make("cost");
            door.promptText = Host.Make<Text>("t1");
            door.floorText = Host.Make<Text>("t2");
            door.costText = Host.Make<Text>("t3");
            door.costText2 = Host.Make<Text>("t4");
            door.light = Host.Make<Light>("light").gameObject;
            player = Host.Make<Collider>("player", "Player");
            // The player is already inside the door's trigger before the first frame runs.
            Host.Touch(door.GetComponent<Collider>(), player);
        }
    }

    [Fact]
    public void DoorStartsRunThenHubAndMenu()
    {
        Host.Reset();
        MenuTest.panOpen = MenuTest.menu = MenuTest.randy = 0;
        MenuTest.returnToHub = MenuTest.pauseSettings = HubStarter.reallyStart = false;
        MenuTest.perks = 4;
        MenuTest.floors = 2;
        perkStation.uses = 2;
        NextLevelCont.length = 3;
        CanvasCont.score = 500;
        CanvasCont.multi = 3;
        Perks.crit = 9;
        UpgradePan.hp = 150;
        UpgradePan.startingAmmo = 70;
        UpgradePan.shield = 2;
        UpgradePan.cooldown = 4;
        UpgradePan.grens = 5;
        UpgradePan.startingGold = 900;
        CurrentMission.active = false;
        RandomMaster.level = 1;
        PlayerPrefs.SetInt("door3", 1);
        // Registers Build and the scene list, so "floor", "hub" and "menu" are rebuilt by Build
        // when they load.
        Host.Scenes(Build, "menu", "hub", "floor", "rip");
        Host.OpenScene("hub");
        // Builds a MenuTest in the hub as if it had been carried over from the menu scene.
        Build("");
        Build("hub");

        Host.Run(1.2f);
        Host.Press(KeyCode.E);
        // Half a second after E the run is starting but no scene has loaded; the floor loads
        // within the next 0.6 s.
        Host.Run(0.5f);
        Assert.True(HubStarter.starting);
        Assert.Empty(Host.loaded);
        Host.Run(0.6f);
        Assert.Equal(new[] { "floor" }, Host.loaded);
        // The door's floor 3 becomes both RandomMaster.level and MenuTest.floorToGoTo.
        Assert.Equal(3, RandomMaster.level);
        Assert.Equal(3, MenuTest.floorToGoTo);
        Assert.Equal(1, MenuTest.randy);
        Assert.False(menu.pans[0].activeSelf);
        Assert.False(HubStarter.reallyStart);
        // A sum of 0 stands for the six run counters, all set non-zero above, being cleared.
        Assert.Equal(0, MenuTest.perks + MenuTest.floors + perkStation.uses + NextLevelCont.length + CanvasCont.score + Perks.crit);
        Assert.Equal(1, CanvasCont.multi);
        Assert.Equal(1f, Perks.gunDam);
        Assert.Equal(1f, Perks.shop);
        Assert.Equal(10, Perks.quickExit);
        Assert.Equal(40, Perks.tempBonus);
        Assert.Equal(2f, Perks.shield);
        Assert.Equal(4, Perks.cool);
        // The UpgradePan starting values 150, 70, 5 and 900 become the run's hp, ammo, grenades
        // and gold.
        Assert.Equal(150, CanvasCont.hp);
        Assert.Equal(70, Gun.ammo);
        Assert.Equal(5, Gun.grenades);
        Assert.Equal(900, CanvasCont.golds);
        Assert.True(menu);

        // Hub is called while time is stopped; two frames later the hub is loaded and time runs
        // again.
        Time.timeScale = 0;
        Host.Make("pause", active: false).AddComponent<PauseCan>().Hub();
        Host.Frames(2);
        Assert.Equal("hub", Host.loaded[1]);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(MenuTest.returnToHub);

        // OpenScene only switches the active scene and adds nothing to Host.loaded, so the indices
        // checked below stay 1 and 2.
        Host.OpenScene("rip");
        MenuTest.panOpen = 1;
        Time.timeScale = 0;
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        // The game-over Menu is expected to load the menu, open panel 0 and restore the time scale
        // and the cursor.
        Host.Make("over", active: false).AddComponent<GameOver>().Menu();
        Host.Frames(2);
        Assert.Equal("menu", Host.loaded[2]);
        Assert.True(menu);
        Assert.False(copy);
        Assert.Equal(0, MenuTest.panOpen);
        Assert.Equal(0, MenuTest.menu);
        Assert.True(menu.pans[0].activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.Empty(Host.Errors);
    }
}
