using UnityEngine;

/// <summary>
/// State of the hub mission the player has accepted: whether it is running, failed or complete,
/// its kind and goal, its progress, and the optional challenge with its remaining allowance.
/// Sits in the floor scenes beside the HUD and records the mission's end once.
/// </summary>
public class CurrentMission : MonoBehaviour
{
    public static bool active;
    public static bool failed;
    public static bool complete;
    public static bool mishStated;

    public static int target;
    public static int goal;
    public static int floorGoal;
    public static int current;

    public static int chalTarget;
    public static int chalGoal;
    public static int chalCurrent;
    public static int droidHealth;

    // Update is called once per frame
    void Update()
    {
        // Only a running mission is counted; a finished one keeps its result.
        if (!active || complete || failed)
        {
            return;
        }

        // Scrap parts are counted from the HUD total, which NPCTalk zeroes at every roll.
        if (target == 5)
        {
            current = CanvasCont.parts;
        }

        if (HubCanvas.challenge)
        {
            // Damage and bullet allowances fail once spent past zero.
            if ((chalTarget == 1 || chalTarget == 2) && chalCurrent < 0)
            {
                Fail();
            }
            if (chalTarget == 3 && RandomMaster.reallyReady && RandomMaster.powerOut <= 0)
            {
                Fail();
            }
            if (chalTarget == 4)
            {
                // Objectives and the droid set its health to 100 on every floor, so it is read
                // whatever the side objective, and its death fails in either update order.
                droidHealth = Objectives.escortHealth;
                if (droidHealth <= 0)
                {
                    Fail();
                }
            }
        }

        if (!failed && current >= goal)
        {
            complete = true;
            HubMissionStats.completed++;
            PlayerPrefs.SetInt("compmish", HubMissionStats.completed);
            mishStated = true;
            PlayerPrefs.Save();
            CanvasCont.mishEndPanTimer = 5f;
        }
    }

    /// <summary>
    /// Fails the mission, counting and saving the failure once, and opens the mission-end panel.
    /// </summary>
    void Fail()
    {
        failed = true;
        HubMissionStats.failed++;
        PlayerPrefs.SetInt("failmish", HubMissionStats.failed);
        mishStated = true;
        PlayerPrefs.Save();
        CanvasCont.mishEndPanTimer = 5f;
    }
}
