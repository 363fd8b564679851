/*
 * Checks career statistics built from saved PlayerPrefs counts: achievements and leaderboard
 * values sent to SteamUserStats, xp and level, ladder labels, page turning and rank-gated hub
 * items. Build resets the Steam records and the ChallengePan timers and flags, because a popup
 * that is already showing holds back new notices. It then fills the public Text, Slider and
 * GameObject fields of an inactive StatPanel and ChallengePan by reflection. Level-up sounds are
 * counted from the one-shots the AudioSource records, which shows how many levels have been
 * announced.
 */
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J23: career stats: xp and level from saved stats, ladders, challenges, achievements, leaderboards; level-gated hub items.
public class J23StatPanel
{
    StatPanel stats;
    AudioPlayer audio;

    void Build()
    {
        Host.Reset();
        // Both Steam records are statics that carry over between tests, so they are cleared before
        // each build.
        SteamUserStats.achievementsSet.Clear();
        SteamUserStats.bestScores.Clear();
        ChallengePan.timer = ChallengePan.lvlTimer = ChallengePan.perkTimer = 0;
        ChallengePan.showing = ChallengePan.lvlShowing = false;
        PlayerPrefs.SetInt("kills", 600);
        PlayerPrefs.SetInt("floors", 10);
        PlayerPrefs.SetInt("repairs", 3);
        PlayerPrefs.SetInt("high", 1200);
        PlayerPrefs.SetInt("highfloor", 9);
        GameObject g = Host.Make("Stats", active: false);
        stats = g.AddComponent<StatPanel>();
        foreach (var f in typeof(StatPanel).GetFields())
        {
            if (f.FieldType == typeof(Text)) f.SetValue(stats, Host.Make<Text>(f.Name));
            if (f.FieldType == typeof(Slider)) f.SetValue(stats, Host.Make<Slider>(f.Name));
            if (f.FieldType != typeof(GameObject)) continue;
            GameObject o = Host.Make(f.Name);
            // Objects whose field names end in Count get a slider with a Text under it, giving
            // each ladder a bar and a label to fill.
            if (f.Name.EndsWith("Count"))
            {
                Slider s = Host.Make<Slider>(f.Name + " bar");
                s.transform.parent = o.transform;
                Host.Make<Text>(f.Name + " label").transform.parent = s.transform;
            }
            f.SetValue(stats, o);
        }
        g.SetActive(true);
        GameObject p = Host.Make("Popups", active: false);
        ChallengePan popups = p.AddComponent<ChallengePan>();
        foreach (var f in typeof(ChallengePan).GetFields())
        {
            if (f.FieldType == typeof(Text)) f.SetValue(popups, Host.Make<Text>(f.Name));
            if (f.FieldType == typeof(GameObject)) f.SetValue(popups, Host.Make(f.Name));
        }
        p.SetActive(true);
        audio = Host.Make<AudioSource>("Audio").gameObject.AddComponent<AudioPlayer>();
        audio.lvlUp = new AudioClip();
    }

    /// <summary>
    /// Counts only plays of the lvlUp clip, so other sounds on the same source do not change the
    /// level-up count.
    /// </summary>
    int LevelUpSounds() => audio.GetComponent<AudioSource>().playedOneShots.Count(c => c == audio.lvlUp);

