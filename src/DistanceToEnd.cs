using UnityEngine;

/// <summary>
/// Holds the player's distance to the floor exit. It stays far until the player is found, since
/// music fades and the guardian spawns on small values.
/// </summary>
public class DistanceToEnd : MonoBehaviour
{
    public static float distanceToEnd;
    Transform player;

    void Start()
    {
        distanceToEnd = 9999f;
    }

    void Update()
    {
        if (player == null)
        {
            GameObject found = GameObject.FindGameObjectWithTag("Player");
            if (found == null)
            {
                distanceToEnd = 9999f;
                return;
            }
            player = found.transform;
        }
        distanceToEnd = Vector3.Distance(transform.position, player.position);
    }
}
