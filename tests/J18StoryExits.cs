using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J18: story exits. The win zone teleports the player and starts the win timer (or kills), the drop loads the
// next scene with the loading overlay shown, and the ending text runs on to the firework at line 9.
public class J18StoryExits
{
    [Fact]
    public void WinZoneTeleportsOrKillsAndDownFloorDropsToTheNextScene()
    {
        Host.Reset();
        Host.Scenes(_ => { }, "story1", "story2");
        Host.OpenScene("story1");
        CanvasCont.winTimer = 0;
        CanvasCont.hp = 100;
        DownFloor.activated = true;
        EndRandomy.leaving = HubStarter.starting = false;
        // Statics keep their values across tests, so the private static created flag is cleared by
        // reflection before this overlay is made.
        typeof(Checkifsceneloading).GetField("created", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        GameObject overlay = Host.Make("Overlay", active: false);
        Checkifsceneloading check = overlay.AddComponent<Checkifsceneloading>();
        check.loadPan = Host.Make("loadPan");
        check.loadPan.transform.parent = overlay.transform;
        // The overlay is activated only after its loadPan is set, so its start-up code sees it.
        overlay.SetActive(true);
        Host.Make("Tele", "tele").transform.position = new Vector3(100, 0, 0);
        Collider win = Host.Make<Collider>("Win");
        win.gameObject.AddComponent<WinZone>();
        Collider die = Host.Make<Collider>("Die");
        die.gameObject.AddComponent<WinZone>().die = true;
        Collider drop = Host.Make<Collider>("Drop");
        drop.gameObject.AddComponent<DownFloor>();
        Collider player = Host.Make<Collider>("Player", "Player");
        Host.Frame();
        // The drop flag set true above is cleared on start, and the load panel is hidden.
        Assert.False(DownFloor.activated || check.loadPan.activeSelf);

        Host.Touch(player, win);
        Host.Frame();
        // The win zone sets an 8-second win timer and moves the player to the Tele object's
        // position without harm.
        Assert.Equal(8, CanvasCont.winTimer);
        Assert.Equal(new Vector3(100, 0, 0), player.transform.position);
        Assert.Equal(100, CanvasCont.hp);
        Host.Touch(player, die);
        Host.Frame();
        Assert.Equal(0, CanvasCont.hp);

        Host.Touch(player, drop);
        Host.Frame();
        // Dropping shows the load panel and loads story2; one frame later the panel is hidden and
        // the flag cleared.
        Assert.True(check.loadPan.activeSelf);
        Assert.Equal(new[] { "story2" }, Host.loaded);
        Host.Frame();
        Assert.False(DownFloor.activated || check.loadPan.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EndingTextRunsOnAndWolfEndLaunchesOneFirework()
    {
        Host.Reset();
        Ending ending = Host.Make<Ending>("Ending");
        ending.text = Host.Make<Text>("text");
        ending.lines = new List<string>();
        for (int i = 0; i < 10; i++) ending.lines.Add("line " + i);
        WolfEnd wolf = Host.Make<WolfEnd>("Wolf");
        wolf.ending = ending.gameObject;
        // The Firework-tagged template is itself counted, so the count starts at 1.
        wolf.firework = Host.Make("Firework", "Firework");
        Host.Frame(0.5f);
        Assert.Equal("line 0", ending.text.text);
        Host.Run(4.5f, 0.5f);
        Assert.Equal(1, ending.textNum);
        Assert.Equal("line 1", ending.text.text);
        Host.Run(39.5f, 0.5f);
        Assert.Equal(8, ending.textNum);
        Assert.Single(GameObject.FindGameObjectsWithTag("Firework"));
        Host.Frame(0.5f);
        Assert.Equal(9, ending.textNum);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Firework").Length);
        // Another 20 s neither goes past the last line nor launches a second firework.
        Host.Run(20, 0.5f);
        Assert.Equal("line 9", ending.text.text);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Firework").Length);
        Assert.Empty(Host.Errors);
    }
}
