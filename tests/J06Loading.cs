/*
 * Exercises three loading pieces through the Host harness: the overlay kept across scene loads,
 * the floor loading screen driven by generator flags, and the intro light. Each test first calls
 * Host.Reset and then clears the static flags it reads, because those statics outlive a test and
 * would otherwise carry state into the next one. Components get their references before their
 * first frame, and Host.Frame or Host.Run advance time so the asserted text, panel activity and
 * loaded scenes reflect per-frame updates.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// J06: the kept loading overlay, the floor loading screen with its reloads, and the sinking intro light.
public class J06Loading
{
    /// <summary>
    /// Builds the overlay on an inactive object so loadPan is assigned and parented before the
    /// component wakes; activating only after this wiring means its startup code already sees the
    /// panel.
    /// </summary>
    static Checkifsceneloading Overlay()
    {
        GameObject g = Host.Make("Overlay", active: false);
        Checkifsceneloading c = g.AddComponent<Checkifsceneloading>();
        c.loadPan = Host.Make("loadPan");
        c.loadPan.transform.parent = g.transform;
        g.SetActive(true);
        return c;
    }

    static LoadingScreen Loading()
    {
        LoadingScreen s = Host.Make<LoadingScreen>("Loading");
        s.hints = new List<string> { "hint a", "hint b" };
        s.hintText = Host.Make<Text>("hint");
        s.text = Host.Make<Text>("text");
        s.waiting = Host.Make<Text>("waiting");
        s.logo = Host.Make<RawImage>("logo");
        s.mishPan = Host.Make("mishPan");
        s.fadeOut = Host.Make("fadeOut");
        return s;
    }

    [Fact]
    public void OverlayIsKeptOnceAndShowsDuringTransitions()
    {
        Host.Reset();
        // The private static "created" flag is cleared by reflection so this test's overlay counts
        // as the first one; a value left by an earlier test would otherwise decide which instance
        // survives.
        typeof(Checkifsceneloading).GetField("created", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        EndRandomy.leaving = DownFloor.activated = HubStarter.starting = false;
        Checkifsceneloading copy = null;
        // Every later scene load through Host builds another overlay, kept in copy; the assert
        // that copy is gone checks that an overlay made by a loaded scene is destroyed when one
        // already exists.
        Host.Scenes(s => copy = Overlay(), "hub", "floor");
        Host.OpenScene("hub");
        Checkifsceneloading overlay = Overlay();
        KeepHere kept = Host.Make<KeepHere>("kept");

        // Any transition flag should show the panel: starting from the hub is checked here and
        // going down a floor further on.
        HubStarter.starting = true;
        Host.Frame();
        Assert.True(overlay.loadPan.activeSelf);
        Assert.True(Checkifsceneloading.loading);
        HubStarter.starting = false;
        // Loading "floor" with the flag off checks that the overlay and the KeepHere object both
        // survive the load and that the panel hides again.
        SceneManager.LoadScene("floor");
        Host.Frame();
        Assert.False(overlay.loadPan.activeSelf);
        Assert.False(Checkifsceneloading.loading);
        Assert.True(overlay);
        Assert.True(kept);
        Assert.False(copy);

        DownFloor.activated = true;
        Host.Frame();
        Assert.True(overlay.loadPan.activeSelf);
        DownFloor.activated = false;
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ScreenGoesFromGeneratingToLetsGo()
    {
        Host.Reset();
        RandomMaster.reallyReady = RandomMaster.failed = PossibleExits.waitPlease = false;
        ShowGoldenPath.checker = 0;
        LoadingScreen screen = Loading();
        Transform light = Host.Make<IntroLight>("light").transform;

        // With checker at 0 and nothing ready, half a second of frames shows the generating text,
        // one of the two hints, and the light at -1.5 on y.
        Host.Frame(0.5f);
        Assert.Equal("Generating...", screen.text.text);
        Assert.StartsWith("hint", screen.hintText.text);
        Assert.Equal(-1.5f, light.position.y, 4);
        ShowGoldenPath.checker = 1;
        Host.Frame(0.5f);
        Assert.Equal("Checking...", screen.text.text);
        Assert.Equal("", screen.waiting.text);
        // Three more half-second frames, 1.5 seconds in all, must pass before the waiting text
        // reads "Nice" and the logo turns cyan.
        Host.Frames(3, 0.5f);
        Assert.Equal("Nice", screen.waiting.text);
        Assert.Equal(Color.cyan, screen.logo.color);

        ShowGoldenPath.checker = 0;
        RandomMaster.reallyReady = true;
        Host.Frame(0.5f);
        Assert.Equal("Let's go!", screen.text.text);
        Assert.True(screen.fadeOut.activeSelf);
        // The intro light should be destroyed as soon as the screen reports ready; Unity's
        // overloaded bool on a destroyed object makes this assert false.
        Assert.False(light);
        Assert.False(LoadingScreen.loaded);
        // loaded turns true only after three more half-second frames, and then the mission panel
        // shows and the screen hides itself; no scene is loaded on success.
        Host.Frames(3, 0.5f);
        Assert.True(LoadingScreen.loaded);
        Assert.True(screen.mishPan.activeSelf);
        Assert.False(screen.gameObject.activeSelf);
        Assert.Empty(Host.loaded);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FailedOrSlowGenerationReloadsTheFloor()
    {
        Host.Reset();
        // Both scenes are registered with no per-load setup, so a reload only appears as an entry
        // in Host.loaded.
        Host.Scenes(s => { }, "hub", "floor");
        Host.OpenScene("floor");
        // Ready but failed generation reloads the current scene at once, so Host.loaded holds
        // "floor".
        RandomMaster.reallyReady = RandomMaster.failed = true;
        PossibleExits.waitPlease = false;
        ShowGoldenPath.checker = 0;
        LoadingScreen screen = Loading();
        Host.Frame();
        Assert.Equal("Hold on...", screen.text.text);
        Assert.Equal(new[] { "floor" }, Host.loaded);

        RandomMaster.reallyReady = RandomMaster.failed = false;
        screen = Loading();
        // With generation neither ready nor failed, 29.5 seconds in half-second frames leaves only
        // the earlier load; one more frame, 30 seconds in all, shows the hold text and adds a
        // second load.
        Host.Run(29.5f, 0.5f);
        Assert.Single(Host.loaded);
        Assert.Equal("Generating...", screen.text.text);
        Host.Frame(0.5f);
        Assert.Equal("Hold on...", screen.text.text);
        Assert.Equal(2, Host.loaded.Count);
    }
}
