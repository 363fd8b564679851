using UnityEngine;

public class Poison : MonoBehaviour {

	// Gas cloud
	public GameObject poison;
	// Is the gas on?
	public bool isOn;

	// Timers
	private float timer;
	private float hurtTime;

	// Audio
	private AudioSource aud;

	private bool nearPlayer;

	public GameObject steam;

	private int chance;

	// Use this for initialization
	void Start () {
		// The int overload gives a whole number of seconds from 20 to 299 before the gas starts.
		timer = Random.Range (20, 300);
		// extraSelect 1 makes a vent active one time in three instead of one time in forty.
		if (NextLevelCont.extraSelect == 1) {
			chance = Random.Range (0, 3);
		} else {
			chance = Random.Range (0, 40);
		}
		aud = GetComponent<AudioSource> ();
		hurtTime = 5;
		// For mission 3
		RandomMaster.vents++;
	}
	
	// Update is called once per frame
	void Update () {
		if (chance == 0) {
			timer -= Time.deltaTime;
			if (timer <= 0) {
				isOn = true;
				aud.volume = 1;
			} else {
				isOn = false;
				aud.volume = 0;
			}
		} else {
			isOn = false;
			aud.volume = 0;
		}
		// A closed vent overrides the timer above, before the gas is shown or can hurt.
		if (RandomMaster.ventClosed == 1) {
			steam.SetActive (false);
			poison.SetActive (false);
			aud.volume = 0;
			isOn = false;
		}
		poison.SetActive (isOn);
		if (isOn == true) {
			hurtTime -= Time.deltaTime;
		}
		// The first hit comes 5 seconds after the gas starts. After that, the player takes damage
		// equal to the level every 0.5 seconds while inside, unless they have a gas mask.
		if (nearPlayer == true && isOn == true && hurtTime <= 0 && UpgradePan.gasMask == 0) {
			CanvasCont.gasTime = 1;
			hurtTime = 0.5f;
				CanvasCont.hp -= RandomMaster.level;
			CanvasCont.panTime = 0.5f;
			CanvasCont.panCol = 3;
		}
	}

	// Set near player
	void OnTriggerEnter (Collider other) {
		if (other.CompareTag ("Player")) {
			nearPlayer = true;
		}
	}
	void OnTriggerExit (Collider other) { 
		if (other.CompareTag ("Player")) {
			nearPlayer = false;
		}
	}
}
