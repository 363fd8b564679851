using UnityEngine;

public class FaceCamera : MonoBehaviour
{
    GameObject player;
    // Use this for initialization
    void Start()
    {
        if (player == null)
        {   // search for the player when the scene is loaded
            player = GameObject.FindGameObjectWithTag("Player");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (player == null)
        {   // search for the player until it is found
            player = GameObject.FindGameObjectWithTag("Player");
        }
        else
        {
            // Copies the player's rotation instead of aiming at the player's position, so every
            // sprite lies parallel to the view and never skews.
            transform.LookAt(transform.position + player.transform.rotation * Vector3.forward,
     player.transform.rotation * Vector3.up);
        }
    }
}
