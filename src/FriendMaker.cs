using UnityEngine;

/// <summary>
/// The robot friend's look: body and head choices (1 to 3) and size (0 to 2).
/// </summary>
public class FriendMaker : MonoBehaviour
{
    public static int body;
    public static int head;
    public static int size;
}
