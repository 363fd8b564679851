using UnityEngine;

/// <summary>
/// Main menu and run state shared across scenes: the open panel code, the run type, the floor to
/// start, requests to return to the hub or open settings, and the per-run counters shown on the
/// game-over screen.
/// </summary>
public class MenuTest : MonoBehaviour
{
    public static int panOpen;
    public static int menu;
    public static int randy;
    public static int floorToGoTo;
    public static bool returnToHub;
    public static bool pauseSettings;

    public static int perks;
    public static int enemies;
    public static int guardians;
    public static int floors;
}
