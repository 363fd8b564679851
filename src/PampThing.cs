using UnityEngine;

public class PampThing : MonoBehaviour {

	public bool picked; // Picked
	private Vector3 startPos; // startpoi
	public GameObject glass;
	public GameObject shatter;
	public GameObject pamp;
	private bool done;
	public bool checking;
	private CapsuleCollider col;
	private bool activated;
	private float timer;
	private int beenHere;

	// Use this for initialization
	void Start () {
		// This gives a value from 0 to 2, so the object destroys itself one time in three.
		beenHere = Random.Range (0, 3);
		done = false;
		checking = false;
		col = GetComponent<CapsuleCollider>();
		gameObject.tag = "PampThing";
		timer = 4.0f;
		if (beenHere == 0) {
			Destroy (gameObject);
		}
		if (Objectives.escort == true) {
			Destroy (gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Once the level is really ready, only the chamber ShowGoldenPath picked stays; it
		// registers once as the floor's generator.
		if (RandomMaster.reallyReady) {
			if (!picked) {
				Destroy (gameObject);
			} else if (!activated) {
				activated = true;
				Objectives.totalGen++;
			}
		}
	}

	void OnTriggerEnter (Collider other) {
		if (other.tag == "Explosion" && done == false) {
			// Turning off the collider and setting done guard against a second explosion counting
			// the generator twice.
			col.enabled = false;
			Instantiate (shatter, glass.transform.position, Quaternion.identity);
			Instantiate (pamp, glass.transform.position, Quaternion.identity);
			Destroy (glass);
			done = true;
			Objectives.currentGen++;
			Destroy (gameObject);
		}
	}
}
