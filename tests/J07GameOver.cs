/*
 * Drives one GameOver screen through two frames and a run of Hub calls, after setting statics for
 * run totals, records and mission state. The first frame shows a completed mission in hell mode
 * with a new high score saved and the cursor unlocked; the second, with changed statics, shows a
 * failed mission, a higher saved floor and no "NEW!" label. The Hub calls then check that an
 * unreported mission is counted as failed only once and that the hub scene loads on the next
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J07: the game-over screen shows the run, raises and saves the records; Hub counts an unreported mission once.
public class J07GameOver
{
    [Fact]
    public void ResultsRecordsAndHub()
    {
        Host.Reset();
        MenuTest.returnToHub = MenuTest.pauseSettings = HubStarter.reallyStart = false;
        MenuTest.menu = 0;
        MenuTest.perks = 3;
        MenuTest.enemies = 20;
        MenuTest.guardians = 1;
        MenuTest.floors = 2;
        CanvasCont.score = 500;
        StatPanel.highestScore = 300;
        StatPanel.highestFloor = 5;
        RandomMaster.level = 7;
        RandomMaster.hell = true;
        CurrentMission.active = true;
        CurrentMission.failed = CurrentMission.mishStated = false;
        HubMissionStats.failed = 2;
        Cursor.lockState = CursorLockMode.Locked;
        // MenuTest is added while its object is inactive so pans and hubScene are set before it
        // wakes; the empty pans array gives it no panels to handle.
        MenuTest menu = Host.Make("MenuTest", active: false).AddComponent<MenuTest>();
        menu.pans = new GameObject[0];
        menu.hubScene = "hub";
        menu.gameObject.SetActive(true);
        GameOver over = Host.Make<GameOver>("GameOver");
        over.score = Host.Make<Text>("score");
        over.highScoreText = Host.Make<Text>("high");
        over.newText = Host.Make<Text>("new");
        over.enemies = Host.Make<Text>("enemies");
        over.guardians = Host.Make<Text>("guardians");
        over.floors = Host.Make<Text>("floors");
        over.mishEndText = Host.Make<Text>("mish");
        over.perksText = Host.Make<Text>("perks");
        over.rewardColletText = Host.Make<Text>("reward");

        Host.Frame();
        Assert.Equal("Mission Complete", over.mishEndText.text);
        Assert.Equal(Color.green, over.mishEndText.color);
        Assert.Equal("(Collect reward at the hub)", over.rewardColletText.text);
        // Score 500 beats highestScore 300, so the high score text is 500, NEW! shows and "high"
        // is saved; "highfloor" is 5 while hell is on, although level is 7.
        Assert.Equal("500", over.highScoreText.text);
        Assert.Equal("NEW!", over.newText.text);
        Assert.Equal(500, PlayerPrefs.GetInt("high"));
        Assert.Equal(5, PlayerPrefs.GetInt("highfloor"));
        Assert.Equal("3 20 1 2", string.Join(" ", over.perksText.text, over.enemies.text, over.guardians.text, over.floors.text));
        Assert.Equal(CursorLockMode.None, Cursor.lockState);

        RandomMaster.hell = false;
        CurrentMission.failed = true;
        StatPanel.highestScore = 900;
        Host.Frame();
        // With hell off, level 7 becomes the saved highest floor, and highestScore 900 now beats
        // score 500 so NEW! clears.
        Assert.Equal(7, PlayerPrefs.GetInt("highfloor"));
        Assert.Equal("Mission Failed", over.mishEndText.text);
        Assert.Equal("", over.newText.text);
        Assert.Equal("900", over.highScoreText.text);

        // While failed is still true, Hub leaves the count at 2; after failed is cleared, two Hub
        // calls raise it only to 3 and save 3 under "failmish".
        over.Hub();
        Assert.Equal(2, HubMissionStats.failed);
        CurrentMission.failed = false;
        over.Hub();
        over.Hub();
        Assert.Equal(3, HubMissionStats.failed);
        Assert.Equal(3, PlayerPrefs.GetInt("failmish"));
        Host.Frame();
        Assert.Equal(new[] { "hub" }, Host.loaded);
        Assert.Empty(Host.Errors);
    }
}
