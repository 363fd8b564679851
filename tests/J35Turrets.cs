/*
 * Tests a turret from repair to shooting. Build resets the host and the static prices, upgrades
 * and counters, gives the turret a swivel, texts, a light and an inactive bullet prefab, and
 * touches it with the player. Enemy places Enemy-tagged objects on the x axis. Reload counts plays
 * of the turret's AudioSource, which the facts treat as shots.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J35: a turret is repaired with parts, then shoots the nearest enemy in range while the floor has power.
public class J35Turrets
{
    turretScript tur;
    AudioSource aud;

    void Build()
    {
        Host.Reset();
        RandomMaster.powerOut = 100; RandomMaster.level = 1; Perks.partPrice = 1;
        RobotMakerPan.t1 = RobotMakerPan.t2 = RobotMakerPan.t3 = 0;
        // All rate and explosive upgrades start at 0, so the base reload of 2 seconds is what gets
        // measured.
        UpgradePan.turretRate = 0; Perks.turretRate = 0; Perks.explode = 0; UpgradePan.explosive = 0;
        CurrentMission.target = 3; CurrentMission.current = 0; StatPanel.turrets = 0; CanvasCont.parts = 10;
        tur = Host.Make<turretScript>("turret");
        aud = tur.gameObject.AddComponent<AudioSource>();
        tur.swiv = Host.Make("swivel");
        tur.fireFrom = tur.swiv.transform;
        tur.partIcon = Host.Make("icon");
        GameObject canvas = Host.Make("canvas");
        canvas.AddComponent<Canvas>(); canvas.AddComponent<GraphicRaycaster>();
        tur.text = Host.Make<Text>("text");
        tur.text.transform.parent = canvas.transform;
        tur.costText = Host.Make<Text>("cost");
        tur.light = Host.Make<Light>("light");
        tur.bullet = Host.Make("bullet", active: false); // a prefab
        tur.bullet.AddComponent<Bullet>();
        Host.Touch(Host.Make<Collider>("player", "Player"), tur.gameObject.AddComponent<Collider>());
    }

    static GameObject Enemy(float x)
    {
        GameObject e = Host.Make("enemy", "Enemy");
        e.transform.position = new Vector3(x, 0, 0);
        return e;
    }

    // Seconds from one shot to the next.
    float Reload()
    {
        // Gives up after 200 frames of 0.05, so a silent turret returns 10 instead of looping
        // forever.
        int shots = aud.playCount, frames = 0;
        while (aud.playCount == shots && frames < 200) { Host.Frame(0.05f); frames++; }
        return frames * 0.05f;
    }

    [Fact]
    public void RepairedTurretShootsTheNearestEnemyInRange()
    {
        Build();
        Host.Frame();
        // The cost reads 15 with partPrice 1. Ten parts cannot pay it, and twenty leave 5.
        Assert.Equal(("Fix (E)", "15"), (tur.text.text, tur.costText.text));
        Host.Press(KeyCode.E); // 10 parts are too few
        Host.Frame();
        Assert.Equal(("Fix (E)", 10), (tur.text.text, CanvasCont.parts));

        CanvasCont.parts = 20;
        // At 30 units this enemy stays out of range.
        Enemy(30);
        Host.Press(KeyCode.E);
        Host.Frame();
        Assert.Equal((5, 1, 1), (CanvasCont.parts, CurrentMission.current, StatPanel.turrets));
        Host.Run(3);
        Assert.Equal(0, aud.playCount); // out of range

        Enemy(10);
        // The enemy at -8 is nearer than the one at 10 and is picked; the first shot comes in the
        // same frame.
        GameObject nearer = Enemy(-8);
        Host.Frame();
        Assert.Equal(1, aud.playCount);
        Assert.Same(nearer, tur.enemy);
        // The gap between shots is 2 seconds, give or take one 0.05 frame.
        Assert.InRange(Reload(), 2f, 2.06f);

        // Measuring the reload already counted shot 2; with power cut, no third shot follows.
        RandomMaster.powerOut = -1;
        Host.Run(5);
        Assert.Equal("NO POWER", tur.text.text);
        Assert.Equal(Color.red, tur.light.color);
        Assert.Equal(2, aud.playCount);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HubUpgradeTakesAQuarterSecondOffTheReloadAtEveryLevel()
    {
        Build();
        CanvasCont.parts = 20;
        Enemy(5);
        Host.Frame();
        Host.Press(KeyCode.E);
        Host.Frame();
        for (int level = 1; level <= 4; level++)
        {
            UpgradePan.turretRate = level;
            // The first Reload only lines up with a shot, so the second measures a full gap; level
            // 2 expects 2 - 0.5 = 1.5 seconds.
            Reload();
            float expected = 2 - level * 0.25f;
            Assert.InRange(Reload(), expected, expected + 0.06f);
        }
    }
}
