/*
 * Builds one enemy ten units from the player, with a laser gun and a flame gun on its muzzle, then
 * drives time through Host and checks what each mode leaves in the scene. Build first sets the
 * static state that lasts between tests. It keeps the enemy and its prefabs inactive until every
 * field is set. The laser tests read the line renderer and count the Ouch spheres found by tag.
 * The flame test reads the flame gun's firing flag, counts the Flame shots and touches them to the
 * player to check shield and health.
 */
using UnityEngine;
using Xunit;

// J14: laser enemies burn the player with damage spheres where the beam lands; flame enemies spray flames.
public class J14LaserAndFlame
{
    /// <summary>
    /// Kept in a field so a test can move or disable the player after Build.
    /// </summary>
    Collider player;

    // An enemy 10 units from the player, firing every half second; its gun sits on its muzzle.
    LaserGun Build(bool flame)
    {
        Host.Reset();
        // These static fields keep their values from one test to the next, so each is set before
        // anything is built.
        RandomMaster.level = 4; NextLevelCont.extraSelect = 0; BonusCont.timer = 0; HubCanvas.challenge = false;
        CanvasCont.hp = 100; CanvasCont.shield = 0;
        player = Host.Make("player", "Player").AddComponent<Collider>();
        GameObject prefabs = Host.Make("prefabs", active: false);
        GameObject enemy = Host.Make("enemy", active: false);
        Enemy e = enemy.AddComponent<Enemy>();
        e.maxHealth = 10; e.range = 20; e.rateMin = 0.5f; e.rate = 0.5f;
        e.muzzle = Host.Make("muzzle", parent: enemy).transform;
        // Two points, because the beam's far end is read back from positions[1].
        e.muzzle.gameObject.AddComponent<LineRenderer>().positionCount = 2;
        Host.Make("glow", parent: e.muzzle.gameObject).AddComponent<Light>();
        LaserGun gun = e.muzzle.gameObject.AddComponent<LaserGun>();
        gun.flame = flame;
        GameObject ouch = Host.Make("ouch", "Ouch", parent: prefabs);
        ouch.AddComponent<SphereCollider>();
        ouch.AddComponent<LaserOuch>();
        gun.ouch = ouch;
        GameObject fire = Host.Make("flame", "Flame", parent: prefabs);
        fire.AddComponent<Collider>();
        fire.AddComponent<FlamethrowerOuch>();
        e.muzzle.gameObject.AddComponent<flameGun>().flame = fire;
        enemy.transform.position = new Vector3(10, 0, 0);
        // Activated last, so the enemy's components start with every reference already assigned.
        enemy.SetActive(true);
        return gun;
    }

    [Fact]
    public void LaserDropsDamageSpheresWhereItsRayHits()
    {
        LaserGun gun = Build(false);
        // At rate 0.5 the first shot is due after half a second: at 0.4 s the beam is still off,
        // and by 0.6 s it has fired.
        Host.Run(0.4f);
        Assert.False(gun.GetComponent<LineRenderer>().enabled);
        Host.Run(0.2f);
        Assert.True(gun.fire > 0);
        Assert.True(gun.GetComponent<LineRenderer>().enabled);
        GameObject[] spheres = GameObject.FindGameObjectsWithTag("Ouch");
        Assert.Single(spheres);
        // The sphere lands where the ray meets the player's collider, at the origin.
        Assert.Equal(Vector3.zero, spheres[0].transform.position);

        Host.Touch(spheres[0].GetComponent<Collider>(), player);
        Host.Frame();
        // One sphere touch costs 2 health, from 100 to 98.
        Assert.Equal(98, CanvasCont.hp);
        Host.Run(0.8f);
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("Ouch").Length);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Flame"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ABeamThatHitsNothingDropsNoSphereAndRunsOnAheadOfTheGun()
    {
        LaserGun gun = Build(false);
        // With the player's collider disabled, the ray has nothing to hit.
        player.enabled = false;
        Host.Run(0.8f);
        Assert.True(gun.fire > 0);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Ouch"));
        // -4990 is the muzzle's x of 10 minus a 5000-unit beam along -x, the direction the player
        // stood in.
        Assert.Equal(-4990, gun.GetComponent<LineRenderer>().positions[1].x, 1);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FlameModeSpraysFlamesThatHitShieldFirst()
    {
        LaserGun gun = Build(true);
        flameGun flames = gun.GetComponent<flameGun>();
        CanvasCont.shield = 10;
        Host.Run(0.4f);
        Assert.False(flames.firing);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Flame"));
        Host.Run(0.5f);
        Assert.True(flames.firing);
        GameObject[] shots = GameObject.FindGameObjectsWithTag("Flame");
        Assert.InRange(shots.Length, 3, 5);
        Assert.True(shots[0].transform.forward.x < -0.99f);
        Assert.True(shots[0].transform.position.x < 10);

        Host.Touch(shots[0].GetComponent<Collider>(), player);
        Host.Frame();
        // A 20-point flame hit goes to the shield first: 10 - 20 leaves -10 and health stays at
        // 100. The next hit, with no shield left, takes health from 100 to 80.
        Assert.Equal((-10f, 100), (CanvasCont.shield, CanvasCont.hp));
        Host.Touch(shots[1].GetComponent<Collider>(), player);
        Host.Frame();
        Assert.Equal(80, CanvasCont.hp);
        // At x 100 the player is 90 units away, past the range of 20, so within a second the
        // flames stop.
        player.transform.position = new Vector3(100, 0, 0);
        Host.Run(1);
        Assert.False(flames.firing);
        // Flame mode drops no laser spheres.
        Assert.Empty(GameObject.FindGameObjectsWithTag("Ouch"));
    }
}
