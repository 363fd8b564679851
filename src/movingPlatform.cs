using UnityEngine;

/// <summary>
/// A moving platform or lift: left is its current travel direction (up for a lift), lift marks a
/// vertical mover, and ChangeDirection reverses it.
/// </summary>
public class movingPlatform : MonoBehaviour
{
    public bool left;
    public bool lift;

    public void ChangeDirection()
    {
    }
}
