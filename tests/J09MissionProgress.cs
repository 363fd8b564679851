/*
 * Runs an accepted mission on a floor and checks that progress, completion and failure are each
 * counted once into HubMissionStats and PlayerPrefs. Accept resets the mission statics, writes the
 * NPC's target, goal and challenge, and calls AcceptMission on an inactive HubCanvas. Each test
 * first makes a CurrentMission HUD object, whose per-frame checks read the floor statics each case
 * sets: camera hits, lava damage, power, escort health or scrap parts. The last part reads the hub
 * board's totals and success rate.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J09: an accepted mission counts progress on the floor, completes or fails once, and the hub
// board shows the record.
public class J09MissionProgress
{
    /// <summary>
    /// Clears every counter and flag the later asserts read, so each call starts a fresh mission
    /// even when one test accepts several in a row.
    /// </summary>
    void Accept(int target, int goal, bool challenge, int chalTarget = 0, int chalGoal = 0)
    {
        CurrentMission.active = CurrentMission.complete = CurrentMission.failed = CurrentMission.mishStated = false;
        CurrentMission.current = 0;
        HubMissionStats.completed = HubMissionStats.failed = 0;
        CanvasCont.mishEndPanTimer = 0;
        NPCTalk.target = target; NPCTalk.goal = goal;
        NPCTalk.chalTarget = chalTarget; NPCTalk.chalGoal = chalGoal;
        HubCanvas.challenge = challenge;
        // The canvas object stays inactive, so only AcceptMission runs and none of its per-frame
        // code.
        Host.Make("HubCanvas", active: false).AddComponent<HubCanvas>().AcceptMission();
    }

    /// <summary>
    /// Builds a security camera with its model, sparks and explosion assigned, and returns a
    /// collider that bullets can be touched against.
    /// </summary>
    Collider Camera()
    {
        SecurityCamera cam = Host.Make<SecurityCamera>("camera");
        cam.camera = Host.Make("model");
        cam.sparks = Host.Make<ParticleSystem>("sparks");
        cam.explode = Host.Make("explosion");
        return cam.gameObject.AddComponent<Collider>();
    }

    [Fact]
    public void ShootingCamerasCompletesOnceAndHubCountsNoFailure()
    {
        Host.Reset();
        Host.Make<CurrentMission>("Mission HUD");
        Accept(1, 2, false);
        Collider a = Camera(), b = Camera(), bullet = Host.Make<Collider>("bullet", "Bullet");
        Host.Frame();
        Host.Touch(a, bullet);
        Host.Frame();
        // A second hit on the same camera counts nothing: current stays 1.
        Host.Touch(a, bullet);
        Host.Frame();
        Assert.Equal(1, CurrentMission.current);
        Assert.False(CurrentMission.complete);
        Host.Touch(b, bullet);
        // The second camera brings current to the goal of 2; three frames let completion be
        // stated, saved as 1 under "compmish" and the end panel timer started.
        Host.Frames(3);
        Assert.True(CurrentMission.complete);
        Assert.True(CurrentMission.mishStated);
        Assert.Equal(1, HubMissionStats.completed);
        Assert.Equal(1, PlayerPrefs.GetInt("compmish"));
        Assert.True(CanvasCont.mishEndPanTimer > 0);
        // Leaving for the hub from pause after a completed mission adds no failure and writes no
        // "failmish".
        Host.Make("pause", active: false).AddComponent<PauseCan>().Hub();
        Assert.Equal(0, HubMissionStats.failed);
        Assert.False(PlayerPrefs.HasKey("failmish"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DamageChallengeFailsOnceAndBoardShowsRecord()
    {
        Host.Reset();
        Host.Make<CurrentMission>("Mission HUD");
        RandomMaster.hell = false; RandomMaster.level = 5;
        RobotMakerPan.t1 = RobotMakerPan.t2 = RobotMakerPan.t3 = 0;
        BonusCont.timer = 0; CanvasCont.shield = 0; CanvasCont.hp = 1000;
        // Target 4 with challenge type 1 and an allowance of 30; hp 1000 keeps the player alive
        // through the lava run.
        Accept(4, 60, true, 1, 30);
        Collider lava = Host.Make<LavaHurt>("lava").gameObject.AddComponent<Collider>();
        Host.Frame();
        Host.Touch(lava, Host.Make<Collider>("Player", "Player"));
        Host.Run(0.5f);
        // Half a second on the lava gives 11 in chalCurrent; three more seconds pass the allowance
        // of 30, and the mission fails once, saved as 1 under "failmish", with pause to hub adding
        // nothing.
        Assert.Equal(11, CurrentMission.chalCurrent);
        Assert.False(CurrentMission.failed);
        Host.Run(3f);
        Assert.True(CurrentMission.failed);
        Assert.True(CurrentMission.mishStated);
        Assert.Equal(1, HubMissionStats.failed);
        Assert.Equal(1, PlayerPrefs.GetInt("failmish"));
        Host.Make("pause", active: false).AddComponent<PauseCan>().Hub();
        Assert.Equal(1, HubMissionStats.failed);

        PlayerPrefs.SetInt("compmish", 3);
        HubMissionStats.completed = HubMissionStats.failed = 9;
        HubMissionStats board = Host.Make<HubMissionStats>("board");
        board.comp = Host.Make<Text>("comp");
        board.fail = Host.Make<Text>("fail");
        board.rate = Host.Make<Text>("rate");
        Host.Frame();
        // The board shows the saved 3 and 1 rather than the statics set to 9: 3 of 4 missions
        // gives 75.0%.
        Assert.Equal("3", board.comp.text);
        Assert.Equal("1", board.fail.text);
        Assert.Equal("(75.0% success rate)", board.rate.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PowerDroidAndScrapRules()
    {
        Host.Reset();
        Host.Make<CurrentMission>("Mission HUD");
        // Power out counts only on a ready floor.
        Accept(3, 5, true, 3, 100);
        // Challenge 3 fails on power out only once reallyReady is true.
        RandomMaster.reallyReady = false; RandomMaster.powerOut = 0;
        Host.Frame();
        Assert.False(CurrentMission.failed);
        RandomMaster.reallyReady = true;
        Host.Frame();
        Assert.True(CurrentMission.failed);

        // The droid's health follows the escort's, also once its death has cleared the side objective.
        Accept(3, 5, true, 4, 100);
        // Challenge 4 copies escortHealth into droidHealth; an escort health of 0 fails the
        // mission even after sideActive is cleared, counting one failure.
        Objectives.sideActive = true; Objectives.generators = false;
        Objectives.escortHealth = 40;
        Host.Frame();
        Assert.Equal(40, CurrentMission.droidHealth);
        Assert.False(CurrentMission.failed);
        Objectives.escortHealth = 0;
        Objectives.sideActive = false;
        Host.Frame();
        Assert.True(CurrentMission.failed);
        Assert.Equal(1, HubMissionStats.failed);

        // Without the challenge, spent allowances fail nothing; scrap parts complete a target 5.
        Accept(5, 100, false);
        // A spent allowance, chalCurrent -5 under challenge 2, fails nothing while the challenge
        // is off; current follows parts, and 100 parts reach the goal.
        CurrentMission.chalTarget = 2; CurrentMission.chalCurrent = -5;
        CanvasCont.parts = 99;
        Host.Frame();
        Assert.Equal(99, CurrentMission.current);
        Assert.False(CurrentMission.failed || CurrentMission.complete);
        CanvasCont.parts = 100;
        Host.Frame();
        Assert.True(CurrentMission.complete);
        Assert.Equal(0, HubMissionStats.failed);
    }
}
