// The start. The engine loads the scripts from scenes, which are not written here, so this program plays the
// engine's part: it builds the settings menu's objects in code, clicks a few options as the buttons would,
// applies them and prints the labels and the applied values.
using System;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

static class Program
{
    static Button MakeButton(string name)
    {
        Button b = Host.Make<Button>(name);
        Host.Make<Text>(name + " label").transform.parent = b.transform;
        return b;
    }

    static void Main()
    {
        Host.Reset();
        GameObject menu = Host.Make("Settings", active: false);
        Settings settings = menu.AddComponent<Settings>();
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
        CRTEffect crt = Host.Make<CRTEffect>("Camera");
        crt.gameObject.AddComponent<CRTToggle>().effect = crt;
        menu.SetActive(true);
        Host.Frames(3);

        Console.WriteLine("Clicked: Bloom, Resolution, Apply");
        settings.Bloom();
        settings.Resolution();
        settings.Apply();
        Host.Frame();

        foreach (Button b in new[] { settings.resBut, settings.wideBut, settings.fullBut, settings.qualityBut, settings.bloomBut,
            settings.colourBut, settings.grainBut, settings.blurBut, settings.shakeBut, settings.musicBut, settings.shadowBut,
            settings.vsyncBut, settings.crtBut })
            Console.WriteLine("  " + b.GetComponentInChildren<Text>().text);
        Console.WriteLine("Applied: screen " + Screen.width + " x " + Screen.height + (Screen.fullScreen ? " fullscreen" : " windowed")
            + ", bloom " + (settings.post.bloom.enabled ? "on" : "off") + ", grain " + (settings.post.grain.enabled ? "on" : "off")
            + ", vsync " + QualitySettings.vSyncCount + ", shadows " + QualitySettings.shadows + ", CRT " + (crt.enabled ? "on" : "off"));
    }
}
