using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the prompt while the player is inside the trigger.
/// </summary>
public class HubDifficultyTerminal : MonoBehaviour
{
    public GameObject prompt;

    bool nearPlayer;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        prompt.SetActive(nearPlayer);
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            nearPlayer = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            nearPlayer = false;
        }
    }
}
