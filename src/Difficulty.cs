using UnityEngine;

/// <summary>
/// Holds the chosen difficulty level, a small positive multiplier (1 is the easiest).
/// </summary>
public class Difficulty : MonoBehaviour
{
    public static int dif;
}
