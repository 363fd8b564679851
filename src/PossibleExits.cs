using UnityEngine;

/// <summary>
/// Picks one of two exit points. Chance 0 walls over the other exit and keeps this one, while
/// chance 1 walls over this spot and moves here to the other exit.
/// </summary>
public class PossibleExits : MonoBehaviour {
	// Variables
	public float timer = .5f; // Timer
	public float nextStep = 1f; // Cooldown
	private Vector3 startPos; // Start pos
	public GameObject otherExit; // Other potential exit point
	public GameObject wallToReplace; // Wall here
	public int chance; // Yes or no
	public bool done; // It's done myfriend
	public float doTimer; // Timer for how long until wall doesn't freez (Not used)
	/// <summary>
	/// This is shared by all instances, so any unfinished exit sets it true and any finished one
	/// clears it. The last writer in a physics step wins.
	/// </summary>
	public static bool waitPlease; // Stop random rotations

	public bool doneOtherWall;
	public bool otherWallisReady;
	public bool onOtherExit;

	public Transform parent;
	void Start () {
		parent = transform.parent;
		startPos = transform.position;
		waitPlease = true;
		timer = 0.5f;
		nextStep = 0.4f;
		done = false;
		chance = Random.Range (0, 2);
	}

	// FixedUpdate is called at a fixed rate
	void FixedUpdate () {
		timer -= Time.deltaTime;
		nextStep -= Time.deltaTime;
		if (done == true) {
			waitPlease = false;
		}
		// Placement only happens during the first 0.5 seconds. An exit that has not finished by
		// then is left as it is.
		if (timer > 0 && done == false) {
			waitPlease = true;
			if (chance == 0) {
				if (transform.position != otherExit.transform.position) {
					if (doneOtherWall == false) {
						GameObject wall = Instantiate (wallToReplace, otherExit.transform.position, otherExit.transform.rotation);
						wall.transform.parent = parent;
						doneOtherWall = true;
					} else if (otherWallisReady == true) {
						done = true;
					} 
				}
			}
			if (chance == 1) {
				if (transform.position != otherExit.transform.position) {
					if (doneOtherWall == false) {
						GameObject wall = Instantiate (wallToReplace, transform.position, transform.rotation);
						wall.transform.parent = parent;
						doneOtherWall = true;
					} else if (otherWallisReady == true) {
						transform.position = otherExit.transform.position;
						done = true;
					}
				}
			}
		} 
	}

	// Correct on off
	void OnDisable () {
		// Disabling or destroying with chance 1 snaps the object to the other exit, so the chosen
		// position holds even if it was set up mid-way.
		if (chance == 1) {
			transform.position = otherExit.transform.position;
		}
		if (done == true) {
			waitPlease = false;
			Destroy (otherExit.gameObject);
		}
	}

	void OnDestroy () {
		if (chance == 1) {
			transform.position = otherExit.transform.position;
		}
		if (done == true) {
			waitPlease = false;
			Destroy (otherExit.gameObject);
		}
	}
	// Collide with the other exit
	void OnTriggerStay (Collider other) {
		if (other.gameObject == otherExit) {
			
			onOtherExit = true;
		}
	}
}
