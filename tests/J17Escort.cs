/*
 * Builds an objectives panel, a player, an exit, an escort target and a droid with a nav agent,
 * under a fixed seed, and runs time in quarter-second frames. The first test walks the whole
 * escort. The droid follows the player, halts and shows Protect when the player is far, and takes
 * explosion damage that the panel's slider mirrors. It starts mining at the target and is
 * delivered only once the exit opens. The second test checks that level 2 has no escort, that a
 * far player pulls the droid and that a dead droid never counts. The third has one generator
 * chamber remain and completes it with an explosion.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

// J17: the objectives panel shows the escort and ticks the main objective when the exit is activated; the droid
// follows the player, halts when the player is far, takes explosion damage and is delivered once the exit opens.
public class J17Escort
{
    Objectives obj;
    EscortMachine droid;
    EscortTarget target;
    Collider player, exit;
    GameObject pamp;

    void Build(int level, int seed)
    {
        // Every test uses the same seed, so the runs repeat.
        Host.Reset(seed);
        Host.AddShader("Sprites/Default");
        RandomMaster.reallyReady = true;
        RandomMaster.level = level;
        // quickExit 1 keeps the unlock short: at level 3 the exit opens within the 3.5 s waited
        // after activation.
        Perks.quickExit = 1;
        Objectives.sideObjective = 0;
        obj = Host.Make<Objectives>("Objectives");
        obj.mainObjective = Host.Make<Toggle>("main");
        obj.escortTog = Host.Make<Toggle>("escort");
        obj.generatorsObjective = Host.Make<Toggle>("gen");
        obj.escortHp = Host.Make<Slider>("hp");
        obj.escortHp.maxValue = 100;
        obj.escortPan = Host.Make("escortPan");
        obj.generatorObjectivePan = Host.Make("genPan");
        obj.genText = Host.Make<Text>("genText");
        player = Host.Make<Collider>("Player", "Player");
        // The player starts 8 units along z, so following means moving toward +z.
        player.transform.position = new Vector3(0, 0, 8);
        exit = Host.Make<Collider>("Exit");
        exit.gameObject.AddComponent<EndRandomy>().door = Host.Make("door");
        target = Host.Make<Collider>("Target", "EscortTarget").gameObject.AddComponent<EscortTarget>();
        target.transform.position = new Vector3(0, 0, 40);
        target.parts = target.gameObject.AddComponent<ParticleSystem>();
        pamp = Host.Make("Pamp", "Pamp");
        target.pamp = pamp;
        droid = Host.Make<Collider>("Droid", "Escort").gameObject.AddComponent<EscortMachine>();
        droid.gameObject.AddComponent<NavMeshAgent>();
        droid.canvas = Host.Make<Text>("prompt").gameObject;
        droid.parts = new List<GameObject> { Host.Make("part") };
    }

    /// <summary>
    /// The droid's prompt text.
    /// </summary>
    string Prompt => droid.canvas.GetComponent<Text>().text;

    [Fact]
    public void EscortFollowsTakesHitsAndIsDeliveredOnceTheExitOpens()
    {
        Build(3, 3);
        Host.Run(1.5f, 0.25f);
        // Level 3 gets an escort at full health, and the main objective waits on the exit.
        Assert.True(Objectives.escort && obj.escortPan.activeSelf);
        Assert.Equal(100, obj.escortHp.value);
        Assert.False(obj.mainObjective.isOn);
        Host.Run(2, 0.25f);
        float z = droid.transform.position.z;
        // While following the player at z 8, the droid has moved past z 2.
        Assert.True(z > 2);
        Assert.False(droid.canvas.activeSelf);

        // Moving the player 15 units sideways puts them far enough away that the droid halts and
        // shows Protect.
        player.transform.position = new Vector3(15, 0, z);
        Host.Run(3.5f, 0.25f);
        z = droid.transform.position.z;
        Host.Run(1, 0.25f);
        // The same z over a further second shows that the droid has stopped.
        Assert.Equal(z, droid.transform.position.z);
        Assert.True(droid.canvas.activeSelf);
        Assert.Equal("Protect", Prompt);

        Collider boom = Host.Make<Collider>("Boom", "Explosion");
        Host.Touch(boom, droid.GetComponent<Collider>());
        Host.Frame();
        // One explosion takes between 5 and 14 health off 100.
        Assert.InRange(Objectives.escortHealth, 86, 95);
        Assert.Equal(Objectives.escortHealth, obj.escortHp.value);

        // Reaching the target starts mining and the particles, and the prompt asks for the exit.
        Host.Touch(droid.GetComponent<Collider>(), target.GetComponent<Collider>());
        Host.Frames(2);
        Assert.True(droid.mining && target.parts.enableEmission);
        Assert.Equal("Activate Exit", Prompt);
        Host.Touch(player, exit);
        Host.Frame();
        Host.Press(KeyCode.E);
        Host.Frames(2);
        // Activating the exit ticks the main objective, but delivery waits for the door to open.
        Assert.True(obj.mainObjective.isOn);
        Assert.Equal("Protect", Prompt);
        Assert.False(target.delivered);
        Host.Run(3.5f, 0.25f);
        // The door opens within 3.5 s; delivery then ticks the escort toggle, adds a second Pamp
        // and clears the prompt.
        Assert.True(EndRandomy.isOpen && target.delivered && obj.escortTog.isOn);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Pamp").Length);
        Assert.Equal("", Prompt);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FarPlayerPullsTheDroidAndADeadDroidIsNeverDelivered()
    {
        Build(2, 3);
        Host.Run(1.5f, 0.25f);
        Assert.False(Objectives.escort || obj.escortPan.activeSelf);

        // Build again calls Host.Reset, so the level-3 droid starts fresh.
        Build(3, 3);
        // With the player 30 units off along x, the droid is stuck, yet it still moves toward them
        // along x and not at all along z.
        player.transform.position = new Vector3(30, 0, 0);
        Host.Run(5, 0.25f);
        Assert.True(droid.stuck);
        Assert.True(droid.transform.position.x > 2);
        Assert.Equal(0, droid.transform.position.z, 3);

        // Zero health with the exit already open: the droid is hidden and disabled, and no mining,
        // delivery or escort completion follows.
        Objectives.escortHealth = 0;
        EndRandomy.isOpen = true;
        Host.Touch(droid.GetComponent<Collider>(), target.GetComponent<Collider>());
        Host.Frames(3);
        Assert.False(droid.parts[0].activeSelf || droid.GetComponent<Collider>().enabled || droid.canvas.activeSelf);
        Assert.False(droid.mining || target.delivered || Objectives.escortComplete);
    }

    [Fact]
    public void PickedChamberStaysAsTheGeneratorObjectiveAndAnExplosionCompletesIt()
    {
        Build(2, 3);
        RandomMaster.reallyReady = false;
        RandomMaster.ready = 1;
        Objectives.escort = false;
        Host.Make<Renderer>("winner", "Winner");
        J37LevelGeneration.Checker();
        // One inactive Shatter template and the Pamp object are shared by all four chambers.
        GameObject shatter = Host.Make("shatter", "Shatter", active: false);
        var chambers = new List<PampThing>();
        for (int i = 0; i < 4; i++)
        {
            PampThing c = Host.Make<CapsuleCollider>("chamber" + i).gameObject.AddComponent<PampThing>();
            c.glass = Host.Make("glass", parent: c.gameObject);
            c.shatter = shatter;
            c.pamp = pamp;
            chambers.Add(c);
        }
        Host.Run(17, 0.5f);
        // After 17 s all but one chamber are destroyed. Find with != null picks the survivor,
        // since destroyed objects compare equal to null.
        PampThing picked = chambers.Find(c => c != null);
        Assert.True(picked.picked);
        Assert.Single(GameObject.FindGameObjectsWithTag("PampThing"));
        // The survivor is the single generator to break, and the panel shows it unticked.
        Assert.Equal(1, Objectives.totalGen);
        Assert.True(obj.generatorObjectivePan.activeSelf && !obj.generatorsObjective.isOn);

        // An explosion on the chamber counts it, ticks the objective and adds a second Pamp.
        Host.Touch(Host.Make<Collider>("Boom", "Explosion"), picked.GetComponent<Collider>());
        Host.Frames(2);
        Assert.Equal(1, Objectives.currentGen);
        Assert.True(obj.generatorsObjective.isOn);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Pamp").Length);
        Assert.Empty(Host.Errors);
    }
}
