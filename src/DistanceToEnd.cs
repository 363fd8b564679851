using UnityEngine;

/// <summary>
/// Holds the player's distance to the floor exit.
/// </summary>
public class DistanceToEnd : MonoBehaviour
{
    public static float distanceToEnd;
}
