/*
 * A hub character that rolls a random mission and fills in the static HubCanvas text when the
 * player talks to it. A mission has a target type, a goal count, a challenge condition and a
 * reward, all scaled by StatPanel.levelToDisplay. NewMission runs at Start when no mission is
 * active, and again whenever HubCanvas.newMission is positive; it sets newMission back to 0, so
 * each request rolls once. Update shows the E prompt while the player is in the trigger, works out
 * the reward, and writes the offer or the result text. Mission data is shared through static
 * fields, so every instance and other scripts see the same values.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class NPCTalk : MonoBehaviour
{
    /// <summary>
    /// Static, so one conversation flag is shared by every NPCTalk. It is copied to
    /// HubCanvas.talking at the end of each Update.
    /// </summary>
    public static bool talking;
    bool nearPlayer;
    public GameObject canvas;
    public int saying;
    public List<string> thingsToSay;
    AudioSource aud;
    public List<AudioClip> voices;
    int voiceToPlay;
    public static int target;
    public static int goal;
    public static int chalTarget;
    public static int chalGoal;
    public static int floorGoal;
    /// <summary>
    /// The base reward from NewMission. The shown reward is recalculated from it every frame.
    /// </summary>
    static int rewardTemp;
    public static int reward;
    // Start is called before the first frame update
    void Start()
    {
        aud = GetComponent<AudioSource>();
        if (!CurrentMission.active)
        {
            // A mission that is already active is kept when the scene loads again.
            NewMission();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(HubCanvas.newMission > 0)
        {
            NewMission();
        }
        if (nearPlayer)
        {
            if (!talking)
            {
                canvas.SetActive(true);
                if (Input.GetKeyDown(KeyCode.E))
                {
                    // Picks a random voice clip; an empty voices list makes this index throw.
                    voiceToPlay = Random.Range(0, voices.Count);
                    aud.PlayOneShot(voices[voiceToPlay]);
                    talking = true;
                    saying = 0;
                }    
            }
            else
            {
                // The prompt is hidden while a conversation is running.
                canvas.SetActive(false);
            }
        }
        else
        {
            canvas.SetActive(false);
        }
        // With the challenge on, the reward doubles, for example a base of 7 shows as 14.
        if(!HubCanvas.challenge)
        reward = rewardTemp;
        else
        reward = rewardTemp * 2;
        
        HubCanvas.reward = reward.ToString();
        if(talking)
        {
            if(nearPlayer)
            {
                // Before the mission is accepted, the text describes the offer. Each target number
                // from 1 to 8 has its own sentence.
                if (!CurrentMission.active)
                {
                    if (target == 1)
                    {
                        HubCanvas.conv = "Destroy " + goal.ToString() + " security cameras!";
                    }
                    if (target == 2)
                    {
                        HubCanvas.conv = "Eliminate " + goal.ToString() + " PAMP GUARDIANS!";
                    }
                    if (target == 3)
                    {
                        HubCanvas.conv = "Fix " + goal.ToString() + " turrets or droids!";
                    }
                    if (target == 4)
                    {
                        HubCanvas.conv = "Eliminate " + goal.ToString() + " enemies!";
                    }
                    if (target == 5)
                    {
                        HubCanvas.conv = "Collect " + goal.ToString() + " scrap parts!";
                    }
                    if (target == 6)
                    {
                        HubCanvas.conv = "Clear " + goal.ToString() + " floors!";
                    }
                    if (target == 7)
                    {
                        HubCanvas.conv = "Hack " + goal.ToString() + " PAMP Chambers!";
                    }
                    if (target == 8)
                    {
                        // Type 8 uses floorGoal, not goal, in its text.
                        HubCanvas.conv = "ELIMINATE A PAMP GUARDIAN ON FLOOR -" + floorGoal.ToString();
                    }

                    // chalTarget is 1 to 4, so exactly one challenge line is written.
                    if (chalTarget == 1)
                    {
                        HubCanvas.chal = "Without taking more than " + chalGoal.ToString() + " damage.";
                    }
                    if (chalTarget == 2)
                    {
                        HubCanvas.chal = "Without firing more than " + chalGoal.ToString() + " bullets.";
                    }
                    if (chalTarget == 3)
                    {
                        HubCanvas.chal = "Without letting the power run out!";
                    }
                    if (chalTarget == 4)
                    {
                        HubCanvas.chal = "While protecting the mining droid.";
                    }
                }
                else
                {
                    // For an active mission that is neither complete nor failed, conv is left as
                    // it was.
                    if (!CurrentMission.failed)
                    {
                        if (CurrentMission.complete)
                        {
                            HubCanvas.conv = "MISSION COMPLETE!";
                        }
                    }
                    else
                    {
                        HubCanvas.conv = "MISSION FAILED";
                    }
                }
            }
            else
            {
                // Walking out of the trigger ends the conversation.
                talking = false;
                saying = 0;
            }
        }

        HubCanvas.talking = talking;
    }

    void NewMission()
    {
        // Costs 1 to levelToDisplay, because the exclusive maximum is raised by one; at level 4
        // the cost is 1 to 4.
        HubCanvas.rerollCost = Random.Range(1, StatPanel.levelToDisplay + 1);
        CurrentMission.mishStated = false;
        HubCanvas.challenge = false;
        HubCanvas.newMission = 0;
        // Base reward tiers: below level 3 it is 2 to 5; levels 3 to 6 give 4 to 10; above 6 it is
        // 5 to 9+level, so level 8 gives 5 to 17.
        if (StatPanel.levelToDisplay >= 3)
        {
            if(StatPanel.levelToDisplay > 6)
            rewardTemp = Random.Range(5, 10 + StatPanel.levelToDisplay);
            else
            rewardTemp = Random.Range(4, 11);
        }
        else
        rewardTemp = Random.Range(2, 6);

        // Rolls 1 to 4. Types 3 and 4 have a fixed goal of 100, and type 4 also refills the
        // droid's health.
        chalTarget = Random.Range(1, 5);
        if (chalTarget == 3)
        {
            chalGoal = 100;
        }
        if (chalTarget == 4)
        {
            chalGoal = 100;
            CurrentMission.droidHealth = 100;
        }
        if(chalTarget != 3 && chalTarget != 4)
        {
            // Damage or bullet limits: level 5 or lower gives 8–17×25 (200–425), levels 6–7 give
            // 8–17×20 (160–340), and above 7 gives 12–17×10 (120–170).
            if (StatPanel.levelToDisplay > 5)
            {
                if (StatPanel.levelToDisplay > 7)
                    chalGoal = Random.Range(12, 18) * 10;
                else
                chalGoal = Random.Range(8, 18) * 20;
            }
            else
            chalGoal = Random.Range(8, 18) * 25;
        }

        // Clears progress and the mission flags. With active false, the new mission is only
        // offered, not yet running.
        CanvasCont.parts = 0;
        CurrentMission.complete = false;
        CurrentMission.failed = false;
        CurrentMission.active = false;
        CurrentMission.current = 0;
        // Rolls 1 to 8. Each type below sets goal in three level tiers: 3 or lower, 4 to 7, and
        // above 7.
        target = Random.Range(1, 9);
        // Cameras: 6–16 in steps of 2, then 12–32 in steps of 4, then 18–54 in steps of 6.
        if (target == 1)
        {
            if (StatPanel.levelToDisplay > 3)
            {
                if (StatPanel.levelToDisplay > 7)
                goal = Random.Range(3, 10) * 6;
                else
                goal = Random.Range(3, 9) * 4;
            }
            else
            goal = Random.Range(3, 9) * 2;
        }
        if (target == 2)
        {
            if (StatPanel.levelToDisplay > 3)
            {
                if (StatPanel.levelToDisplay > 7)
                    goal = Random.Range(6, 14);
                else
                goal = Random.Range(3, 7);
            }
            else
            goal = Random.Range(2, 4);
        }
        if (target == 3)
        {
            if (StatPanel.levelToDisplay > 3)
            {
                if (StatPanel.levelToDisplay > 7)
                    goal = Random.Range(20, 40);
                else
                goal = Random.Range(10, 25);
            }
            else
            goal = Random.Range(4, 15);
        }
        // Enemies: 40–100 in steps of 20, then 160–280 in steps of 40, then 180–480 in steps of
        // 60.
        if (target == 4)
        {
            if (StatPanel.levelToDisplay > 3)
            {
                if (StatPanel.levelToDisplay > 7)
                    goal = Random.Range(3, 9) * 60;
                else
                goal = Random.Range(4, 8) * 40;
            }
            else
            goal = Random.Range(2, 6) * 20;
        }
        // Scrap: 400–800 in steps of 100, then 720–1440 in steps of 180, then 1200–2400 in steps
        // of 300.
        if (target == 5)
        {
            if (StatPanel.levelToDisplay > 3)
            {
                if (StatPanel.levelToDisplay > 7)
                    goal = Random.Range(4, 9) * 300;
                else
                goal = Random.Range(4, 9) * 180;
            }
            else
            goal = Random.Range(4, 9) * 100;
        }
        if (target == 6)
        {
            if (StatPanel.levelToDisplay > 3)
            {
                if (StatPanel.levelToDisplay > 7)
                    goal = Random.Range(7, 19);
                else
                goal = Random.Range(4, 13);
            }
            else
            goal = Random.Range(3, 6);
        }
        if (target == 7)
        {
            if (StatPanel.levelToDisplay > 3)
            {
                if (StatPanel.levelToDisplay > 7)
                    goal = Random.Range(4, 10);
                else
                goal = Random.Range(3, 6);
            }
            else
            goal = Random.Range(2, 4);
        }
        // The goal is a single kill, and the tier sets the floor instead: 2–4, then 4–7, then
        // 6–15.
        if (target == 8)
        {
            goal = 1;
            if (StatPanel.levelToDisplay > 3)
            {
                if (StatPanel.levelToDisplay > 7)
                    floorGoal = Random.Range(6, 16);
                else
                floorGoal = Random.Range(4, 8);
            }
            else
            floorGoal = Random.Range(2, 5);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            nearPlayer = true;
        }

    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            nearPlayer = false;
        }

    }
}
