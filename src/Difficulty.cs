using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the chosen difficulty level, a small positive multiplier (1 is the easiest). It is the
/// hub difficulty terminal's other half: while the player is inside the same trigger, E cycles
/// the level 1, 2, 3, 1, and difText shows the current one.
/// </summary>
public class Difficulty : MonoBehaviour
{
    public static int dif = 1;

    public Text difText;

    bool nearPlayer;

    // Update is called once per frame
    void Update()
    {
        if (nearPlayer && Input.GetKeyDown(KeyCode.E))
        {
            if (dif < 3)
            {
                dif++;
            }
            else
            {
                dif = 1;
            }
        }

        difText.text = dif.ToString();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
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
