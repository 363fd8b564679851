using UnityEngine;

/// <summary>
/// State of the hub mission the player has accepted: whether it is running, failed or complete,
/// its kind and goal, its progress, and the optional challenge with its remaining allowance.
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
}
