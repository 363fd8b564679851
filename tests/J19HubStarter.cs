/*
 * Builds a hub door for floor 2 costing 5 pamps. Its prompt, text and light fields are filled
 * while it is inactive, then it is activated with the player in its trigger. Saved unlocks are
 * read from PlayerPrefs under door2, which Build writes after Host.Reset when asked. The tests
 * press E and step quarter-second frames to check the purchase, the saved keys, the unlock delay
 * and the floor start.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J19: a hub floor door is bought once with pamps (saved), then E starts that floor.
public class J19HubStarter
{
    HubStarter door;

    void Build(int pamps, int saved = 0)
    {
        Host.Reset();
        // Written after Reset, so the saved unlock is there when the door starts.
        if (saved > 0) PlayerPrefs.SetInt("door2", saved);
        CanvasCont.yourPamps = pamps;
        HubStarter.starting = false;
        MenuTest.floorToGoTo = 0;
        RandomMaster.level = 0;
        GameObject g = Host.Make("Door", active: false);
        Collider trigger = g.AddComponent<Collider>();
        door = g.AddComponent<HubStarter>();
        door.floor = 2;
        door.cost = 5;
        door.prompt = Host.Make("prompt");
        door.promptText = Host.Make<Text>("prompt text");
        door.floorText = Host.Make<Text>("floor text");
        door.costObj = Host.Make("cost");
        door.costText = Host.Make<Text>("cost text");
        door.costText2 = Host.Make<Text>("cost text 2");
        door.light = Host.Make<Light>("light").gameObject;
        // Activated after every field is set, so its start-up code finds them.
        g.SetActive(true);
        Host.Touch(trigger, Host.Make<Collider>("Player", "Player"));
        Host.Frame(0.25f);
    }

    [Fact]
    public void BuyThenStartTheFloor()
    {
        Build(8);
        Assert.Equal("Floor: -2", door.floorText.text);
        Assert.Equal("Unlock (E)", door.promptText.text);
        Assert.Equal("5", door.costText.text);
        // A locked door shows floor 2 as -2, its price of 5 and a red light.
        Assert.Equal(Color.red, door.light.GetComponent<Light>().color);

        Host.Press(KeyCode.E);
        Host.Frame(0.25f);
        // Buying takes 5 of the 8 pamps and saves both the door and the remaining 3.
        Assert.Equal(3, CanvasCont.yourPamps);
        Assert.Equal(1, PlayerPrefs.GetInt("door2"));
        Assert.Equal(3, PlayerPrefs.GetInt("pamps"));
        // The unlock shows a few frames after the purchase, and the prompt switches one frame
        // later.
        Host.Frames(3, 0.25f);
        Assert.True(door.unlocked);
        Host.Frame(0.25f);
        Assert.Equal("Start (E)", door.promptText.text);
        Assert.False(door.costObj.activeSelf);

        Host.Press(KeyCode.E);
        Host.Frame(0.25f);
        Assert.True(HubStarter.starting);
        // E on an unlocked door sets both the target floor and the level to 2.
        Assert.Equal(2, MenuTest.floorToGoTo);
        Assert.Equal(2, RandomMaster.level);
        Host.Run(1f, 0.25f);
        Assert.True(HubStarter.reallyStart);
        Assert.False(HubStarter.starting);
        // After a second the start goes through. Starting costs nothing, so pamps stay at 3.
        Assert.Equal(3, CanvasCont.yourPamps);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TooFewPampsLeavesItLockedAndASavedDoorOpensFree()
    {
        Build(3);
        // 3 pamps are below the cost of 5, so the door reads Locked and E changes nothing,
        // PlayerPrefs included.
        Assert.Equal("Locked", door.promptText.text);
        Host.Press(KeyCode.E);
        Host.Frames(6, 0.25f);
        Assert.False(door.unlocked);
        Assert.False(HubStarter.starting);
        Assert.Equal(3, CanvasCont.yourPamps);
        Assert.False(PlayerPrefs.HasKey("door2"));
        Assert.False(PlayerPrefs.HasKey("pamps"));

        // A saved door2 unlocks with no pamps at all.
        Build(0, saved: 1);
        Host.Frames(4, 0.25f);
        Assert.True(door.unlocked);
        Assert.Equal(0, CanvasCont.yourPamps);
    }
}
