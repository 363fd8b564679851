/*
 * The first test presses Esc before and after RandomMaster.reallyReady is set. It checks the time
 * scale, the pause panel and the cursor after each press, and that the pause Settings button opens
 * MenuTest's settings panel. The second test calls PauseCan.Menu twice and reads the records and
 * stats it saved to PlayerPrefs, then the scene load after the frame.
 */
using UnityEngine;
using Xunit;

// J04: Esc pauses and resumes once the level is ready; Settings opens MenuTest's settings panel; Menu saves the stats.
public class J04PauseMenu
{
    [Fact]
    public void EscPausesAndResumesOnlyWhenReady()
    {
        Host.Reset();
        RandomMaster.reallyReady = false;
        // With every hub panel and talk flag off, only the pause state decides the time scale.
        HubCanvas.hub = HubCanvas.perkPanOpen = HubCanvas.armouryPanOpen = HubCanvas.robotPanOpen = false;
        NPCTalk.talking = CanvasCont.terminal = NextLevelCont.showing = false;
        SlowMo.slowJuice = 0;
        MenuTest.pauseSettings = MenuTest.returnToHub = HubStarter.reallyStart = false;
        MenuTest.menu = 0;
        MenuTest menu = Host.Make("MenuTest", active: false).AddComponent<MenuTest>();
        menu.pans = new GameObject[0];
        menu.settingsPan = Host.Make("settings", active: false);
        menu.gameObject.SetActive(true);
        PauseCan pause = Host.Make<PauseCan>("Pause");
        pause.pan = Host.Make("pan");

        Host.Frame();
        Host.Press(KeyCode.Escape);
        Host.Frame();
        // Not ready yet: Esc is ignored, so time keeps running and the cursor stays locked.
        Assert.Equal(0, pause.paused);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(pause.pan.activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        RandomMaster.reallyReady = true;
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(pause.pan.activeSelf);
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);

        pause.Settings();
        Host.Frame();
        Assert.True(menu.settingsPan.activeSelf);
        Assert.False(MenuTest.pauseSettings);

        SlowMo.slowJuice = 1;
        Host.Press(KeyCode.Escape);
        Host.Frame();
        // With slow-motion juice left, resuming is expected to give 0.25 rather than 1.
        Assert.Equal(0.25f, Time.timeScale);
        Assert.False(pause.pan.activeSelf);
        Assert.False(Cursor.visible);

        // An open hub panel or talk keeps the game stopped while not paused.
        NPCTalk.talking = true;
        Host.Frame();
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        NPCTalk.talking = false;
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MenuSavesRecordsAndStats()
    {
        Host.Reset();
        CurrentMission.active = true;
        CanvasCont.score = 800;
        StatPanel.highestScore = 300;
        StatPanel.highestFloor = 4;
        StatPanel.kills = 12;
        StatPanel.floors = 5;
        CanvasCont.yourPamps = 9;
        RandomMaster.level = 6;
        // With hell set, the first Menu leaves highfloor at the old record of 4 even though the
        // level is 6; with hell cleared, it records 6.
        RandomMaster.hell = true;
        MenuTest.menu = 0;
        PauseCan pause = Host.Make("Pause", active: false).AddComponent<PauseCan>();
        pause.paused = 1;

        pause.Menu();
        Assert.Equal(4, PlayerPrefs.GetInt("highfloor"));
        RandomMaster.hell = false;
        pause.Menu();
        Assert.False(CurrentMission.active);
        Assert.Equal(0, pause.paused);
        Assert.Equal(1, MenuTest.menu);
        Assert.Equal(6, PlayerPrefs.GetInt("highfloor"));
        Assert.Equal(800, PlayerPrefs.GetInt("high"));
        Assert.Equal(12, PlayerPrefs.GetInt("kills"));
        Assert.Equal(5, PlayerPrefs.GetInt("floors"));
        Assert.Equal(9, PlayerPrefs.GetInt("pamps"));
        // Both Menu calls ask for the menu, yet it is loaded only once, at the end of the frame.
        Host.Frame();
        Assert.Equal(new[] { "menu" }, Host.loaded);
    }
}
