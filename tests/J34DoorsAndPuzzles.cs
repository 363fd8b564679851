/*
 * Exercises the door and puzzle components through five xUnit facts, each of which builds a scene
 * with Host, drives it with frames, key presses and timed runs, and then asserts on texts, flags,
 * positions and static counters. Setup reseeds the host and writes the static game state every
 * fact reads: floor readiness, floor power, level, hub and checker flags, robot counters, perk
 * values and the carried-cell flag. It then creates the Player-tagged collider. Because this state
 * lives in static fields, each fact calls Setup first and changes any further static value before
 * its first frame. Every fact ends by checking that Host.Errors stayed empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

// J34: wall button, keycard door, code lock, power line and power door, fuel cells, hacking, raw pamps, platforms, lift.
public class J34DoorsAndPuzzles
{
    /// <summary>
    /// The player collider that Setup recreates for each fact; Near pairs other colliders with it.
    /// </summary>
    Collider player;

    /// <summary>
    /// Four facts keep ready true; the power-line fact passes false to show its door waits for the
    /// floor. powerOut 100 counts as floor power, and later steps set it to 0 or below to cut it.
    /// </summary>
    void Setup(bool ready = true, int seed = 1)
    {
        Host.Reset(seed);
        RandomMaster.reallyReady = ready; RandomMaster.powerOut = 100; RandomMaster.level = 1;
        HubCanvas.hub = false; ShowGoldenPath.checker = 0; RobotMakerPan.t1 = RobotMakerPan.t2 = RobotMakerPan.t3 = 0;
        Perks.partPrice = 1; Perks.hackSpeed = 0; CanvasCont.carryFuelCell = false;
        player = Host.Make<Collider>("player", "Player");
    }

    /// <summary>
    /// T makes a named Text, G makes an object placed at height y, and Y builds the matching
    /// expected position for asserts.
    /// </summary>
    static Text T(string n) => Host.Make<Text>(n);
    static GameObject G(string n, float y = 0) { GameObject g = Host.Make(n); g.transform.position = new Vector3(0, y, 0); return g; }
    static Vector3 Y(float y) => new Vector3(0, y, 0);
    /// <summary>
    /// Adds a new Collider to the component's object on each call and hands it, with the player, to
    /// Host.Touch.
    /// </summary>
    void Near(Component c) => Host.Touch(player, c.gameObject.AddComponent<Collider>());
    /// <summary>
    /// Presses k once, then advances the given number of frames so the press is handled and its
    /// effects show.
    /// </summary>
    static void Key(KeyCode k, int frames = 1) { Host.Press(k); Host.Frames(frames); }

    [Fact]
    public void ButtonKeycardAndCodeLockOpen()
    {
        // The button, keycard door and code lock all touch the player, so a single E press reaches
        // all three.
        Setup();
        ButPres but = Host.Make<ButPres>("button");
        but.gameObject.AddComponent<Renderer>();
        Host.Make<Light>("lamp").transform.parent = but.transform;
        but.objectToHide = G("gate"); but.text = T("t");
        GameObject lit = G("lit");
        // lit is the object the button is expected to switch on once it is used.
        but.gameObject.AddComponent<ButtonTriggerObject>().objects = new List<GameObject> { lit };
        KeycardDoor door = Host.Make<KeycardDoor>("door");
        door.gameObject.AddComponent<NavMeshObstacle>();
        door.requireText = T("r"); door.lockText = T("l"); door.light = Host.Make<Light>("a"); door.roomLight = Host.Make<Light>("b");
        LockScreen lk = Host.Make<LockScreen>("lock");
        lk.num1T = T("1"); lk.num2T = T("2"); lk.num3T = T("3"); lk.num4T = T("4"); lk.result = T("res"); lk.answer = T("ans");
        lk.objectToHide = G("lockGate");
        LockScreenButton lb = Host.Make<LockScreenButton>("dial1");
        lb.lockScreen = lk.gameObject; lb.numberToChange = 1; lb.canvas = G("c");
        T("e").transform.parent = lb.canvas.transform;
        // With no keycard, the first E press must leave the door shut.
        CanvasCont.keycard = 0;
        Host.Frame();
        string code = lk.answer.text; // dials set to the code but the first one short
        // Sets the first dial one below the code's first digit, with 1 mapped to 9. For a code
        // 4726 the dials read 3 7 2 6; for 1726 they read 9 7 2 6, and one press turns 9 into 1.
        lk.num1 = code[0] == '1' ? 9 : code[0] - '0' - 1;
        lk.num2 = code[1] - '0'; lk.num3 = code[2] - '0'; lk.num4 = code[3] - '0';
        Near(but); Near(door); Near(lb);
        // 1.2 seconds let the prompts settle; the assert expects the open prompt, an unlit target,
        // the keycard demand and a wrong code.
        Host.Run(1.2f);
        Assert.Equal(("Open (E)", false, "Needs KEYCARD", "INCORRECT"), (but.text.text, lit.activeSelf, door.requireText.text, lk.result.text));

        // One press turns the button on, moves the first dial onto the code, and cannot open the
        // door without a keycard.
        Key(KeyCode.E, 2);
        Assert.Equal((true, false, "CORRECT"), (but.butOn, door.open, lk.result.text));
        // With a keycard, the next press opens the door and uses the card up, leaving 0.
        CanvasCont.keycard = 1;
        Key(KeyCode.E, 2); // the button stays on; the dial goes past the code
        Assert.Equal((true, true, 0, "INCORRECT"), (but.butOn, door.open, CanvasCont.keycard, lk.result.text));
        // After the second press the dial is one past its digit. Eight more steps on a 1 to 9 dial
        // cover nine places in all, so a digit of 4 goes 5, 6, 7, 8, 9, 1, 2, 3, 4.
        for (int i = 0; i < 8; i++) lb.DoButton(); // 9 wraps to 1: round to the code again
        // 25 seconds let the gate, the lock's gate and the door finish moving. The gates are
        // expected at 4.5 and the door above 20.
        Host.Run(25);
        Assert.Equal(Y(4.5f), but.objectToHide.transform.position);
        Assert.True(lit.activeSelf);
        Assert.Equal(Y(4.5f), lk.objectToHide.transform.position);
        Assert.True(door.transform.position.y > 20);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Builds a PipeFix with every reference this fact touches filled in: canvas, texts, pipe
    /// objects, both renderers and the sparks.
    /// </summary>
    PipeFix Pipe(string n)
    {
        PipeFix p = Host.Make<PipeFix>(n);
        p.canvas = G("c"); p.costText = T("cost"); p.prompt = T("p"); p.pipeTrans = G("trans"); p.fixedPipe = G("fixed");
        p.mePipe = Host.Make<Renderer>("me"); p.youPipe = Host.Make<Renderer>("you");
        p.sparks = p.gameObject.AddComponent<ParticleSystem>();
        return p;
    }

    [Fact]
    public void RepairedLinePowersTheCubeAndTheDoorRisesFromWhereItStood()
    {
        Setup(ready: false);
        PipeFix start = Pipe("start"), line = Pipe("line");
        // start is the already fixed head of the line; line links back to it and feeds the cube.
        start.starter = true; start.isFixed = true;
        line.previousPipe = start.gameObject;
        PowerCube cube = Host.Make<Renderer>("cube").gameObject.AddComponent<PowerCube>();
        cube.pipe = line.gameObject;
        PowerDoor door = Host.Make<PowerDoor>("powerDoor");
        // The slab starts at height 2 so the rise can be measured from its own place rather than
        // the origin.
        door.powerCube = cube.gameObject; door.objectToHide = G("slab", 2);
        Host.Frame();
        // Set to broken after the first frame, so the E presses below start from an unfixed line.
        line.isFixed = false;
        Near(line);
        CanvasCont.parts = 5; // costs 6
        // Five parts cannot pay the cost of 6, so the line stays broken and its prompt is empty.
        Key(KeyCode.E);
        Assert.Equal((false, ""), (line.isFixed, line.prompt.text));
        CanvasCont.parts = 10;
        // Ten parts pay the 6 and leave 4, and within three frames the fixed line powers the cube.
        Key(KeyCode.E, 3);
        Assert.Equal((4, true), (CanvasCont.parts, cube.powered));
        Host.Run(2); // powered while the floor is still being built: the door waits
        Assert.Equal(Y(2), door.objectToHide.transform.position);
        // Once the floor is ready, 25 seconds let the slab climb from 2 to 6.5, a rise of 4.5.
        RandomMaster.reallyReady = true;
        Host.Run(25);
        Assert.Equal(Y(6.5f), door.objectToHide.transform.position);
        RandomMaster.powerOut = -1; // no floor power: the line and the cube go dark
        Host.Frames(2);
        Assert.False(cube.powered);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FuelCellsOpenTheFuelDoorAndRefillTheGenerator()
    {
        Setup();
        // The prefab carries the Finish tag, so the spawned copy can be found by tag below.
        GameObject prefab = Host.Make("cell", "Finish");
        prefab.AddComponent<Renderer>(); prefab.AddComponent<AudioSource>();
        FuelCellPickup pick = prefab.AddComponent<FuelCellPickup>();
        pick.text = T("t"); pick.light = Host.Make<Light>("l"); pick.implode = Host.Make<ParticleSystem>("i");
        FuelSpawner sp = Host.Make<FuelSpawner>("spawner");
        // The spawner sits at x = 3, and its copy is told apart from the prefab at the origin by
        // that x.
        sp.transform.position = new Vector3(3, 0, 0); sp.fuel = prefab;
        FuelDoor door = Host.Make<FuelDoor>("fuelDoor");
        door.objectToHide = G("shutter");
        var sockets = new FueloorLocker[2];
        for (int i = 0; i < 2; i++)
        {
            sockets[i] = Host.Make<FueloorLocker>("socket");
            sockets[i].door = door.gameObject; sockets[i].left = i == 0; sockets[i].right = i == 1; sockets[i].canvas = G("c"); sockets[i].fuel = G("f");
        }
        Generator gen = Host.Make<Generator>("gen");
        gen.slider = Host.Make<Slider>("s"); gen.powerPerc = T("pc"); gen.spinner = G("spin"); gen.lights = new List<GameObject>();
        // In 5.1 seconds the spawner is expected to place a cell and destroy itself.
        Host.Run(5.1f);
        Assert.True(sp == null);
        FuelCellPickup cell = null;
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Finish"))
            if (g.transform.position.x == 3) cell = g.GetComponent<FuelCellPickup>();
        Near(cell);
        Host.Run(1);
        Assert.Equal("Pick up (E)", cell.text.text);
        Key(KeyCode.E);
        // Picking the cell up sets the carried flag and destroys the cell.
        Assert.True(CanvasCont.carryFuelCell && cell == null);

        Near(sockets[0]);
        // R at the first socket places the carried cell. Host.Part then ends that contact, so the
        // second socket is touched alone.
        Key(KeyCode.R);
        Host.Part(player, sockets[0].GetComponent<Collider>());
        Assert.False(CanvasCont.carryFuelCell);
        Host.Run(5);
        Assert.True(sockets[0].fuel.activeSelf);
        Assert.Equal(Vector3.zero, door.objectToHide.transform.position); // one socket is not enough
        // A second cell is handed over directly instead of being spawned.
        CanvasCont.carryFuelCell = true;
        Near(sockets[1]);
        Host.Press(KeyCode.R);
        // With both sockets filled, the shutter is expected to rise to 4.5.
        Host.Run(25);
        Assert.Equal(Y(4.5f), door.objectToHide.transform.position);

        // With the floor's power at 0, feeding the generator a carried cell is expected to show
        // 100%.
        RandomMaster.powerOut = 0;
        CanvasCont.carryFuelCell = true;
        Near(gen);
        Key(KeyCode.R, 2);
        Assert.Equal("100%", gen.powerPerc.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HoldingEHacksChamberAndSafeAndAGrenadeBlastsRawPamps()
    {
        int seed = 1; // a seed whose first roll keeps the raw pamps
        // Random.Range(0, 3) is an integer draw of 0, 1 or 2. The loop keeps the first seed whose
        // first draw is 0 and hands that seed to Setup.
        for (; ; seed++) { Random.InitState(seed); if (Random.Range(0, 3) == 0) break; }
        Setup(seed: seed);
        // Mission progress, bonus and grenades start at 0, so the asserts read only what these
        // hacks add. tempBonus 10 is the value BonusCont.timer is expected to take.
        CurrentMission.target = 7; CurrentMission.current = 0; BonusCont.bonus = 0; Perks.tempBonus = 10; Gun.grenades = 0;
        RawPamps raw = Host.Make<RawPamps>("raw");
        raw.prompt = T("rp"); raw.progressSlider = Host.Make<Slider>("rs"); raw.pamp = Host.Make("pamp", "Respawn"); raw.rubble = G("rubble");
        PampChamber ch = Host.Make<PampChamber>("chamber");
        ch.prompt = T("p"); ch.progress = T("pr"); ch.progBar = Host.Make<Slider>("bar"); ch.glass = G("glass");
        ch.lights = new List<GameObject> { Host.Make<Light>("cl").gameObject }; ch.toBeActivated = new List<GameObject> { G("pamps") };
        SafeCrate safe = Host.Make<SafeCrate>("safe");
        safe.prompt = G("sp"); safe.steam = G("steam"); safe.lid = G("lid");
        SafeOpenLight sl = Host.Make<Renderer>("light").gameObject.AddComponent<SafeOpenLight>();
        // The light sits under the safe, and once the safe opens its emission is expected to turn
        // cyan.
        sl.perc = 50; sl.transform.parent = safe.transform;
        Host.Frame();
        Near(raw); Near(ch); Near(safe);
        // E is held from here on, so the three nearby targets advance together.
        Host.Hold(KeyCode.E);
        Host.Run(1); // no grenade: nothing to plant
        Assert.Equal((false, "HACKING..."), (raw.progressSlider.gameObject.activeSelf, ch.prompt.text));
        Gun.grenades = 1;
        // With a grenade, 30 seconds finish every hack: one mission step, the hiss flag, opened
        // pamps, glass sunk below -4, a bonus of 1 to 4, a raised lid, and the grenade spent.
        Host.Run(30);
        Assert.Equal((1, 1, true, "OPEN"), (CurrentMission.current, AudioPlayer.hissPlay, ch.toBeActivated[0].activeSelf, ch.progress.text));
        Assert.True(ch.glass.transform.position.y < -4);
        Assert.InRange(BonusCont.bonus, 1, 4);
        Assert.Equal((10f, true), (BonusCont.timer, safe.steam.activeSelf));
        Assert.Equal(Y(0.5f), safe.lid.transform.position);
        Assert.Equal(Color.cyan, sl.GetComponent<Renderer>().material.GetColor("_EmissionColor"));
        Assert.True(Gun.grenades == 0 && raw == null);
        // Only one Respawn-tagged object was made in this fact, so a second one has appeared by
        // the end.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Respawn").Length);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SwitchReversesThePlatformAndTheLiftRisesAndReturns()
    {
        Setup();
        // The platform travels 4 at speed 2; the lift travels 2 at speed 2 and starts with its
        // lift and left flags set.
        movingPlatform plat = Host.Make<movingPlatform>("platform"), lift = Host.Make<movingPlatform>("lift");
        plat.travel = 4; plat.speed = 2;
        lift.travel = 2; lift.speed = 2; lift.lift = true; lift.left = true;
        MovingPlatformController ctl = Host.Make<MovingPlatformController>("switch"), ctl2 = Host.Make<MovingPlatformController>("liftSwitch");
        ctl.platform = plat.gameObject; ctl.prompt = T("p"); ctl.direction = T("d");
        ctl2.platform = lift.gameObject; ctl2.prompt = T("p2"); ctl2.direction = T("d2");
        // The LiftTest object gets no setup and is checked only by its position over time.
        LiftTest old = Host.Make<LiftTest>("oldLift");
        Near(ctl);
        AudioPlayer.interactPlay = 0;
        // Every frame here lasts 0.5 seconds, so speed 2 moves a platform 1 unit per frame.
        Host.Frame(0.5f);
        // Each switch shows its platform's direction, and only the switch touching the player
        // shows the (E) prompt.
        Assert.Equal((">>>", "(E)", "^^^", ""), (ctl.direction.text, ctl.prompt.text, ctl2.direction.text, ctl2.prompt.text));
        Host.Frame(0.5f);
        Host.Press(KeyCode.E);
        // After three frames the platform is at x = 3. The lift went 0, 1, 2, turned at its travel
        // of 2, and came back to 1.
        Host.Frame(0.5f);
        Assert.Equal(1, AudioPlayer.interactPlay);
        Assert.Equal(new Vector3(3, 0, 0), plat.transform.position);
        Assert.Equal(Y(1), lift.transform.position); // turned at the top
        Assert.Equal("vvv", ctl2.direction.text);
        Host.Frame(0.5f);
        Assert.Equal(("<<<", 2f), (ctl.direction.text, plat.transform.position.x));
        // Going back: 2, then 1, then 0, where it turns, then 1 again.
        Host.Frames(3, 0.5f);
        Assert.Equal((">>>", 1f), (ctl.direction.text, plat.transform.position.x)); // turned at its start
        // After twelve half-second frames, 6 seconds in all, the old lift is up at 4.5; nine more
        // frames bring it back to zero.
        Host.Frames(5, 0.5f);
        Assert.Equal(Y(4.5f), old.transform.position);
        Host.Frames(9, 0.5f);
        Assert.Equal(Vector3.zero, old.transform.position);
        Assert.Empty(Host.Errors);
    }
}
