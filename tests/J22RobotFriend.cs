/*
 * Checks two hub robot screens. The first places a FriendMaker on an inactive object with three
 * bodies, heads and scales. It then puts a Player collider in a BodyButton trigger and presses E
 * to cycle the look; body and head index their lists from 1, while size indexes from 0. The second
 * fills an inactive RobotMakerPan's public fields by reflection and seeds saved traits. It then
 * checks how slot locks tied to StatPanel.levelToDisplay blank, restore and save the three traits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// J22: the hub robot friend: body, head and size buttons drive its model; traits per slot, level-locked, saved.
public class J22RobotFriend
{
    [Fact]
    public void ButtonsCycleTheLookAndTheRobotFollows()
    {
        Host.Reset();
        FriendMaker.body = 1;
        FriendMaker.head = 1;
        FriendMaker.size = 0;
        HubCanvas.robotPanOpen = false;
        GameObject g = Host.Make("Robot", active: false);
        FriendMaker robot = g.AddComponent<FriendMaker>();
        robot.bodies = new List<GameObject> { Host.Make("body 1"), Host.Make("body 2"), Host.Make("body 3") };
        robot.heads = new List<GameObject> { Host.Make("head 1"), Host.Make("head 2"), Host.Make("head 3") };
        robot.sizes = new List<Vector3> { Vector3.one, Vector3.one * 1.5f, Vector3.one * 2f };
        g.SetActive(true);
        BodyButton button = Host.Make<BodyButton>("Look button");
        // With all four flags set, one press advances body, head and size together.
        button.body = button.head = button.size = button.name = true;
        button.canvas = Host.Make("prompt");
        Collider trigger = button.gameObject.AddComponent<Collider>();
        Collider player = Host.Make<Collider>("Player", "Player");
        Host.Frame();
        // The starting values body 1, head 1 and size 0 select bodies[0], heads[0] and the unit
        // scale.
        Assert.True(robot.bodies[0].activeSelf && robot.heads[0].activeSelf);
        Assert.False(robot.bodies[1].activeSelf || robot.heads[2].activeSelf);
        Assert.Equal(Vector3.one, g.transform.localScale);

        Host.Touch(trigger, player);
        Host.Press(KeyCode.E);
        Host.Frame();
        Host.Frame();
        Assert.True(button.canvas.activeSelf);
        Assert.True(HubCanvas.robotPanOpen);
        // One press moves to body 2 and head 2 (index 1) and to size 1 (scale 1.5), and the
        // previous parts are switched off.
        Assert.True(robot.bodies[1].activeSelf && robot.heads[1].activeSelf);
        Assert.False(robot.bodies[0].activeSelf || robot.heads[0].activeSelf);
        Assert.Equal(Vector3.one * 1.5f, g.transform.localScale);

        // Two more presses go from 2 to 3 and then wrap back to 1, while size goes 1, 2 and back
        // to 0.
        Host.Press(KeyCode.E);
        Host.Frame();
        Host.Press(KeyCode.E);
        Host.Frames(2);
        Assert.Equal(1, FriendMaker.body);
        Assert.Equal(1, FriendMaker.head);
        Assert.Equal(0, FriendMaker.size);
        Assert.True(robot.bodies[0].activeSelf);
        Assert.False(robot.bodies[2].activeSelf);

        // Away from the button, E does nothing.
        Host.Part(trigger, player);
        Host.Frame();
        Host.Press(KeyCode.E);
        Host.Frame();
        Assert.False(button.canvas.activeSelf);
        Assert.Equal(1, FriendMaker.body);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TraitsPerSlotWithLevelLocksAreSaved()
    {
        Host.Reset();
        StatPanel.levelToDisplay = 5;
        HubCanvas.robotPanOpen = true;
        PlayerPrefs.SetInt("tra1", 2);
        PlayerPrefs.SetInt("tra2", 1);
        PlayerPrefs.SetInt("tra3", 3);
        GameObject g = Host.Make("Robot maker", active: false);
        RobotMakerPan pan = g.AddComponent<RobotMakerPan>();
        foreach (var f in typeof(RobotMakerPan).GetFields())
        {
            if (f.FieldType == typeof(Text)) f.SetValue(pan, Host.Make<Text>(f.Name));
            if (f.FieldType == typeof(Button)) f.SetValue(pan, Host.Make<Button>(f.Name));
            if (f.FieldType == typeof(GameObject)) f.SetValue(pan, Host.Make(f.Name));
        }
        // Kept inactive so that the HubCanvas component added to it runs none of its own frame
        // logic during the test.
        pan.hubCanvas.SetActive(false);
        pan.hubCanvas.AddComponent<HubCanvas>();
        // The middle name holds a backslash and an n as two characters, but the assertion on
        // trait1 expects a real line break on the panel.
        pan.traitNames = new List<string> { "None", "Hacker", "Mechanic\\nPro", "Tank" };
        pan.traitDesc = new List<string> { "-", "h", "m", "t" };
        Button tank = Host.Make<Button>("Tank button");
        // Requires level 8, above the starting level 5, so the Tank button and its label start
        // locked.
        tank.gameObject.AddComponent<ButtonLocker>().levelReq = 8;
        Trait trait = tank.gameObject.AddComponent<Trait>();
        trait.roboMaker = g;
        trait.text = Host.Make<Text>("tank label");
        trait.number = 3;
        g.SetActive(true);
        Host.Frame();
        Assert.Equal("Mechanic\nPro", pan.trait1.text);
        Assert.Equal("Hacker", pan.trait2.text);
        // Slot 3 is locked at level 5, so its saved trait 3 is cleared to 0 rather than shown.
        Assert.Equal("LOCKED", pan.trait3.text);
        Assert.False(pan.trait3But.interactable);
        Assert.Equal(0, RobotMakerPan.t3);
        Assert.Equal("LOCKED", trait.text.text);
        Assert.False(tank.interactable);

        StatPanel.levelToDisplay = 8;
        pan.Slot3();
        Host.Frame();
        Assert.True(pan.selectorPan.activeSelf);
        Assert.Equal("Select a trait for Slot 3", pan.slotReminder.text);
        Assert.Equal("Tank", trait.text.text);
        // TraitSelect takes the choice from the EventSystem's selected object, so the Tank button
        // must be selected first.
        EventSystem.current.currentSelectedGameObject = tank.gameObject;
        pan.TraitSelect();
        Host.Frame();
        Assert.True(pan.traitPan.activeSelf);
        Assert.Equal("Tank", pan.trait3.text);

        // Dropping to level 3 locks slot 2 on the next frame. Save then writes 0 for slots 2 and
        // 3, even though Tank was just picked for slot 3.
        StatPanel.levelToDisplay = 3;
        Host.Frame();
        Assert.Equal(0, RobotMakerPan.t2);
        pan.Save();
        Assert.Equal(2, PlayerPrefs.GetInt("tra1"));
        Assert.Equal(0, PlayerPrefs.GetInt("tra2"));
        Assert.Equal(0, PlayerPrefs.GetInt("tra3"));
        Assert.False(HubCanvas.robotPanOpen);
        Assert.Empty(Host.Errors);
    }
}
