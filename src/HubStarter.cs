/*
 * Drives a hub floor door: a player inside its trigger presses E to buy the unlock with pamps or,
 * once unlocked, to start that floor. Unlock state is saved per floor in PlayerPrefs under a key
 * built from the floor number, and floor 1 needs no purchase. Starting runs a one-second
 * countdown, then sets the static reallyStart flag; the static starting flag is shared by every
 * door.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HubStarter : MonoBehaviour
{
	public static bool starting;
	public static bool reallyStart;
	float startTimer;
	public GameObject prompt;
	public Text promptText;
	public bool unlocked;
	int unlock;
	public int floor;
	public int cost;
	bool nearPlayer;
	public Text floorText;
	public GameObject costObj;
	public Text costText;
	public Text costText2;
	string door;
	float unlocking;
	bool doUnlock;
	public GameObject light;
	Light l;
	bool bought;

	// Use this for initialization
	void Start ()
	{
		bought = false;
		// unlocking is a one-second countdown that runs while doUnlock is set; values strictly
		// between 0 and 1 show "unlocking...".
		unlocking = 1;
		unlocked = false;
		starting = false;
		reallyStart = false;
		startTimer = 1.0f;

		door = "door" + floor.ToString();
		if (PlayerPrefs.HasKey(door))
		{
			unlock = PlayerPrefs.GetInt(door, unlock);
		}
		else
		{
			unlock = 0;
		}

		// Other floors start unlocking only if the saved value is 1, so a bought door replays the
		// one-second unlock countdown each time the scene starts.
		if (floor != 1)
		{
			if (unlock == 1)
			{
				doUnlock = true;
			}
			else
			{
				doUnlock = false;
			}
		}
		else
		{
			doUnlock = true;
		}

		l = light.GetComponent<Light>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		prompt.SetActive(nearPlayer);
		floorText.text = "Floor: -" + floor.ToString();
		if (unlocked)
		{
			promptText.text = "Start (E)";
			l.color = Color.green;
		}
		else
		{
			l.color = Color.red;

			if (unlocking < 1 && unlocking > 0)
			{
				promptText.text = "unlocking...";
			}
			else if (CanvasCont.yourPamps >= cost)
			{
				promptText.text = "Unlock (E)";
			}
			else
			{
				promptText.text = "Locked";
			}
		}

		if (nearPlayer && Input.GetKeyDown(KeyCode.E))
		{
			if (unlocked)
			{
				if (!starting)
				{
					starting = true;
				}
			}
			else
			{
				UnlockDoor();
			}
		}

		if (!unlocked)
		{
			costObj.SetActive(true);
			costText.text = cost.ToString();
			costText2.text = cost.ToString();
		}
		else
		{
			costObj.SetActive(false);
			costText.text = string.Empty;
			costText2.text = string.Empty;
		}

		// Every door sees the shared starting flag, so only the door the player stands at writes
		// the target floor.
		if (starting == true)
		{
			RandomMaster.hell = false;
			if (nearPlayer)
			{
				MenuTest.floorToGoTo = floor;
				RandomMaster.level = floor;
			}
			startTimer -= Time.deltaTime;
			if (startTimer <= 0)
			{
				RandomMaster.hell = false;
				if (nearPlayer)
				{
					MenuTest.floorToGoTo = floor;
					RandomMaster.level = floor;
				}
				starting = false;
				reallyStart = true;
				
			}
		}

		if (doUnlock == true)
		{
			unlocking -= Time.deltaTime;
			if (unlocking <= 0)
			{
				unlocked = true;
			}
		}
	}

    void UnlockDoor()
	{
		if (CanvasCont.yourPamps >= cost && unlocked == false)
		{
			// bought stops a repeat press during the unlock countdown, while unlocked is still
			// false, from charging the cost again.
			if (!bought)
			{
				bought = true;
				CanvasCont.yourPamps -= cost;
			}

			unlock = 1;
			doUnlock = true;
			PlayerPrefs.SetInt("pamps", CanvasCont.yourPamps);
			PlayerPrefs.SetInt(door, unlock);
			PlayerPrefs.Save();
		}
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
