using UnityEngine;

/// <summary>
/// The floor exit: whether it has been activated, whether it is open, and whether the player is
/// leaving the floor through it.
/// </summary>
public class EndRandomy : MonoBehaviour
{
    public static bool activated;
    public static bool isOpen;
    public static bool leaving;
}
