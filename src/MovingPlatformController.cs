/*
 * Shows which way a linked moving platform is heading as an arrow string, and lets a player
 * standing in this object's trigger volume reverse it with E. Each frame Update reads the
 * platform's left and lift flags from its movingPlatform component, so the arrow follows changes
 * made anywhere. The nearPlayer flag is set and cleared by trigger enter and exit of objects
 * tagged "Player".
 */
using UnityEngine;
using UnityEngine.UI;

public class MovingPlatformController : MonoBehaviour
{
    bool nearPlayer;
    public Text prompt;
    public Text direction;
    bool left;
    public GameObject platform;
    bool lift;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        left = platform.GetComponent<movingPlatform>().left;
        lift = platform.GetComponent<movingPlatform>().lift;
        // There are four cases: left without lift gives "<<<", left with lift "^^^", not left
        // without lift ">>>", and not left with lift "vvv".
        if(left)
        {
            if(!lift)
            {
                direction.text = "<<<";
            }
            else
            {
                direction.text = "^^^";
            }
        }
        else
        {
            if (!lift)
            {
                direction.text = ">>>";
            }
            else
            {
                direction.text = "vvv";
            }
        }
        if(nearPlayer)
        {
            prompt.text = "(E)";
            // GetKeyDown is true only on the frame the key goes down, so holding E reverses the
            // platform once, not every frame.
            if (Input.GetKeyDown(KeyCode.E))
            {
                AudioPlayer.interactPlay = 1;
                platform.GetComponent<movingPlatform>().ChangeDirection();
            }
        }
        else { prompt.text = string.Empty; }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            nearPlayer = true;
        }

    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            nearPlayer = false;
        }

    }
}
