/*
 * Exercises the first-person controller together with Perks, UnderwaterWilson and SpawnIn, reading
 * the controller's public speed and gravity fields after each frame. Build makes a Player-tagged
 * object with a collider and zeroes the statics that feed those values. Each test can then change
 * one input at a time and check the result. Host.Touch and Host.Part start and end a contact
 * between two colliders.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

// J29: movement perks on the controller, swimming, the spawn point and the fall zone.
public class J29Movement
{
    GameObject player;
    FirstPersonController fpc;

    void Build()
    {
        Host.Reset();
        player = Host.Make("player", "Player");
        fpc = player.AddComponent<FirstPersonController>();
        player.AddComponent<Collider>();
        CanvasCont.hp = 100;
        CanvasCont.stunned = 0;
        BonusCont.timer = 0;
        HubCanvas.hub = false;
        RobotMakerPan.t1 = RobotMakerPan.t2 = RobotMakerPan.t3 = 0;
        NextLevelCont.extraSelect = 0;
        NextLevelCont.showing = false;
    }

    [Fact]
    public void PerksSetSpeedsFromPerksBonusesAndTraits()
    {
        Build();
        // Walk perk 0.5, jump 1 and sprint 0.5 give walk 8.5, run 9 and jump 7. An active bonus
        // (timer 5, bonus 2) adds 8 to walk and run and 1 to jump. Trait t2 at 5 adds 2 more to
        // walk and run and 1 to jump. When the bonus ends, only the t2 additions remain: 9.5, 10,
        // 9.
        Perks.walkSpeed = 0.5f;
        Perks.jumpHeight = 1;
        Perks.sprint = 0.5f;
        Host.Make<Perks>("perks");
        Host.Frames(2);
        Assert.Equal((8.5f, 9f, 7f), (fpc.m_WalkSpeed, fpc.m_RunSpeed, fpc.m_JumpSpeed));
        BonusCont.timer = 5;
        BonusCont.bonus = 2;
        Host.Frame();
        Assert.Equal((16.5f, 17f, 8f), (fpc.m_WalkSpeed, fpc.m_RunSpeed, fpc.m_JumpSpeed));
        RobotMakerPan.t2 = 5;
        Host.Frame();
        Assert.Equal((18.5f, 19f, 9f), (fpc.m_WalkSpeed, fpc.m_RunSpeed, fpc.m_JumpSpeed));
        BonusCont.timer = 0;
        Host.Frame();
        Assert.Equal((9.5f, 10f, 9f), (fpc.m_WalkSpeed, fpc.m_RunSpeed, fpc.m_JumpSpeed));

        // A stun zeroes all three speeds. Death zeroes them too, except in the hub, where hp 0
        // leaves walk at 9.5.
        CanvasCont.stunned = 1;
        Host.Frame();
        Assert.Equal((0f, 0f, 0f), (fpc.m_WalkSpeed, fpc.m_RunSpeed, fpc.m_JumpSpeed));
        CanvasCont.stunned = 0;
        Host.Frame();
        CanvasCont.hp = 0;
        HubCanvas.hub = true;
        Host.Frame();
        Assert.Equal(9.5f, fpc.m_WalkSpeed);
        HubCanvas.hub = false;
        Host.Frame();
        Assert.Equal((0f, 0f, 0f), (fpc.m_WalkSpeed, fpc.m_RunSpeed, fpc.m_JumpSpeed));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WaterSetsGravityAndTheUnderwaterFlag()
    {
        Build();
        player.AddComponent<UnderwaterWilson>();
        GameObject water = Host.Make("water", "Water");
        Host.Frames(2);
        // Gravity is 2 on land and 0.3 in Water-tagged water, with one splash played. On leaving
        // with NextLevelCont.extraSelect 3 it becomes 0.7 rather than 2.
        Assert.Equal(2f, fpc.m_GravityMultiplier);
        Host.Touch(player.GetComponent<Collider>(), water.AddComponent<Collider>());
        Host.Frame();
        Assert.True(UnderwaterWilson.underwater);
        Assert.Equal(1, AudioPlayer.splashPlay);
        Assert.Equal(0.3f, fpc.m_GravityMultiplier);
        NextLevelCont.extraSelect = 3;
        Host.Part(player.GetComponent<Collider>(), water.GetComponent<Collider>());
        Host.Frame();
        Assert.False(UnderwaterWilson.underwater);
        Assert.Equal(0.7f, fpc.m_GravityMultiplier);
    }

    [Fact]
    public void SpawnInPlacesThePlayerOnceLoadedAndAfterAFall()
    {
        Build();
        RandomMaster.hell = RandomMaster.failed = false;
        RandomMaster.reallyReady = true;
        LoadingScreen.loaded = false;
        SpawnIn spawn = player.AddComponent<SpawnIn>();
        spawn.point = Host.Make("start").transform;
        spawn.point.position = new Vector3(5, 1, 5);
        spawn.point.rotation = Quaternion.Euler(0, 90, 0);
        spawn.gun = Host.Make("gun");
        spawn.gun.transform.parent = player.transform;
        // While LoadingScreen.loaded is false, the player stays at the origin with the gun hidden.
        // On the first frame after it turns true, the player moves to the spawn point and the gun
        // appears.
        Host.Frame();
        Assert.Equal(Vector3.zero, player.transform.position);
        Assert.False(spawn.gun.activeSelf);
        LoadingScreen.loaded = true;
        Host.Frame();
        Assert.Equal(new Vector3(5, 1, 5), player.transform.position);
        Assert.True(spawn.gun.activeSelf);
        // An open next-level panel hides the gun again.
        NextLevelCont.showing = true;
        Host.Frame();
        Assert.False(spawn.gun.activeSelf);

        // Falling to y -50 does not respawn the player on its own. Only touching a FallZone-tagged
        // collider returns the player to the spawn position with its 90 degree yaw.
        player.transform.position = new Vector3(0, -50, 0);
        Host.Frame();
        Assert.Equal(new Vector3(0, -50, 0), player.transform.position);
        GameObject fall = Host.Make("fall", "FallZone");
        Host.Touch(player.GetComponent<Collider>(), fall.AddComponent<Collider>());
        Host.Frame();
        Assert.Equal(new Vector3(5, 1, 5), player.transform.position);
        Assert.Equal(90f, player.transform.eulerAngles.y, 3);
        Assert.Empty(Host.Errors);
    }
}