    [Fact]
    public void SavedStatsGiveLevelsAchievementsAndBoards()
    {
        Build();
        ButtonLocker button = Host.Make<Button>("Rank 3 button").gameObject.AddComponent<ButtonLocker>();
        button.levelReq = 3;
        PerkLocker perk = Host.Make<PerkLocker>("Rank 3 perk");
        perk.levelToUnlock = 3;
        perk.blocker = Host.Make("blocker");
        Toilet toilet = Host.Make<Collider>("Toilet").gameObject.AddComponent<Toilet>();
        toilet.pamp = Host.Make("pamp", "Pamp");
        Host.Frame();
        // 600 kills pass the thresholds 50, 250 and 575, and the floor achievements 3 and 7 are
        // set. All of these and both leaderboards arrive on the first frame.
        Assert.Equal(new[] { "KILL50", "KILL250", "KILL575", "FLOOR3", "FLOOR7" }, SteamUserStats.achievementsSet);
        Assert.Equal(1200, SteamUserStats.bestScores["HighestScore"]);
        Assert.Equal(9, SteamUserStats.bestScores["HighestFloor"]);

        // Ladders 4 + 3 + 1 + 1 + 1: xp 20 + 600 + 3 + 500 = 1123 passes 300 and 820, a level per popup.
        Host.Frame();
        Assert.Equal(2, stats.totalLevel);
        Assert.Equal(1123, stats.exp);
        Assert.Equal("600 / 1250", stats.killCountText.text);
        Assert.Equal("4", stats.killLvl.text);
        Assert.Equal("10 / 18", stats.floorCountText.text);
        // Only the first level is announced at once. The button and perk that need rank 3 stay
        // locked until the next level is shown.
        Assert.Equal(1, LevelUpSounds());
        Assert.False(button.GetComponent<Button>().interactable);
        Assert.True(perk.blocker.activeSelf);
        // After 4 more seconds the next level is still pending. It lands between 4 and 5.5
        // seconds, bringing a second sound and unlocking the rank 3 items.
        Host.Run(4f);
        Assert.Equal(2, stats.totalLevel);
        Assert.Equal(1, LevelUpSounds());
        Host.Run(1.5f);
        Assert.Equal(3, stats.totalLevel);
        Assert.Equal(2, LevelUpSounds());
        Assert.True(button.locked == false && button.GetComponent<Button>().interactable);
        Assert.False(perk.blocker.activeSelf);

        // An explosion unclogs the toilet: saved, and its challenge set once.
        Host.Touch(toilet.GetComponent<Collider>(), Host.Make<Collider>("Blast", "Explosion"));
        // Three frames of contact still leave exactly one TOILET entry, so the challenge is
        // recorded once. A second Pamp-tagged object appears beside toilet.pamp.
        Host.Frames(3);
        Assert.Equal(1, PlayerPrefs.GetInt("toilet"));
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Pamp").Length);
        Assert.Equal("COMPLETE!", stats.toiletText.text);
        Assert.Equal(1, SteamUserStats.achievementsSet.Count(a => a == "TOILET"));
        Assert.Equal(6, SteamUserStats.achievementsSet.Count);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BoardsKeepTheBestAndBusyPopupsHoldNotices()
    {
        Build();
        // A popup already showing with time left holds back achievements on the first frame; they
        // come through within 5.1 seconds.
        ChallengePan.timer = 1f;
        ChallengePan.showing = true;
        Host.Frame();
        Assert.Empty(SteamUserStats.achievementsSet);
        // A lower session score does not replace the stored 1200, while the higher floor 12
        // replaces 9.
        StatPanel.highestScore = 800;
        StatPanel.highestFloor = 12;
        Host.Run(5.1f);
        Assert.Contains("KILL50", SteamUserStats.achievementsSet);
        Assert.Equal(1200, SteamUserStats.bestScores["HighestScore"]);
        Assert.Equal(12, SteamUserStats.bestScores["HighestFloor"]);

        // Paging down from page 1 wraps to page 4, and paging up from page 4 wraps back to page 1.
        stats.PageDown();
        Host.Frame();
        Assert.True(stats.page4.activeSelf && !stats.page1.activeSelf);
        Assert.Equal("Page 4", stats.pageNumber.text);
        stats.PageUp();
        Host.Frame();
        Assert.True(stats.page1.activeSelf && !stats.page4.activeSelf);
    }

    [Fact]
    public void HubItemsFollowTheirValues()
    {
        Host.Reset();
        // These hub items reread the statics each frame: 7 shows the notice and the count, and 0
        // clears the notice and shows "0".
        CanvasCont.yourPamps = 7;
        CanvasCont.carryFuelCell = true;
        Text available = Host.Make<Text>("Available");
        available.gameObject.AddComponent<AvailableText>();
        PampCounter counter = Host.Make<PampCounter>("Counter");
        Text count = Host.Make<Text>("count");
        count.transform.parent = counter.transform;
        HubHolder holder = Host.Make<HubHolder>("Holder");
        holder.fuelCell = Host.Make("cell");
        Host.Frame();
        Assert.Equal("-You have available PAMPs-", available.text);
        Assert.Equal("7", count.text);
        Assert.True(holder.fuelCell.activeSelf);
        CanvasCont.yourPamps = 0;
        CanvasCont.carryFuelCell = false;
        Host.Frame();
        Assert.Equal("", available.text);
        Assert.Equal("0", count.text);
        Assert.False(holder.fuelCell.activeSelf);
    }
}
