/*
 * The first test runs IntroText in half-second frames: captions change with time, hp is set to
 * 100, and holding Space fills a skip value that resets when let go. Once skip is full, the
 * cutscene loads. The second test checks that IntroCutscene loads the hub only when 35 seconds
 * have passed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J05: the new-game intro: captions over time, hold space to skip; the cutscene moves on after its time.
public class J05Intro
{
    [Fact]
    public void CaptionsAndHoldSpaceSkip()
    {
        Host.Reset();
        // The builder does nothing, because only the scene names and their order matter here.
        Host.Scenes(s => { }, "menu", "intro", "cutscene");
        Host.OpenScene("intro");
        CanvasCont.hp = 3;
        IntroText intro = Host.Make<IntroText>("Intro");
        intro.text = Host.Make<Text>("caption");
        intro.skipper = Host.Make("skipper");
        intro.slide = Host.Make<Slider>("bar");

        Host.Frame(0.5f);
        Assert.Equal("In the distant future, year 2005...", intro.text.text);
        // The intro sets hp to 100 on its first frame, overwriting the 3 set above.
        Assert.Equal(100, CanvasCont.hp);
        Assert.False(intro.skipper.activeSelf);
        Host.Run(10, 0.5f);
        Assert.Equal("all of the PAMPS have been stolen by PAMP Bandits.", intro.text.text);

        // Letting go early empties the bar.
        Host.Hold(KeyCode.Space);
        Host.Frames(2, 0.5f);
        // Each held half-second frame adds 25, so two frames give 50; letting go drops skip back
        // to 0.
        Assert.Equal(50f, intro.skip);
        Assert.True(intro.skipper.activeSelf);
        Host.Release(KeyCode.Space);
        Host.Frame(0.5f);
        Assert.Equal(0f, intro.skip);
        Assert.False(intro.skipper.activeSelf);
        Assert.Empty(Host.loaded);

        Host.Hold(KeyCode.Space);
        Host.Frames(3, 0.5f);
        Assert.Equal(75f, intro.skip);
        // The bar lags skip by one step of 25; the fourth held frame reaches 100 and loads the
        // cutscene.
        Assert.Equal(50f, intro.slide.value);
        Assert.Empty(Host.loaded);
        Host.Frame(0.5f);
        Assert.Equal(new[] { "cutscene" }, Host.loaded);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CutsceneLoadsNextSceneAfter35Seconds()
    {
        Host.Reset();
        Host.Scenes(s => { }, "menu", "cutscene", "hub");
        Host.OpenScene("cutscene");
        Host.Make<IntroCutscene>("Cutscene");
        // 34.5 s gives no load; one more half-second frame reaches 35 s, and the hub loads.
        Host.Run(34.5f, 0.5f);
        Assert.Empty(Host.loaded);
        Host.Frame(0.5f);
        Assert.Equal(new[] { "hub" }, Host.loaded);
    }
}
