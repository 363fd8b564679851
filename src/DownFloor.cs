using UnityEngine;

/// <summary>
/// Drop-down exit of a story level; activated is true while the drop to the next floor is under way.
/// </summary>
public class DownFloor : MonoBehaviour
{
    public static bool activated;
}
