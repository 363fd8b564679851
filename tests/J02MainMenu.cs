/*
 * Clears the shared menu statics, then builds a MenuTest with five child panels, a CRTMenuCanvas
 * holding a logo, and a ProgressMenu. Each step changes which panel is open, through Back, through
 * Restart or by setting MenuTest.panOpen directly. One frame later the test checks the shown panel
 * and whether the logo appears.
 */
using UnityEngine;
using Xunit;

// J02: the main menu shows the panel of MenuTest.panOpen, and the logo only on the main panel (0).
public class J02MainMenu
{
    [Fact]
    public void PanelCodesSwitchPanelAndLogo()
    {
        Host.Reset();
        Host.OpenScene("menu");
        // These statics outlive a test, so they are cleared before the menu is built.
        MenuTest.panOpen = MenuTest.menu = 0;
        MenuTest.returnToHub = MenuTest.pauseSettings = HubStarter.reallyStart = false;
        CanvasCont.yourPamps = 0;
        // After the first frame, the saved pamps count of 7 is expected in CanvasCont.yourPamps.
        PlayerPrefs.SetInt("pamps", 7);
        GameObject root = Host.Make("Menu", active: false);
        MenuTest menu = root.AddComponent<MenuTest>();
        menu.pans = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            menu.pans[i] = Host.Make("pan" + i);
            menu.pans[i].transform.parent = root.transform;
        }
        root.SetActive(true);
        GameObject logo = Host.Make("logo");
        Host.Make<CRTMenuCanvas>("Canvas").logo = logo;
        ProgressMenu progress = Host.Make<ProgressMenu>("Progress");

        Host.Frame();
        Assert.Equal(7, CanvasCont.yourPamps);
        Assert.True(menu.pans[0].activeSelf);
        Assert.False(menu.pans[2].activeSelf);
        Assert.True(logo.activeSelf);

        progress.Back();
        Host.Frame();
        Assert.True(menu.pans[2].activeSelf);
        Assert.False(menu.pans[0].activeSelf);
        Assert.False(logo.activeSelf);

        progress.Restart();
        Host.Frame();
        Assert.True(menu.pans[4].activeSelf);
        Assert.False(menu.pans[2].activeSelf);
        Assert.False(logo.activeSelf);

        // A direct write with no method call still takes effect on the next frame, so the open
        // panel is read again each frame.
        MenuTest.panOpen = 0;
        Host.Frame();
        Assert.True(menu.pans[0].activeSelf);
        Assert.False(menu.pans[4].activeSelf);
        Assert.True(logo.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
