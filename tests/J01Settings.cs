/*
 * Builds a settings menu with thirteen buttons, each given a child Text label, plus a
 * post-processing profile and a camera carrying CRTEffect and CRTToggle. The first test clicks
 * buttons and checks that only labels and colours change until Apply. Apply then pushes the
 * choices to the screen, quality settings, the bloom profile, AudioController and the CRT effect,
 * and Reset brings back the defaults. The second test checks that an out-of-range resolution index
 * changes nothing.
 */
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Xunit;

// J01: the settings menu. Clicks change only the labels until Apply pushes them to the engine.
public class J01Settings
{
    Settings settings;
    CRTEffect crt;

    /// <summary>
    /// GetComponentInChildren also searches children, which is where MakeButton put the Text, so
    /// this finds the button's own label.
    /// </summary>
    Text Label(Button b) => b.GetComponentInChildren<Text>();

    Button MakeButton(string name)
    {
        Button b = Host.Make<Button>(name);
        Host.Make<Text>(name + " label").transform.parent = b.transform;
        return b;
    }

    void Build()
    {
        Host.Reset();
        // The menu stays inactive until every field below is set, and is switched on only at the
        // end of Build.
        GameObject menu = Host.Make("Settings", active: false);
        settings = menu.AddComponent<Settings>();
        settings.post = ScriptableObject.CreateInstance<PostProcessingProfile>();
        settings.vsyncBut = MakeButton("vsync");
        settings.grainBut = MakeButton("grain");
        settings.blurBut = MakeButton("blur");
        settings.qualityBut = MakeButton("quality");
        settings.shakeBut = MakeButton("shake");
        settings.bloomBut = MakeButton("bloom");
        settings.colourBut = MakeButton("colour");
        settings.musicBut = MakeButton("music");
        settings.resBut = MakeButton("resolution");
        settings.fullBut = MakeButton("full");
        settings.wideBut = MakeButton("wide");
        settings.shadowBut = MakeButton("shadow");
        settings.crtBut = MakeButton("crt");
        crt = Host.Make<CRTEffect>("Camera");
        // CRTToggle gets the effect directly; the test expects the effect off after the first
        // frame and on only once Apply runs with CRT chosen.
        crt.gameObject.AddComponent<CRTToggle>().effect = crt;
        menu.SetActive(true);
        Host.Frame();
    }

    [Fact]
    public void ClicksChangeLabelsAndApplyPushesThem()
    {
        Build();
        Assert.Equal(1920, Screen.width);
        Assert.True(settings.post.bloom.enabled);
        Assert.Equal(1, settings.post.bloom.settings.lensDirt.intensity);
        Assert.False(crt.enabled);

        // Each call stands for one click: one Bloom click gives "Bloom (OFF)", one Resolution
        // click gives 800 x 450, and one CRT click gives "CRT FILTER (ON)" in cyan.
        settings.Bloom();
        settings.Resolution();
        settings.Music();
        settings.Shadows();
        settings.vSync();
        settings.Crt();
        Host.Frame();
        Assert.Equal("Bloom (OFF)", Label(settings.bloomBut).text);
        Assert.Equal("Resolution (800 x 450)", Label(settings.resBut).text);
        Assert.Equal("MUSIC (OFF)", Label(settings.musicBut).text);
        Assert.Equal("CRT FILTER (ON)", Label(settings.crtBut).text);
        Assert.Equal(Color.cyan, Label(settings.crtBut).color);
        // Until Apply the engine keeps its values: width 1920, bloom on, music on, CRT off.
        Assert.Equal(1920, Screen.width);
        Assert.True(settings.post.bloom.enabled);
        Assert.True(AudioController.music);
        Assert.False(crt.enabled);

        settings.Apply();
        Host.Frame();
        Assert.Equal(800, Screen.width);
        Assert.Equal(450, Screen.height);
        Assert.False(settings.post.bloom.enabled);
        Assert.False(AudioController.music);
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.Equal(ShadowQuality.Disable, QualitySettings.shadows);
        Assert.True(crt.enabled);

        // From OFF, Bloom expects bloom on with lens dirt 0, distinct from the DIRTY state with
        // dirt 1. After AspectRatio, two Resolution clicks expect 1600 x 1200.
        settings.Bloom();
        settings.AspectRatio();
        settings.Resolution();
        settings.Resolution();
        settings.Apply();
        // No frame runs between Apply and these checks, so Apply is expected to take effect at
        // once.
        Assert.True(settings.post.bloom.enabled);
        Assert.Equal(0, settings.post.bloom.settings.lensDirt.intensity);
        Assert.Equal(1600, Screen.width);
        Assert.Equal(1200, Screen.height);

        settings.Reset();
        Host.Frame();
        Assert.Equal(1920, Screen.width);
        Assert.Equal(1, settings.post.bloom.settings.lensDirt.intensity);
        Assert.Equal("Bloom (DIRTY)", Label(settings.bloomBut).text);
        Assert.Equal("Aspect Ratio (16:9)", Label(settings.wideBut).text);
        Assert.False(crt.enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OutOfRangeResolutionLeavesLabelAndScreen()
    {
        Build();
        settings.Resolution();
        settings.Apply();
        Host.Frame();
        // Setting the index directly skips the clicks; index 3 is expected to be out of range, so
        // Apply leaves both label and screen at 800 x 450.
        settings.resolution = 3;
        settings.Apply();
        Host.Frame();
        Assert.Equal("Resolution (800 x 450)", Label(settings.resBut).text);
        Assert.Equal(800, Screen.width);
        Assert.Equal(450, Screen.height);
    }
}
