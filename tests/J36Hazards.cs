/*
 * Drives each hazard through its timers with Host runs and checks health, shield, power and object
 * state. Setup reseeds the host, sets level 2, full power, open vents, no hell or challenge mode,
 * no mask and no bonus timer, with 100 hp and no shield, and makes the player. Near attaches a
 * collider to a hazard and touches it with the player. It returns that collider so a fact can end
 * the contact with Host.Part.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J36: gas vents, the electric trap, lava, fire pipes, trains and the gas storm.
public class J36Hazards
{
    Collider player;

    void Setup(int seed = 1)
    {
        Host.Reset(seed);
        RandomMaster.level = 2; RandomMaster.powerOut = 100; RandomMaster.ventClosed = 0; RandomMaster.hell = false;
        RobotMakerPan.t1 = RobotMakerPan.t2 = RobotMakerPan.t3 = 0; NextLevelCont.extraSelect = 0; UpgradePan.gasMask = 0;
        BonusCont.timer = 0; HubCanvas.challenge = false; CanvasCont.hp = 100; CanvasCont.shield = 0;
        player = Host.Make<Collider>("player", "Player");
    }

    Collider Near(Component c) { Collider col = c.gameObject.AddComponent<Collider>(); Host.Touch(player, col); return col; }

    [Fact]
    public void GasVentHurtsAfterItsDelayUnlessMaskedOrClosed()
    {
        int seed = 1; // a seed that makes the vent live
        // Each seed is tried with two draws, Range(20, 300) and then Range(0, 40). The first seed
        // whose second draw is 0 is kept.
        for (; ; seed++) { Random.InitState(seed); Random.Range(20, 300); if (Random.Range(0, 40) == 0) break; }
        Setup(seed);
        Poison vent = Host.Make<Poison>("vent");
        vent.gameObject.AddComponent<AudioSource>();
        vent.poison = Host.Make("gas"); vent.steam = Host.Make("steam");
        Near(vent);
        // 19 seconds in half-second frames: no gas yet and full health.
        Host.Run(19, 0.5f);
        Assert.Equal((false, 100), (vent.poison.activeSelf, CanvasCont.hp));
        UpgradePan.gasMask = 1;
        // With the mask on, the vent starts within 290 more seconds but costs no health.
        Host.Run(290, 0.5f);
        Assert.Equal((true, 100), (vent.poison.activeSelf, CanvasCont.hp));
        UpgradePan.gasMask = 0;
        // Without the mask, one second costs 4 hp and adds 1 to the gas time.
        Host.Run(1, 0.5f);
        Assert.Equal(96, CanvasCont.hp);
        Assert.Equal(1, CanvasCont.gasTime);
        RandomMaster.ventClosed = 1;
        // Closing the vents shuts off both gas and steam, and hp stays at 96.
        Host.Run(3, 0.5f);
        Assert.Equal((false, false, 96), (vent.poison.activeSelf, vent.steam.activeSelf, CanvasCont.hp));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ElectricTrapSwitchesWithEDrainsPowerAndNeedsIt()
    {
        Setup();
        // Power 2 is low enough for a running trap to drain it to zero within the 3-second run
        // below.
        RandomMaster.powerOut = 2;
        ElectricTrap trap = Host.Make<ElectricTrap>("trap");
        GameObject arc = Host.Make<ParticleSystem>("arc").gameObject;
        Collider zap = Host.Make<Collider>("zap");
        zap.transform.parent = arc.transform;
        trap.electric = new List<GameObject> { arc }; trap.lights = new List<Light> { Host.Make<Light>("l") };
        trap.prompt = Host.Make<Text>("p"); trap.onOff = Host.Make<Text>("o"); trap.powerSlide = Host.Make<Slider>("s");
        Near(trap);
        Host.Frame();
        Assert.Equal(("Turn On (E)", "OFF", false), (trap.prompt.text, trap.onOff.text, zap.enabled));
        Host.Press(KeyCode.E);
        Host.Frames(2);
        Assert.Equal(("Turn Off (E)", "ON", true), (trap.prompt.text, trap.onOff.text, zap.enabled));
        Host.Press(KeyCode.E);
        Host.Frames(2);
        Assert.Equal(("OFF", false), (trap.onOff.text, zap.enabled));
        // The third press turns the trap on. The drain empties the power, and the trap reads NO
        // POWER and switches off.
        Host.Press(KeyCode.E);
        Host.Run(3);
        Assert.True(RandomMaster.powerOut <= 0);
        Assert.Equal(("NO POWER", "OFF", false), (trap.prompt.text, trap.onOff.text, zap.enabled));
        // With no power left, E no longer turns it on.
        Host.Press(KeyCode.E);
        Host.Frames(2);
        Assert.Equal("OFF", trap.onOff.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LavaFirePipesAndTrainsHurtOnTheirTimersShieldFirst()
    {
        Setup();
        CanvasCont.shield = 30;
        LavaHurt lava = Host.Make<LavaHurt>("lava");
        Host.Frame();
        Collider lavaCol = Near(lava);
        // Each 16-point hit goes to the shield while it is above 0, even past zero: 30 becomes 14,
        // then -2, and only then does hp drop.
        Host.Run(0.5f, 0.5f);
        Assert.Equal((14f, 100), (CanvasCont.shield, CanvasCont.hp)); // 14 + level 2
        // Two more seconds: the shield takes one hit, 14 to -2, and hp takes the next, 100 to 84.
        Host.Run(2, 0.5f);
        Assert.Equal((-2f, 84), (CanvasCont.shield, CanvasCont.hp));
        // While the bonus timer runs, the lava does no damage.
        BonusCont.bonus = 3; BonusCont.timer = 5;
        Host.Run(2, 0.5f);
        Assert.Equal(84, CanvasCont.hp);
        BonusCont.timer = 0;
        Host.Part(player, lavaCol);
        Host.Frame();

        FirePipeTrap fire = Host.Make<FirePipeTrap>("pipe");
        fire.flames = new List<ParticleSystem> { Host.Make<ParticleSystem>("f") }; fire.light = Host.Make<Light>("l");
        fire.col = Host.Make<LavaHurt>("flame").gameObject;
        CanvasCont.hp = 100;
        Host.Frame();
        Near(fire.col.GetComponent<LavaHurt>());
        // 4.5 seconds in the flames: five hits of 16 take hp from 100 to 20.
        Host.Run(4.5f, 0.5f);
        Assert.Equal(100 - 5 * 16, CanvasCont.hp);
        Assert.True(fire.burning && fire.flames[0].enableEmission);
        Host.Run(4, 0.5f); // the flames are out
        Assert.False(fire.col.activeSelf);
        Assert.Equal(20, CanvasCont.hp);

        TrainSpawner tracks = Host.Make<TrainSpawner>("tracks");
        tracks.train = Host.Make<TrainMover>("train", "Respawn").gameObject;
        tracks.train.transform.position = new Vector3(1000, 0, 0);
        Host.Frame();
        // The first timer falls between 30 and 99. Setting it to 0.1 spawns a train now, and 1000
        // stops a second one.
        Assert.InRange(tracks.timer, 30, 99);
        tracks.timer = 0.1f;
        Host.Run(0.2f);
        tracks.timer = 1000;
        CanvasCont.hp = 100;
        TrainMover train = null;
        // The template train sits at x = 1000, so the spawned one is found below 500.
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Respawn"))
            if (g.transform.position.x < 500) train = g.GetComponent<TrainMover>();
        Collider trainCol = Near(train);
        // 1.5 seconds on the track cost 44 hp, while the train moves to at least 15 along z.
        Host.Run(1.5f, 0.5f);
        Assert.Equal(56, CanvasCont.hp);
        Assert.True(train.transform.position.z >= 15);
        Host.Part(player, trainCol);
        // After the contact ends, the train is expected to be destroyed within 20 seconds.
        Host.Run(20);
        Assert.True(train == null);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void GasStormAdvancesOnceTheGasTimeRunsOut()
    {
        Setup();
        RandomMaster.level = 3; RandomMaster.gasTime = 5;
        PampStorm storm = Host.Make<PampStorm>("storm");
        // While gas time is left, the storm stays at the origin.
        Host.Run(2, 0.5f);
        Assert.Equal(Vector3.zero, storm.transform.position);
        RandomMaster.gasTime = 0;
        Host.Run(2, 0.5f);
        Assert.Equal(new Vector3(0, 0, 2), storm.transform.position); // level 3 / 2 is 1 a second
    }
}
