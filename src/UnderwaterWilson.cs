/*
 * Tracks whether this object is inside a trigger tagged "Water" and each frame sets the player's
 * gravity multiplier from that: 0.3 underwater, 0.7 when NextLevelCont.extraSelect is 3, otherwise
 * 2.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class UnderwaterWilson : MonoBehaviour {

	public GameObject player;
 	void Start () {
		underwater = false;

	}



	void Update () {
		// The player is found by tag first, and gravity is left unchanged on that frame.
		if (player == null) {
			player = GameObject.FindGameObjectWithTag ("Player");
		} else if (underwater == true) {
			player.GetComponent<FirstPersonController> ().m_GravityMultiplier = 0.3f;
		} else if (NextLevelCont.extraSelect == 3) {
			player.GetComponent<FirstPersonController> ().m_GravityMultiplier = 0.7f;
		} else {
			player.GetComponent<FirstPersonController> ().m_GravityMultiplier = 2f;
		}
	}



	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Water") {
			underwater = true;
			AudioPlayer.splashPlay = 1;
		}

	}


	private void OnTriggerExit(Collider other)
	{
		if (other.tag == "Water") {
			underwater = false;
		}

	}
    public static bool underwater;
}
