/*
 * Drives a floor exit through the EndRandomy static flags. Build opens a floor scene and resets
 * every static the exit and the next-floor panel read. It places the exit at the origin and the
 * player 10 units away. The first test activates the exit with E, waits out the unlock while golds
 * rise, and lets the player's stay trigger the leave. It then picks a card on the next-floor panel
 * and waits for the scene reload. The second test checks that E and entry are ignored before the
 * level is ready or the door is open, and how a shot floor and an inactive mission are counted.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J16: the floor exit is activated with E, unlocks with wage over level x quickExit seconds, opens, and being
// inside shows the next-floor panel, whose card reloads the scene about a second later.
public class J16FloorExit
{
    Collider exit, player;
    GameObject door;

    void Build(int level, bool ready)
    {
        Host.Reset();
        Host.Scenes(_ => { }, "floor", "hub");
        Host.OpenScene("floor");
        RandomMaster.level = level;
        RandomMaster.reallyReady = ready;
        Perks.quickExit = 3;
        Perks.wage = 5;
        CanvasCont.golds = 0;
        StatPanel.floors = 0;
        StatPanel.floor = 0;
        StatPanel.noShoots = 0;
        MenuTest.floors = 0;
        CurrentMission.active = true;
        CurrentMission.target = 6;
        CurrentMission.current = 0;
        Gun.shot = false;
        EndRandomy.activated = EndRandomy.isOpen = EndRandomy.leaving = true;
        NextLevelCont.showing = false;
        exit = Host.Make<Collider>("Exit");
        door = Host.Make("Door");
        exit.gameObject.AddComponent<EndRandomy>().door = door;
        exit.gameObject.AddComponent<DistanceToEnd>();
        // With no player yet the distance reads 9999; once the player stands at x 10 it reads 10.
        Host.Frame();
        Assert.Equal(9999f, DistanceToEnd.distanceToEnd);
        player = Host.Make<Collider>("Player", "Player");
        player.transform.position = new Vector3(10, 0, 0);
        Host.Frame();
        Assert.Equal(10f, DistanceToEnd.distanceToEnd);
    }

    void WalkIn()
    {
        // Parting first makes the touch that follows a fresh entry.
        Host.Part(player, exit);
        Host.Frame();
        Host.Touch(player, exit);
        Host.Frame();
    }

    [Fact]
    public void ActivateUnlockLeaveAndPickTheNextFloor()
    {
        Build(2, true);
        Assert.False(EndRandomy.activated || EndRandomy.isOpen || EndRandomy.leaving);
        GameObject panel = Host.Make("panel", active: false);
        NextLevelButton card = Host.Make<NextLevelButton>("card");
        card.transform.parent = panel.transform;
        card.lengthSlide = Host.Make<Slider>("len");
        card.lengthSlide.minValue = -4;
        card.warningText = Host.Make<Text>("warn");
        NextLevelCont cont = Host.Make<NextLevelCont>("NextLevel");
        cont.panel = panel;
        cont.loadPan = Host.Make("load");
        cont.hubBut = Host.Make("hubBut");
        cont.whereToText = cont.keycards = cont.leftKeycard = cont.rightKeycard = Host.Make<Text>("t");
        cont.left = Host.Make<Button>("l");
        cont.right = Host.Make<Button>("r");
        // The player is already inside the trigger when E is pressed.
        Host.Touch(player, exit);
        Host.Frame(0.5f);
        Host.Press(KeyCode.E);
        Host.Frame(0.5f);
        Assert.True(EndRandomy.activated);
        // Level 2 times quickExit 3 is a 6-second wait. After 5.5 s the door is shut with golds at
        // 25; at 6 s it opens with 30, the wage of 5 for each whole second.
        Host.Frames(11, 0.5f);
        Assert.False(EndRandomy.isOpen);
        Assert.Equal(25, CanvasCont.golds);
        Host.Frame(0.5f);
        Assert.True(EndRandomy.isOpen);
        Assert.False(door.activeSelf);
        Assert.Equal(30, CanvasCont.golds);
        Assert.False(EndRandomy.leaving);

        // The player waited inside, so the next physics step leaves.
        Host.Frame();
        Assert.True(EndRandomy.leaving && NextLevelCont.showing && panel.activeSelf);
        // Leaving raises the level from 2 to 3 and counts the floor. With Gun.shot false it also
        // counts a no-shoot floor, saved under noshoot. The active mission goes from 0 to 1 of 6.
        Assert.Equal(3, RandomMaster.level);
        Assert.Equal(1, StatPanel.floors);
        Assert.Equal(1, MenuTest.floors);
        Assert.Equal(1, CurrentMission.current);
        Assert.Equal(1, StatPanel.noShoots);
        Assert.Equal(1, PlayerPrefs.GetInt("noshoot"));
        // StatPanel.floor stays at 0 here; the second test shows it rising at level 20.
        Assert.Equal(0, StatPanel.floor);
        Host.Frame();
        cont.keycard = 1;
        CanvasCont.keycard = 1;
        // Right then Left, with one keycard, ends with CanvasCont.keycard at 0.
        cont.Right();
        cont.Left();
        Assert.Equal(0, CanvasCont.keycard);
        card.warning = 8;
        card.length = 2;
        card.Select();
        Assert.Equal(780, CanvasCont.golds);
        // The reload is delayed: nothing has loaded after 0.5 s, and the floor scene is reloaded
        // by 1.5 s.
        Host.Frame(0.5f);
        Assert.Empty(Host.loaded);
        Host.Frames(2, 0.5f);
        Assert.Equal(new[] { "floor" }, Host.loaded);
        // The picked card's warning and length stay in statics for the next floor, and leaving is
        // cleared.
        Assert.Equal(8, NextLevelCont.extraSelect);
        Assert.Equal(2, NextLevelCont.length);
        Assert.False(EndRandomy.leaving);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EarlyKeysAndEntriesDoNothingAndDeepShotFloorsCount()
    {
        // Level 20 with reallyReady false, so E has to wait until the level is ready.
        Build(20, false);
        Host.Touch(player, exit);
        Host.Frame();
        Host.Press(KeyCode.E);
        Host.Frame();
        Assert.False(EndRandomy.activated);
        RandomMaster.reallyReady = true;
        Host.Press(KeyCode.E);
        Host.Frame();
        Assert.True(EndRandomy.activated);
        // Entering right after activation does not leave, because the 60-second unlock (20 times
        // 3) has not run yet.
        WalkIn();
        Assert.False(EndRandomy.leaving || NextLevelCont.showing);
        Assert.Equal(20, RandomMaster.level);

        Host.Part(player, exit);
        // Sixty seconds later the door is open. With a shot fired and the mission inactive,
        // leaving counts floor20 but adds no no-shoot floor and no mission progress.
        Host.Run(60, 0.5f);
        Gun.shot = true;
        CurrentMission.active = false;
        WalkIn();
        Assert.Equal(21, RandomMaster.level);
        Assert.Equal(1, StatPanel.floor);
        Assert.Equal(1, PlayerPrefs.GetInt("floor20"));
        Assert.Equal(0, StatPanel.noShoots);
        Assert.Equal(0, CurrentMission.current);

        NextLevelCont.showing = true;
        // Hub flags the return to the hub as selected and clears showing.
        new GameObject().AddComponent<NextLevelCont>().Hub();
        Assert.True(MenuTest.returnToHub && NextLevelCont.selected);
        Assert.False(NextLevelCont.showing);
    }
}
