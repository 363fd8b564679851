using UnityEngine;

/// <summary>
/// The floor exit: whether it has been activated, whether it is open, and whether the player is
/// leaving the floor through it. The player activates it with E once the floor is ready; it then
/// unlocks over floor number x Perks.quickExit seconds, paying Perks.wage gold a second, and opens
/// its door. Being inside once it is open clears the floor and shows the next-floor panel.
/// </summary>
public class EndRandomy : MonoBehaviour
{
    public static bool activated;
    public static bool isOpen;
    public static bool leaving;

    public GameObject door;
    bool nearPlayer;
    float unlockTime;
    float payTime;

    void Start()
    {
        // The statics outlive the reload, so every floor starts with a closed exit.
        activated = false;
        isOpen = false;
        leaving = false;
    }

    void Update()
    {
        if (activated && !isOpen)
        {
            unlockTime -= Time.deltaTime;
            payTime -= Time.deltaTime;
            if (payTime <= 0f)
            {
                CanvasCont.golds += Perks.wage;
                payTime += 1f;
            }
            if (unlockTime <= 0f)
            {
                isOpen = true;
                door.SetActive(false);
            }
        }

        if (nearPlayer && RandomMaster.reallyReady && !activated && Input.GetKeyDown(KeyCode.E))
        {
            activated = true;
            unlockTime = RandomMaster.level * Perks.quickExit;
            payTime = 1f;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            nearPlayer = true;
            if (isOpen && !leaving)
            {
                Leave();
            }
        }
    }

    // A player who waits inside while the exit unlocks leaves as soon as it opens.
    void OnTriggerStay(Collider other)
    {
        OnTriggerEnter(other);
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            nearPlayer = false;
        }
    }

    void OnDestroy()
    {
        // The floor is gone; a return to the hub has no exit to reset it.
        leaving = false;
    }

    /// <summary>
    /// Counts the floor as cleared and raises the level the reload builds.
    /// </summary>
    void Leave()
    {
        leaving = true;
        NextLevelCont.showing = true;
        if (RandomMaster.level >= 20)
        {
            StatPanel.floor = 1;
            PlayerPrefs.SetInt("floor20", 1);
        }
        // Gun.shot is set by every shot and cleared when the floor's gun starts.
        if (!Gun.shot)
        {
            StatPanel.noShoots = 1;
            PlayerPrefs.SetInt("noshoot", 1);
        }
        RandomMaster.level++;
        StatPanel.floors++;
        MenuTest.floors++;
        if (CurrentMission.active && CurrentMission.target == 6)
        {
            CurrentMission.current++;
        }
    }
}
