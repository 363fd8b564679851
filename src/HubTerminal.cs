/*
 * Opens a hub panel when the player stands in the trigger and presses E: the perk panel at the
 * page given by perkPage, or the armoury panel. An armoury terminal also closes its panel as soon
 * as the player leaves the trigger.
 */
using UnityEngine;

public class HubTerminal : MonoBehaviour
{
	public GameObject prompt;
	bool nearPlayer;
	public bool perk;
	public bool armoury;
	public int perkPage;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		prompt.SetActive(nearPlayer);
		if (perk && nearPlayer)
		{
			if (Input.GetKeyDown(KeyCode.E))
			{
				HubCanvas.perkPanOpen = true;
				UpgradePan.screen = perkPage;
			}
		}

		if (armoury)
		{
			if (nearPlayer)
			{
				if (Input.GetKeyDown(KeyCode.E))
				{
					HubCanvas.armouryPanOpen = true;
				}
			}
			else
			{
				HubCanvas.armouryPanOpen = false;
			}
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
