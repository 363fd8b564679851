/*
 * Checks HeadFallOff on an enemy with a Head-tagged child that has a collider and a Rigidbody. A
 * Bullet touch detaches an unarmoured head, marks the enemy headless, starts the neck sparks and
 * awards Perks.headBonus, while an armoured head ignores the hit. Build returns the enemy, the
 * head and a bullet collider after one frame, so both tests start with every component awake.
 */
using UnityEngine;
using Xunit;

// J12: a bullet knocks an unarmoured enemy head off for the headhunter bonus.
public class J12HeadFallOff
{
    (Enemy, HeadFallOff, Collider) Build()
    {
        Host.Reset();
        RandomMaster.level = 1; NextLevelCont.extraSelect = 0;
        Perks.headBonus = 2; Perks.headCurrent = 0; Perks.headBonusTime = 0;
        Enemy e = Host.Make("enemy", "Enemy").AddComponent<Enemy>();
        e.maxHealth = 5;
        GameObject head = Host.Make("head", "Head", parent: e.gameObject);
        head.AddComponent<Rigidbody>();
        head.AddComponent<Collider>();
        HeadFallOff h = head.AddComponent<HeadFallOff>();
        h.armour = Host.Make("armour", parent: head);
        h.mySparks = Host.Make("mySparks", parent: head);
        h.sparks = Host.Make("neckSparks", parent: e.gameObject);
        Collider bullet = Host.Make("bullet", "Bullet").AddComponent<Collider>();
        Host.Frame();
        return (e, h, bullet);
    }

    [Fact]
    public void BulletKnocksHeadOffForTheBonus()
    {
        (Enemy e, HeadFallOff h, Collider bullet) = Build();
        // With headBonus 2 the hit gives headCurrent 2 and a 5-second bonus time; the head is
        // unparented and falls under gravity.
        Host.Touch(bullet, h.GetComponent<Collider>());
        Host.Frame();
        Assert.True(e.headless);
        Assert.True(h.off);
        Assert.Null(h.transform.parent);
        Assert.Equal((5f, 2), (Perks.headBonusTime, Perks.headCurrent));
        Assert.True(h.GetComponent<Rigidbody>().useGravity);
        Assert.True(h.sparks.activeSelf);

        // A second hit on the loose head counts nothing more; it goes after 10 seconds.
        Host.Part(bullet, h.GetComponent<Collider>());
        Host.Frame();
        Host.Touch(bullet, h.GetComponent<Collider>());
        Host.Run(10);
        Assert.Equal(2, Perks.headCurrent);
        Assert.True(h == null);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ArmouredHeadIgnoresBullets()
    {
        (Enemy e, HeadFallOff h, Collider bullet) = Build();
        // Armour is set after the first frame and before the hit; the head stays on the enemy and
        // nothing is counted.
        h.armoured = true;
        Host.Touch(bullet, h.GetComponent<Collider>());
        Host.Frame();
        Assert.False(e.headless);
        Assert.False(h.off);
        Assert.True(h.armour.activeSelf);
        Assert.Equal(e.transform, h.transform.parent);
        Assert.Equal(0, Perks.headCurrent);
    }
}
