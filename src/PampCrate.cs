using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Crate that uses one keycard to spawn a pamp pickup and an explosion, then stays open.
/// </summary>
public class PampCrate : MonoBehaviour {

	// Player
	public bool nearPlayer; // Near player?
	public bool done; // Done buying
	public GameObject canvas; // Shop
	public GameObject open; // Open crate
	public GameObject shut; // Closed 
	public GameObject pamp; // Pamp pickup
	public GameObject explode; // Pamps explode at origin
	public Transform from; // Pamps explode at origin
	public Text text; // Shop text
	private int pampChance;
	public bool alwaysHere;

	// Use this for initialization
	void Start () {
		// Start out not done and not near
		done = false;
		nearPlayer = false;
		// This gives a value from 0 to 2, so a crate that is not alwaysHere hides itself one time
		// in three.
		pampChance = Random.Range (0, 3);
	}
	
	// Update is called once per frame
	void Update () {
		// This check runs in Update rather than Start, so the crate is hidden on its first frame.
		if (alwaysHere == false && pampChance == 0) {
			gameObject.SetActive (false);
		}
		canvas.SetActive(nearPlayer);
		if (done == false) {
			open.SetActive (false);
			shut.SetActive (true);
		} else {
			open.SetActive (true);
			shut.SetActive (false);
		}
		if (nearPlayer == true) {
			// Buy
			if (Input.GetKeyDown (KeyCode.E) && CanvasCont.keycard > 0 && !done) {
				BuyPamp ();
			}
			// How to buy?
			if (done == false) {
				if (CanvasCont.keycard > 0) {
					text.text = "(E) use KEYCARD";
				} else {
					text.text = "Needs a KEYCARD";
				}
			} else {
				text.text = "";
			}
		}
	}

	// Spawn pamps
	void BuyPamp () {
		if (CanvasCont.keycard > 0) {
			done = true;
			// The pickup spawns at the from point, while the explosion spawns at the crate itself.
			Instantiate (pamp, from.position, Quaternion.identity);
			Instantiate (explode, transform.position, transform.rotation);
			CanvasCont.keycard--;
		}
	}

	// Set near player
	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			nearPlayer = true;
		}
	}
	void OnTriggerExit (Collider other) {
		if (other.tag == "Player") {
			nearPlayer = false;
		}
	}
}
