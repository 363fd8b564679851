// The start. The engine loads the scripts from scenes, which are not written here, so this program plays the
// engine's part: it builds the settings menu's objects in code, clicks a few options as the buttons would,
// applies them and prints the labels and the applied values; then it builds the main menu (MenuTest with its
// panels, the logo, the progress panel), clicks Back and Restart and prints the open panel and the logo.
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

    static void ShowMenu(MenuTest menu, GameObject logo)
    {
        foreach (GameObject pan in menu.pans)
            if (pan.activeSelf) Console.WriteLine("  open panel: " + pan.name + ", logo " + (logo.activeSelf ? "shown" : "hidden"));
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

        // The main menu: the panels are MenuTest's children, so they stay with it across scenes.
        Host.OpenScene("menu");
        GameObject root = Host.Make("Main menu", active: false);
        MenuTest mainMenu = root.AddComponent<MenuTest>();
        mainMenu.pans = new GameObject[5];
        for (int i = 0; i < mainMenu.pans.Length; i++)
        {
            mainMenu.pans[i] = Host.Make(i == 0 ? "main menu (0)" : "panel " + i);
            mainMenu.pans[i].transform.parent = root.transform;
        }
        root.SetActive(true);
        GameObject logo = Host.Make("logo");
        Host.Make<CRTMenuCanvas>("Menu canvas").logo = logo;
        ProgressMenu progress = Host.Make<ProgressMenu>("Progress");
        Host.Frames(3);
        Console.WriteLine("Main menu");
        ShowMenu(mainMenu, logo);
        Console.WriteLine("Clicked: Back");
        progress.Back();
        Host.Frame();
        ShowMenu(mainMenu, logo);
        Console.WriteLine("Clicked: Restart");
        progress.Restart();
        Host.Frame();
        ShowMenu(mainMenu, logo);
    }
}
