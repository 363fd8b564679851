/*
 * Builds a hub canvas and a talking NPC, then drives talk, reroll, challenge, accept and reward
 * claims through the statics that NPCTalk, HubCanvas, CurrentMission and CanvasCont share. Talking
 * presses E inside the trigger, so the panel text comes from whatever target, goal and challenge
 * values the test wrote into NPCTalk beforehand. Accepting copies those values into
 * CurrentMission, and a later talk with complete or failed set turns the mission button into a
 * claim that pays once, or pays nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J08: the hub mission giver. Talk with E, see the mission and challenge, add the challenge,
// accept, reroll with pamps and claim the reward of a completed mission.
public class J08MissionGiver
{
    /// <summary>
    /// Shared by Build and the tests: the canvas whose panels and texts are asserted, and the two
    /// colliders that Host.Touch brings into contact to start a conversation.
    /// </summary>
    HubCanvas hub;
    Collider npc, player;

    /// <summary>
    /// Resets the statics that carry mission and talk state between tests and sets the displayed
    /// level to 2; the trailing frame lets every component run its startup.
    /// </summary>
    void Build()
    {
        Host.Reset();
        StatPanel.levelToDisplay = 2;
        CurrentMission.active = CurrentMission.complete = CurrentMission.failed = false;
        HubCanvas.challenge = false;
        NPCTalk.talking = false;
        CanvasCont.yourPamps = 0;
        hub = Host.Make<HubCanvas>("HubCanvas");
        hub.talkPan = Host.Make("talk");
        hub.perkPan = Host.Make("perk");
        hub.armouryPan = Host.Make("armoury");
        hub.robotMakerPan = Host.Make("robot");
        hub.talkText = Host.Make<Text>("talkText");
        hub.rewardText = Host.Make<Text>("rewardText");
        hub.chalText = Host.Make<Text>("chalText");
        hub.rerollCostText = Host.Make<Text>("cost");
        hub.mishBut = Host.Make<Button>("mishBut");
        // The mission button's label is a child Text, read later through GetComponentInChildren to
        // check that it says "Claim Reward".
        Host.Make<Text>("mishLabel").transform.parent = hub.mishBut.transform;
        hub.backBut = Host.Make("back");
        hub.challengeBut = Host.Make("chalBut");
        hub.challengePan = Host.Make("chalPan");
        hub.rerollBut = Host.Make("reroll");
        NPCTalk talk = Host.Make<NPCTalk>("NPC");
        talk.gameObject.AddComponent<AudioSource>();
        npc = talk.gameObject.AddComponent<Collider>();
        talk.canvas = Host.Make("prompt");
        talk.voices = new List<AudioClip> { new AudioClip() };
        // The "Player" tag is what the NPC's trigger is expected to recognise.
        player = Host.Make<Collider>("Player", "Player");
        Host.Frame();
    }

    void Talk()
    {
        Host.Press(KeyCode.E);
        // Two frames after the press let the key be read and the talk panel texts be filled in.
        Host.Frames(2);
    }

    [Fact]
    public void TalkAcceptRerollAndClaimOnce()
    {
        Build();
        Host.Touch(npc, player);
        Host.Frame();
        // The values are written after the player enters the trigger and before talking, so the
        // text is built from target 1 with goal 4 and challenge 1 with goal 200.
        NPCTalk.target = 1; NPCTalk.goal = 4; NPCTalk.chalTarget = 1; NPCTalk.chalGoal = 200;
        Talk();
        Assert.True(hub.talkPan.activeSelf);
        Assert.Equal("Destroy 4 security cameras!", hub.talkText.text);
        Assert.Equal("Without taking more than 200 damage.", hub.chalText.text);

        // Too few pamps: nothing changes; enough: paid, talk closed and a new mission rolled.
        HubCanvas.rerollCost = 2;
        CanvasCont.yourPamps = 1;
        hub.RerollMission();
        Host.Frame();
        Assert.Equal(1, CanvasCont.yourPamps);
        Assert.True(NPCTalk.talking);
        Assert.Equal(4, NPCTalk.goal);
        CanvasCont.yourPamps = 5;
        hub.RerollMission();
        Host.Frame();
        // Paying 2 of 5 pamps leaves 3, closes the talk, clears newMission and rolls a target from
        // 1 to 8.
        Assert.Equal(3, CanvasCont.yourPamps);
        Assert.False(NPCTalk.talking);
        Assert.Equal(0, HubCanvas.newMission);
        Assert.InRange(NPCTalk.target, 1, 8);

        NPCTalk.target = 8; NPCTalk.goal = 1; NPCTalk.floorGoal = 3; NPCTalk.chalTarget = 2; NPCTalk.chalGoal = 300;
        Talk();
        // Target 8 with floorGoal 3 reads as a guardian hunt on floor -3.
        Assert.Equal("ELIMINATE A PAMP GUARDIAN ON FLOOR -3", hub.talkText.text);
        // reward is read before the challenge is added; adding it doubles the shown reward, so a
        // base of 50 would show 100.
        int reward = int.Parse(HubCanvas.reward);
        hub.AddChallenge();
        Host.Frames(2);
        Assert.Equal((reward * 2).ToString(), hub.rewardText.text);
        Assert.True(hub.challengePan.activeSelf);
        hub.AcceptMission();
        Assert.True(CurrentMission.active);
        Assert.Equal(8, CurrentMission.target);
        Assert.Equal(3, CurrentMission.floorGoal);
        Assert.Equal(2, CurrentMission.chalTarget);
        Assert.Equal(300, CurrentMission.chalCurrent);
        Assert.False(NPCTalk.talking);

        // Back from the floor with the mission complete: the reward is paid once.
        CurrentMission.complete = true;
        Talk();
        Assert.Equal("MISSION COMPLETE!", hub.talkText.text);
        Assert.Equal("Claim Reward", hub.mishBut.GetComponentInChildren<Text>().text);
        // Two claims pay once: the 3 pamps left after the reroll plus the doubled reward.
        hub.AcceptMission();
        hub.AcceptMission();
        Assert.Equal(3 + reward * 2, CanvasCont.yourPamps);
        Host.Frame();
        Assert.False(CurrentMission.active);
        Assert.False(HubCanvas.challenge);

        // The same canvas pays the next mission's reward as well.
        int pamps = CanvasCont.yourPamps;
        // With no mission active this accept takes a new one; marking it complete and talking
        // again lets the same canvas pay NPCTalk.reward.
        hub.AcceptMission();
        CurrentMission.complete = true;
        Talk();
        hub.AcceptMission();
        Assert.Equal(pamps + NPCTalk.reward, CanvasCont.yourPamps);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FailedMissionPaysNothingAndChallengeOnlyCopiedWhenAdded()
    {
        Build();
        CurrentMission.chalTarget = 0;
        NPCTalk.chalTarget = 1;
        // The challenge was never added, so chalTarget stays 0 although NPCTalk.chalTarget is 1.
        hub.AcceptMission();
        Assert.Equal(0, CurrentMission.chalTarget);

        CurrentMission.failed = true;
        Host.Touch(npc, player);
        Host.Frame();
        Talk();
        Assert.Equal("MISSION FAILED", hub.talkText.text);
        // A failed mission shows a reward of 0, claiming it pays nothing, and the next frame
        // clears both active and failed.
        Assert.Equal("0", hub.rewardText.text);
        hub.AcceptMission();
        Assert.Equal(0, CanvasCont.yourPamps);
        Host.Frame();
        Assert.False(CurrentMission.active);
        Assert.False(CurrentMission.failed);
    }
}
