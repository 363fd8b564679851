/*
 * Runs a hold-to-hack chamber or door. While the player is in the trigger holding E, timer climbs
 * toward 100; otherwise it drains, and the prompt, percent text and slider follow it. Reaching 100
 * latches ready, and from then on each frame keeps the chamber open: the lights brighten, the
 * toBeActivated objects show and the glass slides toward targetPos. targetPos is captured once, 5
 * units down the glass's up axis for a chamber or 4.5 units up for a door.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PampChamber : MonoBehaviour {

	public bool door;

	private bool nearPlayer;

	public Text prompt;
	public Text progress;
	public Slider progBar;
	private bool ready;
	private bool active;
	private float timer;
	public GameObject glass;
	public List<GameObject> lights;
	public List<GameObject> toBeActivated;
	public Vector3 startPos;
	public Vector3 targetPos;
	private bool gotPos;
	private float posCheck;
	private bool opened;

	// Use this for initialization
	void Start () {
		opened = false;
		timer = 0;
		active = false;
		ready = false;
		nearPlayer = false;
		foreach (GameObject i in toBeActivated){
			i.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (glass != null) {
			posCheck -= Time.deltaTime;
			if (posCheck <= 0f) {
				glass.SetActive (true);
				if (gotPos == false) {
					targetPos = glass.transform.position;
					if (door == false) {
						targetPos += glass.transform.up * -5;
					} else {
						targetPos += glass.transform.up * 4.5f;
					}
					startPos = glass.transform.position;
					gotPos = true;
				}
			}
		}
		progBar.value = timer;
		progBar.maxValue = 100;
		if (ready == false) {
			if (nearPlayer == true) {
				prompt.text = "(hold E) Hack";
				progress.text = "";
				if (Input.GetKey (KeyCode.E)) {
					active = true;
					if (RobotMakerPan.t1 == 2 || RobotMakerPan.t2 == 2 || RobotMakerPan.t3 == 2) {
						// The rate per second is the random range plus Perks.hackSpeed. With
						// hackSpeed 0, reaching 100 takes about 6 to 12.5 s here and 12.5 to 25 s
						// in the branch below.
						timer += Time.deltaTime * (Random.Range (8f, 16f) + Perks.hackSpeed);
					} else {
						timer += Time.deltaTime * (Random.Range (4f, 8f) + Perks.hackSpeed);
					}
				} else {
					active = false;
					if (timer > 0) {
						// Drains at 20 per second, so 50 empties in 2.5 s; the last step can leave
						// timer slightly below zero.
						timer -= Time.deltaTime * 20;
					}
				}
			} else {
				if (door == false){
					prompt.text = "PAMP CHAMBER";
				} else {
					prompt.text = "LOCKED";
				}
				progress.text = "";
				if (timer > 0) {
					timer -= Time.deltaTime * 20;
				}
			}
		}
		if (active == false) {
			foreach (GameObject i in toBeActivated){
				i.SetActive (false);
			}
		} else {
			if (ready == false) {
				prompt.text = "HACKING...";
				progress.text = timer.ToString ("F0") + "%";
				// ready is set only while active. Once it is set, the branch above stops running,
				// so both flags stay true and the chamber never closes again.
				if (timer >= 100) {
					ready = true;
				}
			} else {
				// opened makes the hiss and the mission increment happen only once.
				if (opened == false) {
					opened = true;
					AudioPlayer.hissPlay = 1;
					if (door == false && CurrentMission.target == 7) {
						CurrentMission.current++;
					}
				}
				prompt.text = "";
				timer = 100;
				progress.text = "OPEN";

				foreach (GameObject i in lights) {
					if (i.GetComponentInChildren<Light> ().intensity < 3f) {
						i.GetComponentInChildren<Light> ().intensity += Time.deltaTime * 0.2f;
					}
				}

				foreach (GameObject i in toBeActivated){
					i.SetActive (true);
				}
				// At 0.4 units per second, a 5-unit drop takes 12.5 s.
				float step = 0.4f * Time.deltaTime; // calculate distance to move
				if (glass != null) {
					glass.transform.position = Vector3.MoveTowards (glass.transform.position, targetPos, step);
				}
			}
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
