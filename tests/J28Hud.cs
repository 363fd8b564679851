/*
 * Tests the in-level HUD and two pop-up components by building them on scratch objects, advancing
 * simulated frames and checking their texts, active flags and the shared static game state. Build
 * uses reflection to fill every public GameObject or Component field of CanvasCont, so no
 * reference is left null. It then resets the many statics the HUD reads, after the HUD has run its
 * first frame. Each test starts from Host.Reset.
 */
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Xunit;

// J28: the in-level HUD (CanvasCont) with regen, air, caps, death and the win bonuses; pop-ups and bonus bar.
public class J28Hud
{
    CanvasCont hud;

    void Build()
    {
        Host.Reset();
        // Registers the three scene names the HUD may load. The tests later read Host.loaded to
        // see which one was chosen.
        Host.Scenes(name => { }, "level", "next", "rip");
        Host.OpenScene("level");
        MissionStats stats = Host.Make<MissionStats>("mission", "Mission");
        stats.goalTime = 100;
        stats.pamps = 1;
        stats.crawley = 1;
        GameObject g = Host.Make("hud", active: false);
        g.AddComponent<AudioSource>();
        hud = g.AddComponent<CanvasCont>();
        // Each public field of type GameObject gets a new object. Each Component-typed field gets
        // a new object carrying that component type.
        foreach (var f in typeof(CanvasCont).GetFields())
            if (f.FieldType == typeof(GameObject)) f.SetValue(hud, Host.Make(f.Name));
            else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(hud, Host.Make(f.Name).AddComponent(f.FieldType));
        Host.Make<Text>("eggNum").transform.parent = hud.eggPic.transform;
        Host.Make<Text>("hot").transform.parent = hud.heat.transform;
        hud.post = ScriptableObject.CreateInstance<PostProcessingProfile>();
        g.SetActive(true);
        // One frame runs the HUD's startup. The statics are reset only after it, so any values set
        // while starting are overwritten.
        Host.Frame();
        Perks.maxHealth = 100;
        Perks.maxAmmo = 50;
        Perks.oxygen = 2;
        Perks.shield = Perks.regen = UpgradePan.regen = 0;
        CanvasCont.shield = CanvasCont.score = 0;
        CanvasCont.hp = 100;
        CanvasCont.yourPamps = 0;
        CanvasCont.multi = 1;
        Gun.ammo = 10;
        RandomMaster.level = 4;
        RandomMaster.powerOut = 100;
        RandomMaster.eliteSpawn = 0;
        EndRandomy.leaving = DownFloor.activated = false;
        UnderwaterWilson.underwater = false;
        MenuTest.randy = 1;
        CurrentMission.active = false;
    }

