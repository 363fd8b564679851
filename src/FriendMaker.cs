using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The robot friend's look: body and head choices (1 to 3) and size (0 to 2), cycled by the hub's
/// BodyButtons. Each frame the robot shows only the picked body and head models and takes the
/// scale picked by size.
/// </summary>
public class FriendMaker : MonoBehaviour
{
    public static int body = 1;
    public static int head = 1;
    public static int size;

    // The models in choice order: entry 0 is choice 1.
    public List<GameObject> bodies;
    public List<GameObject> heads;

    // The scales in size order: entry 0 is size 0.
    public List<Vector3> sizes;

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < bodies.Count; i++)
        {
            bodies[i].SetActive(i + 1 == body);
        }

        for (int i = 0; i < heads.Count; i++)
        {
            heads[i].SetActive(i + 1 == head);
        }

        transform.localScale = sizes[size];
    }
}