    [Fact]
    public void ShowsRegeneratesDrownsAndClamps()
    {
        Build();
        CanvasCont.golds = 1200;
        CanvasCont.score = 300;
        CanvasCont.multi = 3;
        CanvasCont.hp = 150;
        Gun.ammo = 80;
        Host.Frames(2);
        // Display clamps to the caps: hp 150 shows as 100 / 100, and ammo 80 shows as
        // Perks.maxAmmo 50. Level 4 shows as Floor: -4 and multi 3 as X3.
        Assert.Equal("100 / 100", hud.health.text);
        Assert.Equal("50", hud.ammo.text);
        Assert.Equal("£1200", hud.gold.text);
        Assert.Equal("300", hud.scoreT.text);
        Assert.Equal("X3", hud.multiT.text);
        Assert.Equal("Floor: -4", hud.floor.text);

        Perks.shield = 20;
        UpgradePan.regen = Perks.regen = 1;
        CanvasCont.hp = 50;
        CanvasCont.lastHit = 0;
        // With shield perk 20 and regen 1, hp 50 regains 8 to 10 points in 4.5 s while the shield
        // is still 0. After a further 1.5 s the shield is about 10.
        Host.Run(4.5f);
        Assert.Equal(0f, CanvasCont.shield);
        Assert.InRange(CanvasCont.hp, 58, 60);
        Host.Run(1.5f);
        Assert.InRange(CanvasCont.shield, 9f, 11f);

        UpgradePan.regen = Perks.regen = 0;
        CanvasCont.hp = 100;
        UnderwaterWilson.underwater = true;
        // With Perks.oxygen 2, ten seconds underwater leave o2 at 50 and cost no health. The next
        // 11 s cost between 14 and 21 hp, which is two or three losses of 7.
        Host.Run(10f);
        Assert.Equal(50f, hud.o2, 0);
        Assert.True(hud.underwater.activeSelf && hud.oxy.gameObject.activeSelf);
        Assert.Equal(100, CanvasCont.hp);
        Host.Run(11f);
        Assert.InRange(CanvasCont.hp, 100 - 7 * 3, 100 - 7 * 2);
        UnderwaterWilson.underwater = false;
        // About five seconds after leaving the water, the oxygen bar is hidden again.
        Host.Run(5.1f);
        Assert.False(hud.oxy.gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DeathFailsTheMissionOnceAndLoadsRip()
    {
        Build();
        CurrentMission.active = true;
        CurrentMission.complete = CurrentMission.mishStated = CurrentMission.failed = false;
        HubMissionStats.failed = 0;
        // hp 0 during an active mission marks it failed on the first frame and turns on the
        // profile's vignette.
        CanvasCont.hp = 0;
        Host.Frame();
        Assert.True(CurrentMission.failed);
        Assert.True(hud.post.vignette.enabled);
        // After 2 s the failure is recorded exactly once, in PlayerPrefs failmish and in
        // HubMissionStats. The rip scene is loaded only after a further 1.1 s.
        Host.Run(2f);
        Assert.Equal(1, PlayerPrefs.GetInt("failmish"));
        Assert.Equal(1, HubMissionStats.failed);
        Assert.Equal("You died.", hud.winText.text);
        Assert.Empty(Host.loaded);
        Host.Run(1.1f);
        Assert.Equal(new[] { "rip" }, Host.loaded);
    }

    [Fact]
    public void WinPaysTheBonusesAndLoadsTheNextScene()
    {
        Build();
        CanvasCont.score = 1200;
        CanvasCont.yourPamps = 1;
        CanvasCont.winTimer = 8;
        // Runs in 0.5 s steps. The score of 1200 gains +120 time bonus (goalTime 100), +150 for
        // one pamp out of one, and +0 for no crawley: 1200 + 120 + 150 = 1470.
        Host.Run(4.5f, 0.5f);
        Assert.Equal("Mission complete.", hud.winText.text);
        Assert.Equal("+120", hud.timeBonus.text);
        Assert.Equal("+150", hud.pampBonus.text);
        Assert.Equal("+0", hud.crawleyBonus.text);
        Assert.Equal(1470, CanvasCont.score);
        // The score stays at 1470 for another 3.5 s, so the bonuses are paid once. With winTimer
        // starting at 8, nothing loads after 8 s in total; next loads on the following half-second
        // frame.
        Host.Run(3.5f, 0.5f);
        Assert.Equal(1470, CanvasCont.score);
        Assert.Empty(Host.loaded);
        Host.Frame(0.5f);
        Assert.Equal(new[] { "next" }, Host.loaded);
    }

    [Fact]
    public void PopUpsAndBonusBarShowAndHide()
    {
        // The pop-ups get their own minimal setup, without Build.
        Host.Reset();
        GameObject g = Host.Make("pops", active: false);
        ChallengePan pop = g.AddComponent<ChallengePan>();
        pop.pan = Host.Make("pan");
        pop.lvlPan = Host.Make("lvlPan");
        pop.perkPan = Host.Make("perkPan");
        pop.challengeName = pop.levl = pop.perkNameText = pop.perkCurrentText = Host.Make<Text>("t");
        BonusCont bar = g.AddComponent<BonusCont>();
        bar.text = Host.Make<Text>("bonus");
        bar.slide = Host.Make<Slider>("slide");
        g.SetActive(true);
        Host.Frame();
        // timer 1 shows only the challenge pop-up. lvlTimer and perkTimer at 0 keep the level and
        // perk panels hidden.
        ChallengePan.timer = 1;
        ChallengePan.lvlTimer = ChallengePan.perkTimer = 0;
        ChallengePan.challenge = "Kill 50";
        Perks.tempBonus = 4;
        RandomMaster.level = 3;
        CanvasCont.golds = 0;
        // Bonus 4 with a 4 s timer shows PAY DAY! and the slider.
        BonusCont.bonus = 4;
        BonusCont.timer = 4;
        Host.Frame(0.25f);
        Assert.True(ChallengePan.showing && pop.pan.activeSelf);
        Assert.Equal("'Kill 50'", pop.challengeName.text);
        Assert.False(pop.lvlPan.activeSelf || pop.perkPan.activeSelf);
        Assert.Equal("PAY DAY!", bar.text.text);
        Assert.True(bar.slide.gameObject.activeSelf);
        // Four more 0.25 s frames pass the 1 s challenge timer and hide its panel. They also clear
        // the bonus text and slider, and golds rise from 0 to 12.
        Host.Frames(4, 0.25f);
        Assert.False(ChallengePan.showing || pop.pan.activeSelf);
        Assert.Equal("", bar.text.text);
        Assert.False(bar.slide.gameObject.activeSelf);
        Assert.Equal(12, CanvasCont.golds);
    }
}
